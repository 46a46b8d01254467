using System;
using System.IO;

namespace FenveLia.Utilities.FileUtils
{
    public static class FileNameUtils
    {
        /// <summary>
        /// A free name beside the file, for writing it anew before it replaces the original.
        /// </summary>
        public static string GetFileTempName(string fullPath)
        {
            return Path.Combine(Path.GetDirectoryName(fullPath), Path.GetFileName(fullPath) + "." + Guid.NewGuid().ToString("N") + ".tmp");
        }
    }

    public static class FileInfoUtils
    {
        public static DateTime GetCreationTime(string path) => File.GetCreationTime(path);

        public static DateTime GetLastWriteTime(string path) => File.GetLastWriteTime(path);

        public static void SetCreationTime(string path, DateTime time) => File.SetCreationTime(path, time);

        public static void SetLastWriteTime(string path, DateTime time) => File.SetLastWriteTime(path, time);
    }
}
