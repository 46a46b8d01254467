// Stand-ins for the maker's shared libraries (Ac.Mui, Ac.Gui.Forms, Ac.Gui.Controls, Ac.Products,
// Ac.Revit.Menu.Helpers, Ac.WpfControls), which are not served. Localization reads the calling assembly's
// embedded string table; the licence service stand-in refuses every licence.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ac.Mui
{
    public static class Localization
    {
        public static string Language { get; set; } = "en";

        public static string GetString(Assembly assembly, string code, string defaultValue, object owner, bool showCode, bool throwIfMissing)
        {
            var name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(".Strings.resources"));
            if (name == null)
                return defaultValue;
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream(name)))
            {
                var entry = reader.Cast<System.Collections.DictionaryEntry>().FirstOrDefault(e => (string)e.Key == code);
                return entry.Value as string ?? defaultValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string code, string defaultValue = "") =>
            GetString(Assembly.GetCallingAssembly(), code, defaultValue, null, false, false);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetControlsText(Control container) => SetControlsText(Assembly.GetCallingAssembly(), container);

        private static void SetControlsText(Assembly assembly, Control control)
        {
            if (!string.IsNullOrEmpty(control.Name))
                control.Text = GetString(assembly, control.Name, control.Text, control, false, false);
            foreach (Control child in control.Controls)
                SetControlsText(assembly, child);
        }
    }
}

namespace Ac.Gui.Forms
{
    public static class ExceptionHandler
    {
        public static void Show(Exception exception) => Console.Error.WriteLine(exception.Message);
    }

    public static class Licenses
    {
        /// <summary>The licence service stand-in: it runs the caller's prompt and refuses, always.</summary>
        public static bool IsSpLicenceValid(Action checkSoftwarePotentialLicencing)
        {
            checkSoftwarePotentialLicencing?.Invoke();
            return false;
        }
    }
}

namespace Ac.Gui.Controls
{
    public static class HttpLinkLauncher
    {
        public static void OpenLink(string link) => Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
    }
}

namespace Ac.Products
{
    public class Component
    {
        public string DisplayName { get; set; }

        public List<Parameter> Parameters { get; set; } = new List<Parameter>();
    }

    public class Parameter
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}

namespace Ac.Revit.Menu.Helpers
{
    public static class CurrentComponent
    {
        public static Ac.Products.Component Component { get; set; }
    }
}

namespace Ac.WpfControls
{
    public class IntegerUpDown : System.Windows.Controls.TextBox
    {
    }
}
