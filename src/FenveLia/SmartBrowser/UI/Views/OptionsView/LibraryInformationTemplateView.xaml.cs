/*
 * Code-behind for a user control that only builds its layout from XAML; it adds no logic or state
 * here.
 */
using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for LibraryInformationTemplateView.xaml
    /// </summary>
    public partial class LibraryInformationTemplateView : UserControl
    {
        public LibraryInformationTemplateView()
        {
            InitializeComponent();
        }
    }
}
