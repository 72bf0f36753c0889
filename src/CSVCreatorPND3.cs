using System;

namespace solmetix
{
    /// <summary>
    /// PND3 has no layout class: its lines pass through as their trimmed fields.
    /// </summary>
    class CSVCreatorPND3 : CSVCreatorBase
    {
        public CSVCreatorPND3(String transformFileName, String transformFilePath, String csvFolder, String TAX_TYPE, String FORM_TYPE, String sequence, String TAX_MONTH, String TAX_YEAR, String NID, String BRANCH_NO)
            : base(transformFileName, transformFilePath, csvFolder, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO) { }
    }
}
