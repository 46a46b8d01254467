#nullable enable

using System.Collections.Generic;

namespace FenveLia.Wpf.Styles
{
    /// <summary>
    /// Доступные ресурсы тем
    /// </summary>
    internal class AvailableThemeResources
    {
        /// <summary>
        /// Общие ресурсы
        /// </summary>
        public IThemeResources? CommonResources {get; set; }

        /// <summary>
        /// Ресурсы тем
        /// </summary>
        public Dictionary<ThemeType, IThemeResources> ThemesResources {get; set; } = new Dictionary<ThemeType, IThemeResources>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public AvailableThemeResources()
        {
            // Nullable, yet always set here; the public setter can still clear it later.
            CommonResources = new CommonTheme();
            // Add throws on a repeated key; only Light and Dark get entries here.
            ThemesResources.Add(ThemeType.Light, new LightTheme());
            ThemesResources.Add(ThemeType.Dark, new DarkTheme());
        }

    }
}
