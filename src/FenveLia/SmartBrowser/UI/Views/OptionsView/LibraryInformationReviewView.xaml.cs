/*
 * Code-behind for a user control that simply initializes its XAML layout; it has no behaviour or
 * state of its own.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for LibraryInformationReviewView.xaml
    /// </summary>
    public partial class LibraryInformationReviewView : UserControl
    {
        public LibraryInformationReviewView()
        {
            InitializeComponent();
        }
    }
}
