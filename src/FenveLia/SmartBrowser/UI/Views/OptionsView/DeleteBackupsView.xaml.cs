/*
 * Code-behind for a user control that only loads its layout from XAML, with no logic.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for DeleteBackupsView.xaml
    /// </summary>
    public partial class DeleteBackupsView : UserControl
    {
        public DeleteBackupsView()
        {
            InitializeComponent();
        }
    }
}
