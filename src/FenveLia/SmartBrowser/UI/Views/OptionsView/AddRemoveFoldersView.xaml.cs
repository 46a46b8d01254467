/*
 * Code-behind for a user control that only loads its layout from XAML and has no logic or state of
 * its own.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for AddRemoveFoldersView.xaml
    /// </summary>
    public partial class AddRemoveFoldersView : UserControl
    {
        public AddRemoveFoldersView()
        {
            InitializeComponent();
        }
    }
}
