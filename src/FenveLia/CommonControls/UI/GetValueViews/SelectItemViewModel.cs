using System.Collections.Generic;
using FenveLia.Common.DTO;
using FenveLia.Wpf.Extensions.Base;

namespace FenveLia.CommonControls.UI.GetValueViews
{
    /// <summary>
    /// A list to choose one item from; OK needs a chosen item.
    /// </summary>
    public class SelectItemViewModel<T> : ViewModelBase
    {
        private DisplayModel<T> _selectedItem;

        /// <summary>
        /// The list is kept as passed, not copied, so sorting it elsewhere reorders what this
        /// dialog shows.
        /// </summary>
        public SelectItemViewModel(List<DisplayModel<T>> items)
        {
            Items = items;
            OkCommand = new RelayCommand(_ => RaiseClose(true), _ => SelectedItem != null);
            CancelCommand = new RelayCommand(_ => RaiseClose(false));
        }

        public List<DisplayModel<T>> Items { get; }

        public DisplayModel<T> SelectedItem
        {
            get => _selectedItem;
            set
            {
                SetProperty(ref _selectedItem, value);
                // OK's enabled state depends on the selection, so the button must be told each
                // time it changes.
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public RelayCommand OkCommand { get; }

        public RelayCommand CancelCommand { get; }
    }
}
