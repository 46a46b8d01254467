using System.Reflection;
using System.Runtime.CompilerServices;

namespace FenveLia.Revit.Extentions.Utilities
{
    public static class TranslationUtilities
    {
        /// <summary>
        /// The text for the code from this library's string table, else defaultValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetText(string code, string defaultValue)
        {
            return Ac.Mui.Localization.GetString(Assembly.GetExecutingAssembly(), code, defaultValue, null, false, false);
        }
    }
}
