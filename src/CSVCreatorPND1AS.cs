/*
 * Reuses the PND1 conversion unchanged and only supplies PND1ASFile as the layout, so each PND1AS
 * line is read through that type.
 */
using System;

namespace solmetix
{
    /// <summary>
    /// Maps through PND1ASFile, the PND1 layout.
    /// </summary>
    class CSVCreatorPND1AS : CSVCreatorPND1
    {
        public CSVCreatorPND1AS(String transformFileName, String transformFilePath, String csvFolder, String TAX_TYPE, String FORM_TYPE, String sequence, String TAX_MONTH, String TAX_YEAR, String NID, String BRANCH_NO)
            : base(transformFileName, transformFilePath, csvFolder, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO) { }

        /// <summary>
        /// The return type requires PND1ASFile to derive from PND1File, and every call hands back a
        /// new instance.
        /// </summary>
        protected override PND1File newLayout()
        {
            return new PND1ASFile();
        }
    }
}
