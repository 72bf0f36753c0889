using System;
using System.IO;
using System.Reflection;

namespace solmetix
{
    /// <summary>
    /// Starts a conversion: solmetix NAME.txt [offline swc_gui_select_offiline_mode BASE64JSON],
    /// run from the folder that holds solmetix.exe.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The config file beside solmetix.exe, read by ResourcesFactory.
        /// </summary>
        public static String ConfigXMLPath
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "config.xml"); }
        }

        public static String ProductVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        static void Main(string[] args)
        {
            log4net.Config.BasicConfigurator.Configure();
            file_convert.convertFile(args);
        }
    }
}
