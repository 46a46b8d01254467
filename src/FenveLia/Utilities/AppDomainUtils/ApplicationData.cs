/*
 * Resolves file and folder paths under the user's roaming application-data folder, and in a few
 * methods under local application data or a folder the caller gives. Missing folder levels are
 * created one at a time, and XML is read and written through Serializer at the resolved paths. The
 * product and sub-product folder names start as resource strings and pass through ConfigAppDomain
 * lookups. The GetFileName family and GetFullPath finish by applying a FileExistsAction to a file
 * that already exists: they keep it, delete it, or pick a free indexed name. Helpers that take a
 * bare file name route it through GetFileName, so they share its folder layout. Other methods test
 * write access with a probe file and edit the controlled application's library paths.
 */
using FenveLia.ProgressBar;
using FenveLia.Utilities.Properties;
using FenveLia.Utilities.SerializationUtils;
using Ac.Gui.Controls;
using Ac.Products;
using System;
using System.IO;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using System.Security.AccessControl;
using System.Security.Principal;

namespace FenveLia.Utilities.AppDomainUtils
{
    /// <summary>
    /// Static helpers only, with no fields, so each call recomputes its paths from Environment and
    /// ConfigAppDomain.
    /// </summary>
    public class ApplicationData
    {
        /// <summary>
        /// None returns the existing path unchanged and Delete removes the file. DeleteOrAddIndex
        /// tries to delete and picks a free indexed name only if that throws. AddIndex picks a free
        /// indexed name without deleting. Example under AddIndex with report.xml and report1.xml
        /// both present: report1.xml is tried first, then report2.xml is returned.
        /// </summary>
        public enum FileExistsAction { None, Delete, DeleteOrAddIndex, AddIndex };

        /// <summary>
        /// Maps the flag onto Delete or None and defers to the enum overload, which also creates
        /// the folders.
        /// </summary>
        public static string GetFileName(string FileName, bool DeleteIfExist)
        {
            return GetFileName(FileName, DeleteIfExist ? ApplicationData.FileExistsAction.Delete : ApplicationData.FileExistsAction.None);
        }

        /// <summary>
        /// Flag form of the tools-folder overload: true means Delete and false means None.
        /// </summary>
        public static string GetFileNameInToolsFolder(string FileName, bool DeleteIfExist)
        {
            return GetFileNameInToolsFolder(FileName, DeleteIfExist ? ApplicationData.FileExistsAction.Delete : ApplicationData.FileExistsAction.None);
        }

        /// <summary>
        /// Builds appData\product\sub-product without touching the disk. The sub-product name is
        /// looked up twice, first under the plain key, then under the _HACK key with the first
        /// result passed as its second argument. Unlike GetFileName this path has no static-folder
        /// branch, so the two can differ when IsWoodFramingCltOrSmartDocumentation is true.
        /// </summary>
        public static string GetApplicationDataAndToolFolder()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string productFolder = Resources.ApplicationData_ProductE83;
            string subProductfolder = Resources.ApplicationData_SubProductE83;
            string productKey = ConfigAppDomain.GetValue("ApplicationData_ProductE83", productFolder);
            string subProductKey = ConfigAppDomain.GetValue("ApplicationData_SubProductE83", subProductfolder);
            subProductKey = ConfigAppDomain.GetValue("ApplicationData_SubProductE83_HACK", subProductKey);
            string finalSubProductKey = Path.Combine(productKey, subProductKey);
            return Path.Combine(appData, finalSubProductKey);
        }

        /// <summary>
        /// Appends folderName to the product/sub-product folder and, by default, creates it with a
        /// single CreateDirectory call on the full path.
        /// </summary>
        public static string GetFolderInApplicationDataAndToolFolder(string folderName, bool createIfNotExist = true)
        {
            string productFolder = GetApplicationDataAndToolFolder();
            productFolder = Path.Combine(productFolder, folderName);
            if (createIfNotExist && !InputOutputUtilities.DirectoryExists(productFolder))
            {
                InputOutputUtilities.CreateDirectory(productFolder);
            }
            return productFolder;
        }

