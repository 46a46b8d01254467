/*
 * Code-behind for a user control that only loads its layout from XAML and holds no logic or state.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for ConfigureLibraryView.xaml
    /// </summary>
    public partial class ConfigureLibraryView : UserControl
    {
        public ConfigureLibraryView()
        {
            InitializeComponent();
        }
    }
}
