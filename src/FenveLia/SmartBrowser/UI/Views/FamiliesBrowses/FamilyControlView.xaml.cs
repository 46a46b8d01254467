/*
 * Code-behind for a WPF user control whose constructor only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for FamilyControlView.xaml
    /// </summary>
    public partial class FamilyControlView : UserControl
    {

        public FamilyControlView()
        {
            // Loads the paired XAML; named elements exist only after this call returns.
            InitializeComponent();
        }

    }
}
