/*
 * Static wrappers over System.IO file and folder calls. Each one passes its arguments on unchanged
 * and lets file system exceptions propagate, except RemoveReadOnlyAtribute, which reports failure
 * as false.
 */
using System;
using System.IO;

namespace FenveLia.Utilities
{
    public static class InputOutputUtilities
    {
        public static bool FileExists(string path) => File.Exists(path);

        public static bool DirectoryExists(string path) => Directory.Exists(path);

        public static void CreateDirectory(string path) => Directory.CreateDirectory(path);

        public static void DeleteFile(string path) => File.Delete(path);

        /// <summary>
        /// Overwrites the destination file if it already exists.
        /// </summary>
        public static void CopyFile(string source, string destination) => File.Copy(source, destination, true);

        /// <summary>
        /// Unlike CopyFile, this fails when the destination already exists.
        /// </summary>
        public static void MoveFile(string source, string destination) => File.Move(source, destination);

        public static DateTime GetLastWriteTime(string path) => File.GetLastWriteTime(path);

        /// <summary>
        /// True when the file is writable afterwards: the read-only attribute was cleared or was not set.
        /// </summary>
        public static bool RemoveReadOnlyAtribute(string path)
        {
            // Any failure, such as a missing file or denied access, gives false instead of an
            // exception.
            try
            {
                var attributes = File.GetAttributes(path);
                if (attributes.HasFlag(FileAttributes.ReadOnly))
                {
                    // Only the read-only flag is cleared; the file's other attributes are kept.
                    File.SetAttributes(path, attributes & ~FileAttributes.ReadOnly);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
