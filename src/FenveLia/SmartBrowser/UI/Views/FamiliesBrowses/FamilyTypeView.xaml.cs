/*
 * Code-behind for a WPF user control; construction just loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for FamilyTypeView.xaml
    /// </summary>
    public partial class FamilyTypeView : UserControl
    {
        public FamilyTypeView()
        {
            // Builds the control's elements from its paired XAML markup.
            InitializeComponent();
        }

    }
}
