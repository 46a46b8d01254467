using System.Windows.Controls;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for OptionsMainView.xaml
    /// </summary>
    public partial class OptionsMainView : UserControl
    {
        public OptionsMainView()
        {
            InitializeComponent();
        }
    }
}
