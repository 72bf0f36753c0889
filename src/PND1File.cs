/*
 * Holds one record of a pipe-split PND1-family text file. Callers put the split fields in LINE and
 * call LineToMaster for a header line or one of the two detail parsers, and each copies trimmed
 * fields by fixed position into properties. The two detail layouts differ only by the YAEK column:
 * the new layout carries it at position 21 and shifts every later address field by one, while the
 * old layout lacks it. Header and detail properties share one object, so a parse leaves the other
 * group's values from earlier calls untouched.
 */
using System;

namespace solmetix
{
    public class PND1File
    {
        public string HEADER { get; set; }       
        public string SENDER_ID { get; set; }        
        public string SENDER_NID { get; set; }        
        public string SENDER_BRANCH { get; set; }        
        public string SENDER_ROLE { get; set; }        
        public string TAX_TYPE { get; set; }        
        public string NID { get; set; }        
        public string BRANCH_NO { get; set; }        
        public string DEPT_NAME { get; set; }        
        public string LTO { get; set; }        
        public string TAX_MONTH { get; set; }        
        public string TAX_YEAR { get; set; }        
        public string BRANCH_TYPE { get; set; }        
        public string FORM_TYPE { get; set; }        
        public string TOT_NUM { get; set; }        
        public string TOT_AMT { get; set; }        
        public string TOT_TAX { get; set; }        
        public string SUR_AMT { get; set; }        
        public string GTOT_TAX { get; set; }        
        public string TRANS_AMT { get; set; }        
        public string USER_ID { get; set; }        
        public string FORM_FLAG { get; set; }               
        //DETAIL
        public string DETAIL { get; set; }        
        public string SEQ_NO { get; set; }        
        public string BRANCH_NO2 { get; set; }        
        public string PIN { get; set; }        
        public string TIN { get; set; }        
        public string TITLE_NAME { get; set; }        
        public string FNAME { get; set; }        
        public string SNAME { get; set; }        
        public string PAID_DATE { get; set; }        
        public string TAX_RATE { get; set; }        
        public string PAID_AMT { get; set; }        
        public string TAX_AMT { get; set; }        
        public string INC_TYPE_PND { get; set; }        
        public string PAY_CON { get; set; }        
        public string BUILD_NAME { get; set; }        
        public string ROOM_NO { get; set; }        
        public string FLOOR_NO { get; set; }        
        public string VILLAGE_NAME { get; set; }        
        public string ADD_NO { get; set; }        
        public string MOO_NO { get; set; }        
        public string SOI { get; set; }        
        /// <summary>
        /// Filled only by LineToDetailNew; LineToDetailOld sets it to an empty string, so an
        /// old-layout record does not carry YAEK over from an earlier new-layout line.
        /// </summary>
        public string YAEK { get; set; }        
        public string STREET_NAME { get; set; }        
        public string TAMBON { get; set; }        
        public string AMPHUR { get; set; }        
        public string PROVINCE { get; set; }        
        public string POSTAL_CODE { get; set; }

        /// <summary>
        /// The split fields of the current line; must be assigned before any parser runs, and is
        /// read by index without length checks.
        /// </summary>
        public String[] LINE { get; set; }
        public String text { get; set; }

        /// <summary>
        /// Reads positions 0 to 21, so LINE needs at least 22 elements or an
        /// IndexOutOfRangeException is thrown; trailing elements are ignored.
        /// </summary>
        public void LineToMaster()
        {
            HEADER = LINE[0].Trim();
            SENDER_ID = LINE[1].Trim();
            SENDER_NID = LINE[2].Trim();
            SENDER_BRANCH = LINE[3].Trim();
            SENDER_ROLE = LINE[4].Trim();
            TAX_TYPE = LINE[5].Trim();
            NID = LINE[6].Trim();
            BRANCH_NO = LINE[7].Trim();
            DEPT_NAME = LINE[8].Trim();
            LTO = LINE[9].Trim();
            TAX_MONTH = LINE[10].Trim();
            TAX_YEAR = LINE[11].Trim();
            BRANCH_TYPE = LINE[12].Trim();
            FORM_TYPE = LINE[13].Trim();
            TOT_NUM = LINE[14].Trim();
            TOT_AMT = LINE[15].Trim();
            TOT_TAX = LINE[16].Trim();
            SUR_AMT = LINE[17].Trim();
            GTOT_TAX = LINE[18].Trim();
            TRANS_AMT = LINE[19].Trim();
            USER_ID = LINE[20].Trim();
            FORM_FLAG = LINE[21].Trim();
        }

