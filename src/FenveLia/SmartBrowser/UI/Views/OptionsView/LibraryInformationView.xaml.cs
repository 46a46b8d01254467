/*
 * Code-behind for a user control that just loads its XAML layout and has no logic or state of its
 * own.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for LibraryInformationView.xaml
    /// </summary>
    public partial class LibraryInformationView : UserControl
    {
        public LibraryInformationView()
        {
            InitializeComponent();
        }
    }
}
