/*
 * Code-behind for a user control that just builds its layout from XAML, adding no behaviour or
 * state.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for EditLibraryInfoView.xaml
    /// </summary>
    public partial class EditLibraryInfoView : UserControl
    {
        public EditLibraryInfoView()
        {
            InitializeComponent();
        }
    }
}
