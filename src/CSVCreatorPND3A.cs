using System;

namespace solmetix
{
    /// <summary>
    /// PND3A has no layout class: its lines pass through as their trimmed fields.
    /// </summary>
    class CSVCreatorPND3A : CSVCreatorBase
    {
        public CSVCreatorPND3A(String transformFileName, String transformFilePath, String csvFolder, String TAX_TYPE, String FORM_TYPE, String sequence, String TAX_MONTH, String TAX_YEAR, String NID, String BRANCH_NO)
            : base(transformFileName, transformFilePath, csvFolder, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO) { }
    }
}
