/*
 * Runs ApplicationData against the current user's application data folder: paths, naming of
 * existing files, XML save and load, write probing and host library-path entries. xUnit builds a
 * new instance for each test, so the constructor's app-domain value is in place for every test and
 * Dispose clears it afterwards; the tool folder resolves to that value. GUID file names keep runs
 * from colliding in the shared folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.UI;
using FenveLia.Utilities.AppDomainUtils;
using Xunit;

namespace FenveLia.SmartBrowser.Tests
{
    public class ApplicationDataTests : IDisposable
    {
        private static readonly string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public ApplicationDataTests()
        {
            ConfigAppDomain.SetValue("ApplicationData_SubProductE83_HACK", "SmartBrowserTests");
        }

        public void Dispose()
        {
            // Clears the override so it does not carry over to code that runs after this test in
            // the same app domain.
            ConfigAppDomain.SetValue("ApplicationData_SubProductE83_HACK", null);
        }

        public class Settings
        {
            public string Name { get; set; }
            public List<int> Values { get; set; }
        }

        [Fact]
        public void Paths_AreUnderTheProductFolderWithTheSessionsOverrides()
        {
            // With no tool name the tool folder is the override value; an explicit name replaces
            // it, and GetApplicationData stops at the product folder.
            Assert.Equal(Path.Combine(AppData, "FenveLia", "SmartBrowserTests"), ApplicationData.GetApplicationDataAndToolFolder());
            Assert.Equal(Path.Combine(AppData, "FenveLia"), ApplicationData.GetApplicationData());
            Assert.Equal(Path.Combine(AppData, "FenveLia", "Tool"), ApplicationData.GetApplicationDataAndToolFolder("Tool"));
            // The sub-folder exists afterwards, so the call creates it when it is missing.
            Assert.True(Directory.Exists(ApplicationData.GetFolderInApplicationDataAndToolFolder("Sub")));
        }

        [Fact]
        public void GetFileName_AppliesTheFileExistsAction()
        {
            string name = Guid.NewGuid().ToString("N") + ".xml";
            string path = ApplicationData.GetFileName(name, ApplicationData.FileExistsAction.None);
            File.WriteAllText(path, "x");

            // None hands back the same path while the file exists, and leaves the file alone.
            Assert.Equal(path, ApplicationData.GetFileName(name, ApplicationData.FileExistsAction.None));
            Assert.True(File.Exists(path));
            // AddIndex also leaves the existing file and puts a 1 before the extension: abc.xml
            // becomes abc1.xml.
            Assert.EndsWith(Path.GetFileNameWithoutExtension(name) + "1.xml", ApplicationData.GetFileName(name, ApplicationData.FileExistsAction.AddIndex));
            Assert.True(File.Exists(path));

            // DeleteOrAddIndex here deletes the existing file and returns the original path
            // unchanged.
            Assert.Equal(path, ApplicationData.GetFileName(name, ApplicationData.FileExistsAction.DeleteOrAddIndex));
            Assert.False(File.Exists(path));

            File.WriteAllText(path, "x");
            // The bool overload with true also deletes an existing file.
            ApplicationData.GetFileName(name, true);
            Assert.False(File.Exists(path));

            // A missing folder is created with the folders of the file name, and the file is left to be written.
            string inFolder = ApplicationData.GetFileNameInFolder("sub\\" + name, Path.Combine(TestFiles.NewFolder(), "new"), ApplicationData.FileExistsAction.None);
            File.WriteAllText(inFolder, "x");
            Assert.True(File.Exists(inFolder));
        }

        [Fact]
        public void SerializeXml_SavesWhatDeserializeXmlLoads()
        {
            string name = Guid.NewGuid().ToString("N") + ".xml";

            ApplicationData.SerializeXml(new Settings { Name = "a", Values = new List<int> { 1, 2 } }, name);
            var loaded = (Settings)ApplicationData.DeserializeXml(typeof(Settings), name);

            Assert.Equal("a", loaded.Name);
            Assert.Equal(new[] { 1, 2 }, loaded.Values);
            // A name with no file gives null rather than an exception.
            Assert.Null(ApplicationData.DeserializeXml(typeof(Settings), "missing-" + name));

            // Overwrites the saved file with malformed XML under the same name: with the third
            // argument true the load gives null, and without it the error is thrown.
            File.WriteAllText(ApplicationData.GetFilePath(name), "<broken");
            Assert.Null(ApplicationData.DeserializeXml(typeof(Settings), name, true));
            Assert.ThrowsAny<Exception>(() => ApplicationData.DeserializeXml(typeof(Settings), name));
        }

        [Fact]
        public void SerializeXmlWithPreservedDates_KeepsTheFilesTimes()
        {
            string path = Path.Combine(TestFiles.NewFolder(), "settings.xml");
            ApplicationData.SerializeXmlWithPath(new Settings { Name = "old" }, path);
            var written = new DateTime(2020, 1, 2, 3, 4, 5);
            // A fixed past time, so a rewrite that left the current time on the file would fail
            // the last assertion.
            File.SetLastWriteTime(path, written);

            ApplicationData.SerializeXmlWithPreservedDates(new Settings { Name = "new" }, path);

            Assert.Equal("new", ((Settings)ApplicationData.DeserializeXmlFromPath(typeof(Settings), path)).Name);
            Assert.Equal(written, File.GetLastWriteTime(path));
        }

        [Fact]
        public void CheckWritePermissions_WritesAProbeFile()
        {
            Assert.True(ApplicationData.CheckWritePermissionsInApplicationDataFolder());
            Assert.True(ApplicationData.CheckWritePermissionsInApplicationDataFolder(TestFiles.NewFolder()));
        }

        [Fact]
        public void LibraryPaths_AreRegisteredReplacedAndRemovedInTheHost()
        {
            var host = new UIControlledApplication();
            // Seeds an unrelated entry and a T4R Lib entry to show which entries the calls touch.
            host.ControlledApplication.SetLibraryPaths(new Dictionary<string, string> { ["Other"] = "/o", ["T4R Lib"] = "/old" });

            ApplicationData.SetLibraryPaths(host, "Lib", "/a");
            // The second call for the same name replaces the path, so only /b remains.
            ApplicationData.SetLibraryPaths(host, "Lib", "/b");

            var paths = host.ControlledApplication.GetLibraryPaths();
            Assert.Equal("/b", paths["T4B Lib"]);
            // Registering Lib stores it under T4B Lib and drops the seeded T4R Lib entry.
            Assert.False(paths.ContainsKey("T4R Lib"));

            ApplicationData.RemoveFromLibraryPath(host, "Lib");

            // Removal takes out the Lib entry and leaves the unrelated Other entry.
            Assert.Equal(new[] { "Other" }, host.ControlledApplication.GetLibraryPaths().Keys);
        }
    }
}
