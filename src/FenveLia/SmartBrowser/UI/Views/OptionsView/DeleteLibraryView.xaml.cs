/*
 * Code-behind for a user control that simply initializes its XAML layout and holds no state.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for DeleteLibraryView.xaml
    /// </summary>
    public partial class DeleteLibraryView : UserControl
    {
        public DeleteLibraryView()
        {
            InitializeComponent();
        }
    }
}
