namespace FenveLia.Wpf.Styles
{
    public enum ThemeType { Light, Dark }

    /// <summary>
    /// A set of style resources that the add-in's windows may merge.
    /// </summary>
    public interface IThemeResources
    {
    }

    public class CommonTheme : IThemeResources
    {
    }

    public class LightTheme : IThemeResources
    {
    }

    public class DarkTheme : IThemeResources
    {
    }

    /// <summary>
    /// Has no members; creating an instance only loads this library.
    /// </summary>
    public class WpfStylesPreload
    {
    }
}

namespace FenveLia.Wpf.Extensions
{
    /// <summary>
    /// Has no members; creating an instance only loads this library.
    /// </summary>
    public class WpfStylesPreload
    {
    }
}

namespace FenveLia.Wpf.Controls
{
    /// <summary>
    /// Has no members; creating an instance only loads this library.
    /// </summary>
    public class Preload
    {
    }
}
