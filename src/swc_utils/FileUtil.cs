using System;
using System.IO;
using System.Text;

namespace swc_utils
{
    /// <summary>
    /// One log a transform file: ..\log\NAME.log, NAME without ".txt", whichever form of the name
    /// is passed.
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// Starts the file's log afresh with this line.
        /// </summary>
        public static void startWriteLog(String fileName, String text)
        {
            File.WriteAllText(logPath(fileName), text + Environment.NewLine);
        }

        public static void WriteLog(String fileName, String text)
        {
            File.AppendAllText(logPath(fileName), text + Environment.NewLine);
        }

        /// <summary>
        /// UTF-8 when the bytes decode as strict UTF-8, else Thai Windows-874.
        /// </summary>
        public static Encoding checkUTF8(String path)
        {
            try
            {
                new UTF8Encoding(false, true).GetString(File.ReadAllBytes(path));
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding(874);
            }
        }

        static String logPath(String fileName)
        {
            Directory.CreateDirectory("..\\log\\");
            return "..\\log\\" + fileName.Replace(".txt", "") + ".log";
        }
    }
}
