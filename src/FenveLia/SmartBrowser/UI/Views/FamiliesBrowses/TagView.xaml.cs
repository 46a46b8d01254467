/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for TagView.xaml
    /// </summary>
    public partial class TagView : UserControl
    {
        public TagView()
        {
            // Loads the paired XAML so the control's elements exist.
            InitializeComponent();
        }
    }
}
