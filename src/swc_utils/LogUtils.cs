using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace swc_utils
{
    /// <summary>
    /// '|'-separated text records under ..\log\: the conversion statuses and the error records.
    /// </summary>
    public static class LogUtils
    {
        private static String convertProcessPath = "..\\log\\ConvertProcess.txt";
        private static String errorLogPath = "..\\log\\ErrorLog.txt";

        /// <summary>
        /// Records time|name|status; status is kept as given, e.g. "Convert|Complete".
        /// </summary>
        public static void InsertConvertProcess(String fileName, String status)
        {
            String time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US"));
            append(convertProcessPath, time + "|" + fileName + "|" + status);
        }

        public static void InsertLog(String logDate, String errorCode, String message, String detail)
        {
            append(errorLogPath, logDate + "|" + errorCode + "|" + message + "|" + detail);
        }

        /// <summary>
        /// How many conversions of the file with these name parts were recorded complete, online
        /// or offline; "0" when none. The sequence is compared as a number, so "7" finds "07".
        /// </summary>
        public static String getFile(String TAX_TYPE, String NID, String BRANCH_NO, String TAX_YEAR, String TAX_MONTH, String FORM_TYPE, String sequence)
        {
            if (!File.Exists(convertProcessPath)) return "0";

            String prefix = String.Join("_", TAX_TYPE, NID, BRANCH_NO, TAX_YEAR, TAX_MONTH, FORM_TYPE) + "_";
            int count = File.ReadAllLines(convertProcessPath)
                .Select(line => line.Split('|'))
                .Count(rec => rec.Length == 4 && rec[1].StartsWith(prefix)
                    && int.TryParse(rec[1].Substring(prefix.Length), out int seq) && seq == int.Parse(sequence)
                    && (rec[2] == "Convert" || rec[2] == "Convert_Offline") && rec[3] == "Complete");
            return count.ToString();
        }

        static void append(String path, String record)
        {
            Directory.CreateDirectory("..\\log\\");
            File.AppendAllText(path, record + Environment.NewLine);
        }
    }
}