        /// <summary>
        /// Old layout of 26 columns (positions 0 to 25), with no YAEK column: SOI is at 20,
        /// STREET_NAME at 21 and POSTAL_CODE at 25.
        /// </summary>
        public void LineToDetailOld()
        {
            DETAIL = LINE[0].Trim();
            SEQ_NO = LINE[1].Trim();
            BRANCH_NO2 = LINE[2].Trim();
            PIN = LINE[3].Trim();
            TIN = LINE[4].Trim();
            TITLE_NAME = LINE[5].Trim();
            FNAME = LINE[6].Trim();
            SNAME = LINE[7].Trim();
            PAID_DATE = LINE[8].Trim();
            TAX_RATE = LINE[9].Trim();
            // Paid amount at 10 and tax at 11 are the same positions that getTypeIndex in
            // file_convert gives for PND1, PND1A and PND1AS when it checks amount signs.
            PAID_AMT = LINE[10].Trim();
            TAX_AMT = LINE[11].Trim();
            INC_TYPE_PND = LINE[12].Trim();
            PAY_CON = LINE[13].Trim();
            BUILD_NAME = LINE[14].Trim();
            ROOM_NO = LINE[15].Trim();
            FLOOR_NO = LINE[16].Trim();
            VILLAGE_NAME = LINE[17].Trim();
            ADD_NO = LINE[18].Trim();
            MOO_NO = LINE[19].Trim();
            SOI = LINE[20].Trim();
            STREET_NAME = LINE[21].Trim();
            TAMBON = LINE[22].Trim();
            AMPHUR = LINE[23].Trim();
            PROVINCE = LINE[24].Trim();
            POSTAL_CODE = LINE[25].Trim();
            // The old layout has no YAEK, so the property is cleared rather than left holding a
            // value from a previous new-layout parse.
            YAEK = "";
        }

        /// <summary>
        /// New layout of 27 columns (positions 0 to 26): YAEK sits at 21 between SOI and
        /// STREET_NAME, pushing STREET_NAME to 22 and POSTAL_CODE to 26. A 26-column old-layout
        /// line fed here throws IndexOutOfRangeException when position 26 is read.
        /// </summary>
        public void LineToDetailNew()
        {
            DETAIL = LINE[0].Trim();
            SEQ_NO = LINE[1].Trim();
            BRANCH_NO2 = LINE[2].Trim();
            PIN = LINE[3].Trim();
            TIN = LINE[4].Trim();
            TITLE_NAME = LINE[5].Trim();
            FNAME = LINE[6].Trim();
            SNAME = LINE[7].Trim();
            PAID_DATE = LINE[8].Trim();
            TAX_RATE = LINE[9].Trim();
            PAID_AMT = LINE[10].Trim();
            TAX_AMT = LINE[11].Trim();
            INC_TYPE_PND = LINE[12].Trim();
            PAY_CON = LINE[13].Trim();
            BUILD_NAME = LINE[14].Trim();
            ROOM_NO = LINE[15].Trim();
            FLOOR_NO = LINE[16].Trim();
            VILLAGE_NAME = LINE[17].Trim();
            ADD_NO = LINE[18].Trim();
            MOO_NO = LINE[19].Trim();
            SOI = LINE[20].Trim();
            YAEK = LINE[21].Trim();
            STREET_NAME = LINE[22].Trim();
            TAMBON = LINE[23].Trim();
            AMPHUR = LINE[24].Trim();
            PROVINCE = LINE[25].Trim();
            POSTAL_CODE = LINE[26].Trim();
        }
    }
}
