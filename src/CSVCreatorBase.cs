using Newtonsoft.Json.Linq;
using swc_utils;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace solmetix
{
    /// <summary>
    /// The work every tax type shares: reads the transform file, maps each '|'-split line by its
    /// record type, "H" header or "D" detail, and writes csvFolder + transformFileName + ".csv".
    /// A type with a layout class overrides header and detail; the others pass their trimmed
    /// fields through.
    /// </summary>
    abstract class CSVCreatorBase : CSVCreator
    {
        private String transformFileName;
        private String transformFilePath;
        private String csvPath;

        /// <summary>
        /// The parts of the file name after csvFolder are not used here: the lines carry them.
        /// </summary>
        protected CSVCreatorBase(String transformFileName, String transformFilePath, String csvFolder, String TAX_TYPE, String FORM_TYPE, String sequence, String TAX_MONTH, String TAX_YEAR, String NID, String BRANCH_NO)
        {
            this.transformFileName = transformFileName;
            this.transformFilePath = transformFilePath;
            csvPath = csvFolder + transformFileName + ".csv";
        }

        protected virtual String[] header(String[] line)
        {
            return line.Select(field => field.Trim()).ToArray();
        }

        protected virtual String[] detail(String[] line)
        {
            return line.Select(field => field.Trim()).ToArray();
        }

        /// <summary>
        /// The fields of one line in layout order. A line too short for its layout throws
        /// IndexOutOfRangeException; a record other than H or D throws FormatException.
        /// </summary>
        String[] toFields(String line)
        {
            String[] fields = line.Split('|');
            switch (fields[0].Trim())
            {
                case "H": return header(fields);
                case "D": return detail(fields);
                default: throw new FormatException("Record type \"" + fields[0].Trim() + "\" is neither H nor D");
            }
        }

        /// <summary>
        /// Returns "true" when every line maps, else the first failure with its line number, which
        /// is written to the file's log too.
        /// </summary>
        public string validateData(Encoding fileEnc)
        {
            String[] lines = File.ReadAllLines(transformFilePath, fileEnc);
            for (int i = 0; i < lines.Length; i++)
            {
                try
                {
                    toFields(lines[i]);
                }
                catch (Exception ex)
                {
                    String error = ">>> Error : line " + (i + 1) + ": " + ex.Message;
                    FileUtil.WriteLog(transformFileName, error);
                    return error;
                }
            }
            return "true";
        }

        /// <summary>
        /// One row a line, in file order; the H row is led by the registration's REG_REF_NO.
        /// </summary>
        public void createCSV(Encoding fileEnc, Object responseWS)
        {
            String regRefNo = (String)((JToken)responseWS)["REG_REF_NO"];
            String[] rows = File.ReadAllLines(transformFilePath, fileEnc).Select(line =>
            {
                String[] fields = toFields(line);
                if (fields[0] == "H") fields = new[] { regRefNo }.Concat(fields).ToArray();
                return String.Join(",", fields.Select(toCSVField));
            }).ToArray();
            File.WriteAllLines(csvPath, rows, fileEnc);
        }

        public void removeCSV()
        {
            File.Delete(csvPath);
        }

        static String toCSVField(String field)
        {
            field = field ?? "";
            if (field.Contains(",") || field.Contains("\"")) return "\"" + field.Replace("\"", "\"\"") + "\"";
            return field;
        }
    }
}
