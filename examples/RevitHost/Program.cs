// Plays the host's part for the add-in: loads it as the host would, starts and shuts it down, and prints what
// it registered. Run it after the build (see README).
using System;
using System.Linq;
using Autodesk.Revit.UI;
using FenveLia.Revit.SmartBrowser;

namespace RevitHost
{
    public static class Program
    {
        public static int Main()
        {
            var host = new UIControlledApplication();
            IExternalApplication addIn = new SmartBrowserApplication();

            Console.WriteLine("Starting the add-in: " + addIn.OnStartup(host));
            PrintRegistered(host);

            Console.WriteLine("Shutting the add-in down: " + addIn.OnShutdown(host));
            PrintRegistered(host);
            return 0;
        }

        private static void PrintRegistered(UIControlledApplication host)
        {
            var panels = host.GetRibbonPanels();
            Console.WriteLine($"Ribbon panels: {panels.Count}");
            foreach (var panel in panels)
            {
                Console.WriteLine($"  {panel.Name}: " + string.Join(", ", panel.GetItems().Select(i => $"{i.ItemText} ({i.ClassName})")));
            }
            var paths = host.ControlledApplication.GetLibraryPaths();
            Console.WriteLine($"Library paths: {paths.Count}");
            foreach (var path in paths)
            {
                Console.WriteLine($"  {path.Key}: {path.Value}");
            }
        }
    }
}
