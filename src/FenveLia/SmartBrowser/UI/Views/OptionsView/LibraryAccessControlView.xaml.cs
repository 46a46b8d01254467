/*
 * Code-behind for a user control that only loads its layout from XAML and holds no logic or state.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for LibraryAccessControlView.xaml
    /// </summary>
    public partial class LibraryAccessControlView : UserControl
    {
        public LibraryAccessControlView()
        {
            InitializeComponent();
        }
    }
}
