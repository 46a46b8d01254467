/*
 * Code-behind for a WPF user control; its constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for TagsListView.xaml
    /// </summary>
    public partial class TagsListView : UserControl
    {
        public TagsListView()
        {
            // Builds the visual tree from the paired XAML markup.
            InitializeComponent();
        }
    }
}