        /// <summary>
        /// Puts toolName directly under the product folder in place of the sub-product name.
        /// Creation is off by default here, unlike in GetFolderInApplicationDataAndToolFolder.
        /// </summary>
        public static string GetApplicationDataAndToolFolder(string toolName, bool createIfNotExist = false)
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string productFolder = Resources.ApplicationData_ProductE83;

            string productKey = ConfigAppDomain.GetValue("ApplicationData_ProductE83", productFolder);
            string subProductKey = toolName;
            string finalSubProductKey = Path.Combine(productKey, subProductKey);
            string result = Path.Combine(appData, finalSubProductKey);
            if (createIfNotExist && !InputOutputUtilities.DirectoryExists(result))
            {
                InputOutputUtilities.CreateDirectory(result);
            }

            return result;
        }

        /// <summary>
        /// Takes both folder names verbatim, with no configuration lookup and no folder creation.
        /// </summary>
        public static string GetApplicationDataAndToolFolder(string t4rName, string toolWithVersionName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), t4rName, toolWithVersionName);
        }

        /// <summary>
        /// Returns appData\product only, the parent of the folders that the other methods build.
        /// </summary>
        public static string GetApplicationData()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string productFolder = Resources.ApplicationData_ProductE83;

            string productKey = ConfigAppDomain.GetValue("ApplicationData_ProductE83", productFolder);

            return Path.Combine(appData, productKey);
        }

        /// <summary>
        /// Resolves FileName under appData\product\sub-product, creates every missing folder level
        /// including folders carried inside FileName, then applies fileExistsAction.
        /// </summary>
        public static string GetFileName(string FileName, ApplicationData.FileExistsAction fileExistsAction)
        {
            // PrepareFileName runs first, so the prepared form is used both for the main path and
            // for the indexed names below.
            FileName = StringUtils.PrepareFileName(FileName);

            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string productFolder = Resources.ApplicationData_ProductE83;
            string subProductfolder = Resources.ApplicationData_SubProductE83;

            string productKey = ConfigAppDomain.GetValue("ApplicationData_ProductE83", productFolder);
            string subProductKey = ConfigAppDomain.GetValue("ApplicationData_SubProductE83", subProductfolder);

            // When this check is true the sub-product name comes from the StaticFolder key
            // instead. That lookup gets the resource value as its second argument, not the
            // configured one.
            if (ConfigAppDomain.IsWoodFramingCltOrSmartDocumentation())
            {
                subProductKey = ConfigAppDomain.GetValue("ApplicationData_SubProductE83StaticFolder", subProductfolder);
            }

            // Runs after the static-folder choice, so the _HACK key is the last of the sub-product
            // lookups and receives whichever name was chosen.
            subProductKey = ConfigAppDomain.GetValue("ApplicationData_SubProductE83_HACK", subProductKey);
            string finalSubProductKey = Path.Combine(productKey, subProductKey);

            // Joining before splitting moves any folders in FileName into the directory part.
            // Example: product P, sub-product S and FileName cache\a.xml give isolatedFolder a.xml
            // and directory P\S\cache.
            string fullName = Path.Combine(finalSubProductKey, FileName);

            string isolatedFolder = Path.GetFileName(fullName);
            finalSubProductKey = Path.GetDirectoryName(fullName);
            string isolatedAppData = Path.Combine(appData, finalSubProductKey);

            string isolatedPath;

            // The level-by-level walk runs only when the final folder is missing; an existing
            // folder skips it entirely.
            if (!Directory.Exists(isolatedAppData))
            {
                // Walks the relative path one segment at a time from appData, so for P\S\cache it
                // checks and creates appData\P, then appData\P\S, then appData\P\S\cache.
                string[] directories = finalSubProductKey.Split('\\');
                string checkDirectoryExits = appData;

                foreach (var folder in directories)
                {
                    checkDirectoryExits = Path.Combine(checkDirectoryExits, folder);

                    if (!Directory.Exists(checkDirectoryExits))
                    {
                        Directory.CreateDirectory(checkDirectoryExits);
                    }
                }
            }
            isolatedPath = isolatedAppData + "\\" + isolatedFolder;

            // Nothing is done for a missing file, whatever the action. None also falls through the
            // switch and returns the path as is.
            if (File.Exists(isolatedPath))
            {
                switch (fileExistsAction)
                {
                    // DeleteOrAddIndex below calls File.Delete directly inside a try, so a failed
                    // delete reaches its catch; this case goes through InputOutputUtilities
                    // instead.
                    case ApplicationData.FileExistsAction.Delete:
                        {
                            InputOutputUtilities.DeleteFile(isolatedPath);
                            break;
                        }
                    // Deletion is tried first, and the indexed name is used only when File.Delete
                    // throws, for example because the file is open elsewhere.
                    case ApplicationData.FileExistsAction.DeleteOrAddIndex:
                        {
                            try
                            {
                                File.Delete(isolatedPath);
                            }
                            catch (Exception)
                            {
                                // The index starts at 1 and the do-while tests each candidate
                                // before accepting it. For a.xml it tries a1.xml, a2.xml and so
                                // on, and returns the first that does not exist. The name is built
                                // from FileName's own file part, so folders inside FileName are
                                // not repeated.
                                int index = 1;
                                string extension;
                                do
                                {

                                    extension = Path.GetFileNameWithoutExtension(FileName);
                                    string ext = extension + index.ToString() + Path.GetExtension(FileName);
                                    isolatedPath = Path.Combine(isolatedAppData, ext);
                                    index++;
                                } while (File.Exists(isolatedPath));
                            }
                            break;
                        }

                    // Keeps the existing file and always moves to an indexed name, even where a
                    // delete would have succeeded.
                    case ApplicationData.FileExistsAction.AddIndex:
                        {
                            int index = 1;
                            string extension;
                            do
                            {

                                extension = Path.GetFileNameWithoutExtension(FileName);
                                string ext = extension + index.ToString() + Path.GetExtension(FileName);
                                isolatedPath = Path.Combine(isolatedAppData, ext);
                                index++;
                            } while (File.Exists(isolatedPath));
                        }
                        break;
                }
            }

            return isolatedPath;
        }

        /// <summary>
        /// Works under local application data and creates Folder's backslash segments level by
        /// level. Only Delete is acted on; DeleteOrAddIndex and AddIndex return the existing path
        /// unchanged.
        /// </summary>
        public static string GetFileNameInUserLocal(string Folder, string FileName, ApplicationData.FileExistsAction fileExistsAction)
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            string isolatedAppData = Path.Combine(localAppData, Folder);

            string isolatedPath;

            if (!Directory.Exists(isolatedAppData))
            {

                string[] directories = Folder.Split('\\');
                string checkDirectoryExits = localAppData;

                for (int i = 0; i < directories.Length; i++)
                {
                    checkDirectoryExits = checkDirectoryExits + "\\" + directories[i];
                    if (!Directory.Exists(checkDirectoryExits))
                    {
                        Directory.CreateDirectory(checkDirectoryExits);
                    }
                }
            }
            isolatedPath = Path.Combine(isolatedAppData, FileName);
            if (File.Exists(isolatedPath) && fileExistsAction == ApplicationData.FileExistsAction.Delete)
            {
                // If such files already exists - delete it.
                InputOutputUtilities.DeleteFile(isolatedPath);
            }

            return isolatedPath;
        }

        /// <summary>
        /// Folder is used as given and is not rooted in application data. If Folder is missing, it is
        /// created with the folders that FileName holds before its last segment.
        /// </summary>
        public static string GetFileNameInFolder(string FileName, string Folder, ApplicationData.FileExistsAction fileExistsAction)
        {
            string isolatedAppData = Folder;

            string isolatedPath;

            // Only Folder itself is checked. If it already exists, no folders from FileName are
            // created here.
            if (!Directory.Exists(isolatedAppData))
            {
                string[] directories = FileName.Split('\\');
                string checkDirectoryExits = Folder;

                // Creates each prefix before appending the next segment. For FileName sub\a.xml it
                // creates Folder, then Folder\sub; the last segment is appended but never created.
                for (int i = 0; i < directories.Length; i++)
                {
                    if (!Directory.Exists(checkDirectoryExits))
                    {
                        Directory.CreateDirectory(checkDirectoryExits);
                    }
                    checkDirectoryExits = checkDirectoryExits + "\\" + directories[i];
                }
            }
            isolatedPath = isolatedAppData + "\\" + FileName;

            if (File.Exists(isolatedPath))
            {
                switch (fileExistsAction)
                {
                    case ApplicationData.FileExistsAction.Delete:
                        {
                            InputOutputUtilities.DeleteFile(isolatedPath);
                            break;
                        }
                    case ApplicationData.FileExistsAction.DeleteOrAddIndex:
                        {
                            try
                            {
                                File.Delete(isolatedPath);
                            }
                            catch (Exception)
                            {
                                int index = 1;
                                string extension;
                                do
                                {

                                    extension = Path.GetFileNameWithoutExtension(FileName);
                                    string ext = extension + index.ToString() + Path.GetExtension(FileName);
                                    isolatedPath = Path.Combine(isolatedAppData, ext);
                                    index++;
                                } while (File.Exists(isolatedPath));
                            }
                            break;
                        }

                    case ApplicationData.FileExistsAction.AddIndex:
                        {
                            int index = 1;
                            string extension;
                            do
                            {

                                extension = Path.GetFileNameWithoutExtension(FileName);
                                string ext = extension + index.ToString() + Path.GetExtension(FileName);
                                isolatedPath = Path.Combine(isolatedAppData, ext);
                                index++;
                            } while (File.Exists(isolatedPath));
                        }
                        break;
                }
            }
            return isolatedPath;
        }

        /// <summary>
        /// Returns the configured product folder name alone, without the application-data root.
        /// </summary>
        public static string GetToolNameFolderName()
        {
            string productFolder = Resources.ApplicationData_ProductE83;
            return ConfigAppDomain.GetValue("ApplicationData_ProductE83", productFolder);
        }

        /// <summary>
        /// Creates FolderName's segments one level at a time under Folder, so a\b gives Folder\a,
        /// then Folder\a\b. It returns the combined path and makes no file-exists check.
        /// </summary>
        public static string GetFolderNameInFolder(string FolderName, string Folder, ApplicationData.FileExistsAction fileExistsAction)
        {
            string isolatedAppData = Path.Combine(Folder, FolderName);

            if (!Directory.Exists(isolatedAppData))
            {
                string[] directories = FolderName.Split('\\');
                string checkDirectoryExits = Folder;

                for (int i = 0; i < directories.Length; i++)
                {
                    checkDirectoryExits = checkDirectoryExits + "\\" + directories[i];
                    if (!Directory.Exists(checkDirectoryExits))
                    {
                        Directory.CreateDirectory(checkDirectoryExits);
                    }
                }
            }
            return isolatedAppData;
        }

        /// <summary>
        /// Resolves FileName directly in appData\product. It skips the sub-product level and the
        /// PrepareFileName step that GetFileName applies, and creates the product-key segments
        /// level by level.
        /// </summary>
        public static string GetFileNameInToolsFolder(string FileName, ApplicationData.FileExistsAction fileExistsAction)
        {
            string productFolder = Resources.ApplicationData_ProductE83;
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string productKey = ConfigAppDomain.GetValue("ApplicationData_ProductE83", productFolder);

            string isolatedAppData = Path.Combine(appData, productKey);

            string isolatedPath;

            if (!Directory.Exists(isolatedAppData))
            {
                string[] directories = productKey.Split('\\');
                string checkDirectoryExits = appData;

                for (int i = 0; i < directories.Length; i++)
                {
                    checkDirectoryExits = checkDirectoryExits + "\\" + directories[i];
                    if (!Directory.Exists(checkDirectoryExits))
                    {
                        Directory.CreateDirectory(checkDirectoryExits);
                    }
                }
            }
            isolatedPath = isolatedAppData + "\\" + FileName;

            if (File.Exists(isolatedPath))
            {
                switch (fileExistsAction)
                {
                    case ApplicationData.FileExistsAction.Delete:
                        {
                            InputOutputUtilities.DeleteFile(isolatedPath);
                            break;
                        }
                    case ApplicationData.FileExistsAction.DeleteOrAddIndex:
                        {
                            try
                            {
                                File.Delete(isolatedPath);
                            }
                            catch (Exception)
                            {
                                int index = 1;
                                string extension;
                                do
                                {

                                    extension = Path.GetFileNameWithoutExtension(FileName);
                                    string ext = extension + index.ToString() + Path.GetExtension(FileName);
                                    isolatedPath = Path.Combine(isolatedAppData, ext);
                                    index++;
                                } while (File.Exists(isolatedPath));
                            }
                            break;
                        }

                    case ApplicationData.FileExistsAction.AddIndex:
                        {
                            int index = 1;
                            string extension;
                            do
                            {

                                extension = Path.GetFileNameWithoutExtension(FileName);
                                string ext = extension + index.ToString() + Path.GetExtension(FileName);
                                isolatedPath = Path.Combine(isolatedAppData, ext);
                                index++;
                            } while (File.Exists(isolatedPath));
                        }
                        break;
                }
            }
            return isolatedPath;
        }

        /// <summary>
        /// Goes through GetFileName with Delete, so folders are created and any earlier file of
        /// that name is removed before Serializer writes.
        /// </summary>
        public static void SerializeXml(object oSerializationObject, string sFileName)
        {
            string isolatedFile = ApplicationData.GetFileName(sFileName, true);
            Serializer.SerializeXml(oSerializationObject, isolatedFile);
        }

        /// <summary>
        /// Uses the caller's product and sub-product names verbatim instead of the configured ones.
        /// It creates each missing level, then removes an existing target through GetFullPath
        /// before writing.
        /// </summary>
        public static void SerializeXml(object oSerializationObject, string sFileName, string productFolder, string subProductFolder)
        {
            string appFolder = System.IO.Path.Combine(productFolder, subProductFolder);
            string appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

            string isolatedAppData = System.IO.Path.Combine(appData, appFolder);

            if (!System.IO.Directory.Exists(isolatedAppData))
            {

                string[] directories = appFolder.Split('\\');
                string checkDirectoryExits = appData;

                for (int i = 0; i < directories.Length; i++)
                {
                    checkDirectoryExits = checkDirectoryExits + "\\" + directories[i];
                    if (!System.IO.Directory.Exists(checkDirectoryExits))
                    {
                        System.IO.Directory.CreateDirectory(checkDirectoryExits);
                    }
                }
            }

            string isolatedFile = GetFullPath(isolatedAppData, sFileName, FileExistsAction.Delete);
            // True, if file already exists - remove it first.

            Serializer.SerializeXml(oSerializationObject, isolatedFile);
        }

        /// <summary>
        /// Resolving with DeleteIfExist true also creates the product folders when they are
        /// missing.
        /// </summary>
        public static void DeleteFile(string sFileName)
        {
            string myFile = ApplicationData.GetFileName(sFileName, true);
            InputOutputUtilities.DeleteFile(myFile);
        }

        /// <summary>
        /// Returns null when no file exists. Resolving the name may still create the product
        /// folders, since GetFileName does so for every action.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string sFileName)
        {
            string isolatedPath = ApplicationData.GetFileName(sFileName, false);
            if (System.IO.File.Exists(isolatedPath))
            {
                return Serializer.DeserializeXml(oSerializationClass, isolatedPath, false, false);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads from appData\productFolder\subProductFolder with None, so nothing is created or
        /// deleted; a missing file yields null.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string sFileName, string productFolder, string subProductFolder)
        {
            string appFolder = System.IO.Path.Combine(productFolder, subProductFolder);

            var folder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), appFolder);
            string isolatedFile = GetFullPath(folder, sFileName, FileExistsAction.None);

            if (System.IO.File.Exists(isolatedFile))
            {
                return Serializer.DeserializeXml(oSerializationClass, isolatedFile, false, false);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Path computation only, for the caller's folders: no directory is created and an existing
        /// file is left as is.
        /// </summary>
        public static string GetFilePath(string sFileName, string productFolder, string subProductFolder)
        {
            string appFolder = System.IO.Path.Combine(productFolder, subProductFolder);
            return GetFullPath(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), appFolder), sFileName, FileExistsAction.None);
        }

        /// <summary>
        /// Joins with a backslash and applies the action, but never creates the folder.
        /// SerializeXml calls it with Delete, and the read and path helpers call it with None.
        /// </summary>
        public static string GetFullPath(string folder, string FileName, FileExistsAction fileExistsAction)
        {
            string isolatedPath = folder + "\\" + FileName;

            if (File.Exists(isolatedPath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        {
                            InputOutputUtilities.DeleteFile(isolatedPath);
                            break;
                        }
                    case FileExistsAction.DeleteOrAddIndex:
                        {
                            try
                            {
                                File.Delete(isolatedPath);
                            }
                            catch (Exception)
                            {
                                int index = 1;
                                string extension;
                                do
                                {

                                    extension = Path.GetFileNameWithoutExtension(FileName);
                                    string ext = extension + index.ToString() + Path.GetExtension(FileName);
                                    isolatedPath = Path.Combine(folder, ext);
                                    index++;
                                } while (File.Exists(isolatedPath));
                            }
                            break;
                        }

                    case FileExistsAction.AddIndex:
                        {
                            int index = 1;
                            string extension;
                            do
                            {

                                extension = Path.GetFileNameWithoutExtension(FileName);
                                string ext = extension + index.ToString() + Path.GetExtension(FileName);
                                isolatedPath = Path.Combine(folder, ext);
                                index++;
                            } while (File.Exists(isolatedPath));
                        }
                        break;
                }
            }
            return isolatedPath;
        }

        /// <summary>
        /// Probes write access by creating and then deleting test_Permissions.txt. It uses the
        /// resource folder names directly, without the configuration lookups. Any exception,
        /// including one from the delete, returns false.
        /// </summary>
        public static bool CheckWritePermissionsInApplicationDataFolder()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string appFolder = System.IO.Path.Combine(FenveLia.Utilities.Properties.Resources.ApplicationData_ProductE83, FenveLia.Utilities.Properties.Resources.ApplicationData_SubProductE83);
            string fullPath = System.IO.Path.Combine(appData, appFolder);
            string path = fullPath + "\\test_Permissions.txt";

            if (Directory.Exists(fullPath))
            {
                try
                {
                    using (var fs = new FileStream(path, FileMode.Create))
                    {
                        using (TextWriter tw = new StreamWriter(fs))
                            tw.WriteLine("some text");
                    }
                    File.Delete(path);
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            else
            {
                // The sub-product folder is probed only when it exists; otherwise the probe goes
                // to the roaming root, so a missing product folder alone does not count as a
                // failure.
                path = appData + "\\test_Permissions.txt";

                try
                {
                    using (var fs = new FileStream(path, FileMode.Create))
                    {
                        using (TextWriter tw = new StreamWriter(fs))
                            tw.WriteLine("sometext");
                    }

                    File.Delete(path);
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A missing folder is not probed and yields true; only an existing folder gets the same
        /// create-and-delete test.
        /// </summary>
        public static bool CheckWritePermissionsInApplicationDataFolder(string folder)
        {
            string path = folder + "\\test_Permissions.txt";

            if (Directory.Exists(folder))
            {
                try
                {
                    using (var fs = new FileStream(path, FileMode.Create))
                    {
                        using (TextWriter tw = new StreamWriter(fs))
                            tw.WriteLine("some text");
                    }
                    File.Delete(path);
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same as the overload without the flag, but with catchExceptions any exception returns
        /// null.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string sFileName, bool catchExceptions)
        {
            try
            {
                string isolatedPath = ApplicationData.GetFileName(sFileName, false);
                if (System.IO.File.Exists(isolatedPath))
                {
                    return Serializer.DeserializeXml(oSerializationClass, isolatedPath, false, false);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                // throw; rethrows the original exception with its stack when the caller did not
                // ask for suppression.
                if (!catchExceptions)
                    throw;
                return null;
            }
        }

        /// <summary>
        /// Takes a full path with no folder resolution. useCanDeserializeToCheck is passed to
        /// Serializer as its last argument, and a missing file returns null.
        /// </summary>
        public static object DeserializeXmlFromPath(Type oSerializationClass, string fullPath, bool useCanDeserializeToCheck = false)
        {
            if (System.IO.File.Exists(fullPath))
            {
                return Serializer.DeserializeXml(oSerializationClass, fullPath, false, useCanDeserializeToCheck);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gives the same path as GetFileName with None, including that method's folder creation.
        /// </summary>
        public static string GetFilePath(string sFileName)
        {
            return GetFileName(sFileName, false);
        }

        /// <summary>
        /// Both names resolve through GetFileName, the new one with Delete so an existing target is
        /// removed first. The file is copied and then deleted, and any exception is swallowed. If
        /// the copy fails the old file stays; if only the delete fails both files remain.
        /// </summary>
        public static void RenameFile(string pathOld, string pathNew)
        {
            try
            {
                string fileOld = ApplicationData.GetFileName(pathOld, false);
                string fileNew = ApplicationData.GetFileName(pathNew, true);

                File.Copy(fileOld, fileNew);
                File.Delete(fileOld);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// No folder creation or existence check is done here; fullPath goes straight to
        /// Serializer.
        /// </summary>
        public static void SerializeXmlWithPath(object oSerializationObject, string fullPath)
        {
            Serializer.SerializeXml(oSerializationObject, fullPath);
        }

        /// <summary>
        /// For an existing file it writes to a temp name first, stamps that file with the original
        /// creation and last-write times, copies it over the target and deletes the temp. Any
        /// failure in that sequence falls back to a direct write, which does not restore the times.
        /// A missing file is written directly.
        /// </summary>
        public static void SerializeXmlWithPreservedDates(object oSerializationObject, string fullPath)
        {
            if (System.IO.File.Exists(fullPath))
            {
                try
                {
                    var tempFileName = FenveLia.Utilities.FileUtils.FileNameUtils.GetFileTempName(fullPath);
                    var lastWriteTime = FenveLia.Utilities.FileUtils.FileInfoUtils.GetLastWriteTime(fullPath);
                    var creationTime = FenveLia.Utilities.FileUtils.FileInfoUtils.GetCreationTime(fullPath);
                    Serializer.SerializeXml(oSerializationObject, tempFileName);

                    FenveLia.Utilities.FileUtils.FileInfoUtils.SetCreationTime(tempFileName, creationTime);
                    FenveLia.Utilities.FileUtils.FileInfoUtils.SetLastWriteTime(tempFileName, lastWriteTime);
                    InputOutputUtilities.CopyFile(tempFileName, fullPath);
                    InputOutputUtilities.DeleteFile(tempFileName);
                }
                catch
                {
                    Serializer.SerializeXml(oSerializationObject, fullPath);
                }
            }
            else
            {
                Serializer.SerializeXml(oSerializationObject, fullPath);
            }
        }

        /// <summary>
        /// Path only: the caller's folder names under roaming application data, with nothing
        /// created.
        /// </summary>
        public static string GetFolderPath(string productFolder, string subProductFolder)
        {
            string appFolder = System.IO.Path.Combine(productFolder, subProductFolder);
            return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), appFolder);
        }

        /// <summary>
        /// Deletion errors are swallowed, so callers cannot tell whether the file is gone.
        /// </summary>
        public static void DeleteFileByFullPath(string fullPath)
        {
            try
            {
                File.Delete(fullPath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The destination is resolved with Delete because File.Copy without an overwrite flag
        /// throws when the target exists. Returns the new path, or an empty string when the copy
        /// throws.
        /// </summary>
        public static string CopyFile2IsolatedStorage(string sourceFullFileName, string destinationFileName)
        {
            string result = GetFileName(destinationFileName, true);
            try
            {
                File.Copy(sourceFullFileName, result);
                return result;
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// First clears entries under displayName and its T4B- and T4R-prefixed forms through
        /// RemoveFromLibraryPath, then reads the list again. The loop replaces a T4B-prefixed entry
        /// whose path differs and stops there. Otherwise the prefixed name is added and the whole
        /// list is written back.
        /// </summary>
        public static void SetLibraryPaths(UIControlledApplication application, string displayName, string libraryPath)
        {
            RemoveFromLibraryPath(application, displayName);

            IDictionary<string, string> libraryList = application.ControlledApplication.GetLibraryPaths();

            displayName = "T4B " + displayName;
            foreach (KeyValuePair<string, string> kp in libraryList)
            {
                if (kp.Key.Equals(displayName))
                {
                    // pokud je načtena cesta na níž právě jsme,
                    // tak ji případně nahradíme novou pokud se liší
                    if (!kp.Value.Equals(libraryPath))
                    {
                        // The list is changed inside the foreach, and the return that follows
                        // keeps the enumeration from going on over the changed collection.
                        libraryList.Remove(kp);
                        libraryList.Add(displayName, libraryPath);

                        application.ControlledApplication.SetLibraryPaths(libraryList);
                    }
                    return;
                }
            }
            // pokud se libraryPath s displayName v cestách nenachází,
            // přidáme ji 
            libraryList.Add(displayName, libraryPath);
            application.ControlledApplication.SetLibraryPaths(libraryList);
        }

        public static void RemoveLibraryPath(UIControlledApplication application, string displayName, string libraryPath)
        {
        }


        /// <summary>
        /// Removes the plain displayName key and the T4B- and T4R-prefixed keys. The list is
        /// written back only if at least one key was found. Every exception is swallowed without
        /// notice.
        /// </summary>
        public static void RemoveFromLibraryPath(UIControlledApplication application, string displayName)
        {
            try
            {
                IDictionary<string, string> libraryList = application.ControlledApplication.GetLibraryPaths();

                string t4bPath = "T4B " + displayName;
                bool shouldRemove = false;


                if (libraryList.ContainsKey(displayName))
                {
                    libraryList.Remove(displayName);
                    shouldRemove = true;
                }

                if (libraryList.ContainsKey(t4bPath))
                {
                    libraryList.Remove(t4bPath);
                    shouldRemove = true;
                }

                t4bPath = "T4R " + displayName;

                if (libraryList.ContainsKey(t4bPath))
                {
                    libraryList.Remove(t4bPath);
                    shouldRemove = true;
                }

                if (shouldRemove)
                {

                    application.ControlledApplication.SetLibraryPaths(libraryList);
                }
            }
            catch
            {

            }
        }
    }
}
