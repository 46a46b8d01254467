/*
 * Code-behind for a user control that only loads its layout from XAML and has no logic of its own.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for DownloadLibraryView.xaml
    /// </summary>
    public partial class DownloadLibraryView : UserControl
    {
        public DownloadLibraryView()
        {
            InitializeComponent();
        }
    }
}
