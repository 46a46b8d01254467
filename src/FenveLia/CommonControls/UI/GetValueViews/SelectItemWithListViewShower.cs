using FenveLia.Utilities.Comparers;

namespace FenveLia.CommonControls.UI.GetValueViews
{
    /// <summary>
    /// Shows the list in a dialog and gives the chosen value, or the default when the user cancels.
    /// </summary>
    public class SelectItemWithListViewShower<T>
    {
        private readonly SelectItemViewModel<T> _viewModel;
        private readonly string _title;
        private readonly bool _sortByName;

        public SelectItemWithListViewShower(SelectItemViewModel<T> viewModel, string title, bool sortByName)
        {
            _viewModel = viewModel;
            _title = title;
            _sortByName = sortByName;
        }

        public T Show()
        {
            if (_sortByName)
            {
                var comparer = new AlphanumComparatorFast<string>(true);
                // Sorts the view model's own list in place, so the new order stays after the
                // dialog closes.
                _viewModel.Items.Sort((a, b) => comparer.Compare(a.Name, b.Name));
            }

            var view = new SelectItemWithListView { Title = _title, DataContext = _viewModel };
            _viewModel.Close += view.CloseView;

            // Cancel, closing the window, or OK without a selection all give default(T).
            return view.ShowDialog() == true && _viewModel.SelectedItem != null ? _viewModel.SelectedItem.Value : default;
        }
    }
}
