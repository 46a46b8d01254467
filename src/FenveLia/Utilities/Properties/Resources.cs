/*
 * Looks up the assembly's embedded Resources texts by property name. GetString uses the current UI
 * culture and gives null when the name is not in the table.
 */
using System.Resources;

namespace FenveLia.Utilities.Properties
{
    /// <summary>
    /// The texts of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("FenveLia.Utilities.Properties.Resources", typeof(Resources).Assembly);

        internal static string ApplicationData_ProductE83 => ResourceManager.GetString(nameof(ApplicationData_ProductE83));

        internal static string ApplicationData_SubProductE83 => ResourceManager.GetString(nameof(ApplicationData_SubProductE83));
    }
}
