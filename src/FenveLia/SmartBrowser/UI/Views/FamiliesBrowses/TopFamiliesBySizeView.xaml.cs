/*
 * Code-behind for a WPF user control whose constructor just loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace FenveLia.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for TopFamiliesBySizeView.xaml
    /// </summary>
    public partial class TopFamiliesBySizeView : UserControl
    {
        public TopFamiliesBySizeView()
        {
            // Loads the paired XAML; any later code-behind must run after this call.
            InitializeComponent();
        }
    }
}
