/*
 * Code-behind for a WPF user control; here it only loads the control's XAML markup when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for FamilyCollectionsView.xaml
    /// </summary>
    public partial class FamilyCollectionsView : UserControl
    {
        public FamilyCollectionsView()
        {
            // Builds the visual tree from the paired XAML; without it the control shows nothing.
            InitializeComponent();
        }
    }
}
