using Prism.Events;

namespace FenveLia.SmartBrowser.UI.ViewModels.Events
{
    /// <summary>
    /// Published when the current library's index has changed and should be read again.
    /// </summary>
    public class ReloadCurrentLibraryChangedEvent : PubSubEvent
    {
    }
}
