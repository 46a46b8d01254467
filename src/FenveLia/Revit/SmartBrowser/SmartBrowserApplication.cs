/*
 * Registers the add-in with the host. OnStartup sets up the app domain and the component name,
 * then hands Start to the licence check. Start creates the library folder and a ribbon panel with
 * two buttons. OnShutdown removes the library path that Start registered under the same display
 * name.
 */
using Ac.Mui;
using Ac.Products;
using Ac.Revit.Menu.Helpers;
using Autodesk.Revit.UI;
using FenveLia.Licensing;
using FenveLia.Revit.SmartBrowser.Commands;
using FenveLia.SmartBrowser.Mui;
using FenveLia.SmartBrowser.Wpf.Styles;
using FenveLia.Utilities.AppDomainUtils;
using FenveLia.Utilities.Properties;

namespace FenveLia.Revit.SmartBrowser
{
    /// <summary>
    /// The add-in as the host loads it. Nothing of it starts unless the licence check passes.
    /// </summary>
    public class SmartBrowserApplication : IExternalApplication
    {
        public const string DisplayName = "Smart Browser";

        private const string LibraryFolderName = "Library";

        public Result OnStartup(UIControlledApplication application)
        {
            ConfigAppDomain.InitAppDomain(Localization.Language, Resources.ApplicationData_ProductE83, Resources.ApplicationData_SubProductE83, string.Empty, DisplayName);
            CurrentComponent.Component = new Component { DisplayName = DisplayName };

            // Start is passed as a callback instead of being called here; the second callback
            // shows a localized message, using the English text when no translation is found.
            LicencingValidation.StartIfValid(
                () => Start(application),
                () => TaskDialog.Show(DisplayName, SmartBrowserMui.GetString("messageNoValidLicence", "No valid licence was found.")));

            // Succeeded is returned whichever callback ran, so a missing licence leads only to the
            // dialog.
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            // Keyed by DisplayName, which pairs this call with the SetLibraryPaths call in Start.
            ApplicationData.RemoveFromLibraryPath(application, DisplayName);
            return Result.Succeeded;
        }

        private static void Start(UIControlledApplication application)
        {
            SmartBrowserWpfStylesHack.Load();

            // The folder path is set on the app domain and then registered with the application,
            // before any button is created.
            string libraryPath = ApplicationData.GetFolderInApplicationDataAndToolFolder(LibraryFolderName);
            ConfigAppDomain.SetComponentLibaryPath(libraryPath);
            ApplicationData.SetLibraryPaths(application, DisplayName, libraryPath);

            var panel = application.CreateRibbonPanel(ConfigAppDomain.GetPanelNameBySmartDock());
            // Each button names this assembly's file and the command's full type name, which the
            // host uses to load and run that command class.
            string assemblyPath = typeof(SmartBrowserApplication).Assembly.Location;
            panel.AddItem(new PushButtonData(nameof(SortMarkLibraryCommand), SmartBrowserMui.GetString("labelSortAndMarkElements", "Sort and Mark Elements"), assemblyPath, typeof(SortMarkLibraryCommand).FullName));
            panel.AddItem(new PushButtonData(nameof(OptionsCommand), SmartBrowserMui.GetString("labelOptions", "Options"), assemblyPath, typeof(OptionsCommand).FullName));
        }
    }
}
