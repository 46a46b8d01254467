using System.Windows;

namespace FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Views
{
    public partial class SortMarkMainView : Window
    {
        /// <summary>
        /// showTypeFilters shows the filter values that limit the types to be marked.
        /// </summary>
        public SortMarkMainView(bool showTypeFilters)
        {
            InitializeComponent();
            if (!showTypeFilters)
            {
                FiltersGrid.Visibility = Visibility.Collapsed;
                FiltersColumn.Width = new GridLength(0);
            }
        }

        public void CloseView(bool dialogResult)
        {
            DialogResult = dialogResult;
        }
    }
}
