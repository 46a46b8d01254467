/*
 * Declares an empty class that has only a parameterless constructor.
 */
namespace FenveLia.SmartBrowser.Mui
{
    public class SmartBrowserMuiHack
    {
        public SmartBrowserMuiHack()
        {
        }
    }
}
