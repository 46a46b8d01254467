namespace FenveLia.Utilities
{
    public static class StringUtils
    {
        /// <summary>
        /// Trims the name and replaces the characters a file name cannot hold; a backslash stays, so a
        /// name may carry subfolders.
        /// </summary>
        public static string PrepareFileName(string fileName)
        {
            fileName = fileName.Trim();
            foreach (char c in "<>:\"|?*")
            {
                fileName = fileName.Replace(c, '_');
            }
            return fileName;
        }
    }
}
