using solmetix;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace solmetix.Tests
{
    /// <summary>
    /// Lays out a run as the program sees one: the working directory is the folder holding
    /// solmetix.exe, with ..\transform, ..\csv and ..\log beside it, emptied before each test.
    /// </summary>
    public abstract class ConvertRun
    {
        protected ConvertRun()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            foreach (String dir in new[] { "../transform", "../csv", "../log" })
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        protected static void Transform(String name, params String[] lines)
        {
            Transform(name, new UTF8Encoding(false), lines);
        }

        protected static void Transform(String name, Encoding encoding, params String[] lines)
        {
            String dir = "../transform/" + name.Split('_')[0];
            Directory.CreateDirectory(dir);
            File.WriteAllLines(dir + "/" + name, lines, encoding);
        }

        protected static void Convert(String name)
        {
            file_convert.convertFile(new[] { name });
        }

        protected static void ConvertOffline(String name, String regRefNo)
        {
            String json = "{\"REG_REF_NO\":\"" + regRefNo + "\",\"NAME\":\"บริษัท ทดสอบ จำกัด\"}";
            file_convert.convertFile(new[] { name, "offline", "swc_gui_select_offiline_mode", System.Convert.ToBase64String(Encoding.UTF8.GetBytes(json)) });
        }

        protected static String Log(String name)
        {
            return File.ReadAllText("../log/" + name + ".log");
        }

        /// <summary>
        /// The last status recorded for the name, e.g. "Convert|Complete"; null when none.
        /// </summary>
        protected static String Status(String name)
        {
            return File.ReadAllLines("../log/ConvertProcess.txt").Select(line => line.Split(new[] { '|' }, 3))
                .Where(record => record[1] == name).Select(record => record[2]).LastOrDefault();
        }

        /// <summary>
        /// The CSV's rows; null when it was not written.
        /// </summary>
        protected static String[] Csv(String name, Encoding encoding = null)
        {
            String path = "../csv/" + name.Split('_')[0] + "/" + name + ".csv";
            return File.Exists(path) ? File.ReadAllLines(path, encoding ?? Encoding.UTF8) : null;
        }
    }
}
