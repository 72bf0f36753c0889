namespace solmetix
{
    /// <summary>
    /// A paid/tax pair: column positions in getTypeIndex, signs in chkTextFileData.
    /// </summary>
    class PNDValidateModel
    {
        public int PAID { get; set; }
        public int TAX { get; set; }
    }
}
