using System.Windows;

namespace FenveLia.CommonControls.UI.GetValueViews
{
    public partial class SelectItemWithListView : Window
    {
        public SelectItemWithListView()
        {
            InitializeComponent();
        }

        public void CloseView(bool dialogResult)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and ends that call.
            DialogResult = dialogResult;
        }
    }
}
