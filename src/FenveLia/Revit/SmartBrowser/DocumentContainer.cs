using Autodesk.Revit.UI;

namespace FenveLia.Revit.SmartBrowser
{
    /// <summary>
    /// The host application that the add-in's services open documents through.
    /// </summary>
    public class DocumentContainer
    {
        public DocumentContainer(UIApplication uiApp)
        {
            UiApp = uiApp;
        }

        public UIApplication UiApp { get; }
    }
}
