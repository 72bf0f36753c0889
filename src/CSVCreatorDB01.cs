/*
 * Turns DB01 lines, already split into fields, into CSV rows. Each call loads the line into a new
 * DB01File, parses it as a header or as a detail, then reads the fields back in a fixed order, so
 * no state is carried from one line to the next.
 */
using System;

namespace solmetix
{
    /// <summary>
    /// Maps through DB01File.
    /// </summary>
    class CSVCreatorDB01 : CSVCreatorBase
    {
        public CSVCreatorDB01(String transformFileName, String transformFilePath, String csvFolder, String TAX_TYPE, String FORM_TYPE, String sequence, String TAX_MONTH, String TAX_YEAR, String NID, String BRANCH_NO)
            : base(transformFileName, transformFilePath, csvFolder, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO) { }

        /// <summary>
        /// The array order is the CSV column order of the header row: the record marker, the sender
        /// and taxpayer identifiers, the period and form type, then the four totals.
        /// </summary>
        protected override String[] header(String[] line)
        {
            DB01File f = new DB01File();
            f.LINE = line;
            f.LineToMaster();
            return new String[] { f.HEADER, f.REG_REF_NO, f.SENDER_NID, f.SENDER_BRANCH, f.TAX_TYPE, f.NID, f.BRANCH_NO,
                f.PAYER_TYPE, f.PERIOD, f.YEAR, f.FORM_TYPE, f.TOT_NUM, f.TOT_AMT, f.TOT_INT, f.TOT_TAX };
        }

        /// <summary>
        /// LineToDetail rather than LineToMaster fills the detail fields, so calling header on a
        /// detail line would read the wrong set of fields.
        /// </summary>
        protected override String[] detail(String[] line)
        {
            DB01File f = new DB01File();
            f.LINE = line;
            f.LineToDetail();
            return new String[] { f.DETAIL, f.BRANCH_NO2, f.PIN, f.ACC_NO, f.TITLE_NAME, f.FNAME, f.SNAME, f.DP_AMT, f.INT_AMT,
                f.TAX_AMT };
        }
    }
}
