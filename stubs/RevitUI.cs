// Stand-in for the host's application and UI API (Revit, Autodesk.Revit.ApplicationServices and
// Autodesk.Revit.UI): not a rebuild of the host. It keeps the library paths and ribbon panels that an add-in
// registers so that a host program can list them, opens the stand-in's family files, and TaskDialog writes
// its title and text to standard output.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        private IDictionary<string, string> _libraryPaths = new Dictionary<string, string>();

        public IDictionary<string, string> GetLibraryPaths() => new Dictionary<string, string>(_libraryPaths);

        public void SetLibraryPaths(IDictionary<string, string> paths) => _libraryPaths = new Dictionary<string, string>(paths);
    }

    public class Application
    {
        public Document OpenDocumentFile(string modelPathName) => Document.Open(modelPathName);
    }
}

namespace Autodesk.Revit.UI
{
    using Autodesk.Revit.ApplicationServices;

    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public enum TaskDialogResult { None = 0, Ok = 1 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);

        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class UIApplication
    {
        public UIApplication(Application application) { Application = application; }

        public Application Application { get; }
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }

    public class UIControlledApplication
    {
        private readonly List<RibbonPanel> _panels = new List<RibbonPanel>();

        public ControlledApplication ControlledApplication { get; } = new ControlledApplication();

        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            if (_panels.Exists(p => p.Name == panelName))
                throw new ArgumentException("A panel with this name already exists: " + panelName);
            var panel = new RibbonPanel(panelName);
            _panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels() => new List<RibbonPanel>(_panels);
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();

        internal RibbonPanel(string name) { Name = name; }

        public string Name { get; }

        public RibbonItem AddItem(PushButtonData itemData)
        {
            var item = new RibbonItem(itemData);
            _items.Add(item);
            return item;
        }

        public IList<RibbonItem> GetItems() => _items.AsReadOnly();
    }

    public class RibbonItem
    {
        internal RibbonItem(PushButtonData data) { ItemText = data.Text; ClassName = data.ClassName; }

        public string ItemText { get; }
        public string ClassName { get; }
    }

    public class PushButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Name = name;
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string Name { get; }
        public string Text { get; }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public static class TaskDialog
    {
        /// <summary>
        /// Writes to the console and returns Ok at once, with no user input, whereas Revit opens a
        /// modal dialog and returns only when the user closes it.
        /// </summary>
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine(title + ": " + mainInstruction);
            return TaskDialogResult.Ok;
        }
    }
}
