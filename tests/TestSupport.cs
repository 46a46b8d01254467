using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using FenveLia.CommonControls.UI.DialogService;
using Xunit;

// The tests share AppDomain data, Localization.Language and the per-user folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenveLia.SmartBrowser.Tests
{
    public class RecordingMessageDialogService : IMessageDialogService
    {
        public List<string> Messages { get; } = new List<string>();

        public void ShowOkDialog(string title, string message) => Messages.Add(message);
    }

    public static class TestFiles
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sbtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Saves a family file through the host stand-in: a Mark (integer), Width (text) and Depth (length,
        /// no value) type parameter, one type per (name, mark, width).
        /// </summary>
        public static string CreateFamily(string folder, string name, params (string Type, int Mark, string Width)[] types)
        {
            var doc = new Document(Path.Combine(folder, name + ".rfa"));
            doc.OwnerFamily.FamilyCategory = new Category((long)BuiltInCategory.OST_Doors, "Doors");
            doc.OwnerFamily.Parameters.Add(new Parameter(new Definition("Maker"), StorageType.String));
            var fm = doc.FamilyManager;
            var mark = fm.AddParameter("Mark", StorageType.Integer, false);
            var width = fm.AddParameter("Width", StorageType.String, false);
            fm.AddParameter("Depth", StorageType.Double, false);
            foreach (var t in types)
            {
                fm.NewType(t.Type);
                fm.Set(mark, t.Mark);
                fm.Set(width, t.Width);
            }
            doc.Save();
            return doc.PathName;
        }
    }
}
