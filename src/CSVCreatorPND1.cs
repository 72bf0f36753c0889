using System;

namespace solmetix
{
    /// <summary>
    /// Maps through PND1File: detail lines of 27 fields or more by the new layout, shorter ones by
    /// the old, whose YAEK stays empty; both give the 27-field order.
    /// </summary>
    class CSVCreatorPND1 : CSVCreatorBase
    {
        public CSVCreatorPND1(String transformFileName, String transformFilePath, String csvFolder, String TAX_TYPE, String FORM_TYPE, String sequence, String TAX_MONTH, String TAX_YEAR, String NID, String BRANCH_NO)
            : base(transformFileName, transformFilePath, csvFolder, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO) { }

        /// <summary>
        /// PND1A and PND1AS hand their own layout class.
        /// </summary>
        protected virtual PND1File newLayout()
        {
            return new PND1File();
        }

        protected override String[] header(String[] line)
        {
            PND1File f = newLayout();
            f.LINE = line;
            f.LineToMaster();
            return new String[] { f.HEADER, f.SENDER_ID, f.SENDER_NID, f.SENDER_BRANCH, f.SENDER_ROLE, f.TAX_TYPE, f.NID, f.BRANCH_NO,
                f.DEPT_NAME, f.LTO, f.TAX_MONTH, f.TAX_YEAR, f.BRANCH_TYPE, f.FORM_TYPE, f.TOT_NUM, f.TOT_AMT, f.TOT_TAX, f.SUR_AMT,
                f.GTOT_TAX, f.TRANS_AMT, f.USER_ID, f.FORM_FLAG };
        }

        protected override String[] detail(String[] line)
        {
            PND1File f = newLayout();
            f.LINE = line;
            if (line.Length >= 27) f.LineToDetailNew(); else f.LineToDetailOld();
            return new String[] { f.DETAIL, f.SEQ_NO, f.BRANCH_NO2, f.PIN, f.TIN, f.TITLE_NAME, f.FNAME, f.SNAME, f.PAID_DATE,
                f.TAX_RATE, f.PAID_AMT, f.TAX_AMT, f.INC_TYPE_PND, f.PAY_CON, f.BUILD_NAME, f.ROOM_NO, f.FLOOR_NO, f.VILLAGE_NAME,
                f.ADD_NO, f.MOO_NO, f.SOI, f.YAEK, f.STREET_NAME, f.TAMBON, f.AMPHUR, f.PROVINCE, f.POSTAL_CODE };
        }
    }
}
