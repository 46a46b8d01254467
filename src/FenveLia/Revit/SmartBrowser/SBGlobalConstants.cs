namespace FenveLia.Revit.SmartBrowser
{
    public static class SBGlobalConstants
    {
        #region Family-type grid columns

        public const string ColumnName_AGACurrentFamilyTypeInfo = "AGACurrentFamilyTypeInfo";
        public const string ColumnName_AGAFamilyParameters = "AGAFamilyParameters";
        public const string ColumnName_AGAoType = "AGAoType";
        public const string ColumnName_FullPath = "FullPath";
        public const string ColumnName_FamilyName = "FamilyName";

        #endregion

        /// <summary>
        /// Version of the library entries that this build writes.
        /// </summary>
        public const string XML_Version = "1.0";

        /// <summary>
        /// The library index in the library folder.
        /// </summary>
        public const string LibraryFileName = "Library.xml";
    }
}
