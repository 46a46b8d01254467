/*
 * Code-behind for a user control that just builds its XAML layout; it adds no behaviour or state.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for CreateLibraryView.xaml
    /// </summary>
    public partial class CreateLibraryView : UserControl
    {
        public CreateLibraryView()
        {
            InitializeComponent();
        }

        
    }
}
