/*
 * Backs the sort-mark dialog. The configurations and the current selection live in the repository
 * manager. The constructor runs ShowCurrentConfig once, and so does every later selection change;
 * it copies the selected configuration into the check boxes, the sort order and, in some cases,
 * the mark parameter. Edits stay in the view model until Ok copies them into the selected
 * configuration and saves all configurations. The start number is the only value written straight
 * through.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenveLia.Common.DTO;
using FenveLia.Common.Filtering.Interfaces;
using FenveLia.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using FenveLia.Revit.Extentions.Common.Controls.SortMarkClasses.HellperClasses;
using FenveLia.Revit.SmartBrowser;
using FenveLia.SmartBrowser.DAL.LibraryReaders.LibraryControllers;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.SmartBrowser.Models.Interfaces;
using FenveLia.Wpf.Extensions.Base;
using Prism.Events;

namespace FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.ViewModels
{
    /// <summary>
    /// The sort-mark dialog: the user picks or adds a configuration and sets its sort parameters (in order),
    /// numbering parts, mark parameter and start number, and the filter values of this run. OK saves the
    /// configurations and closes with true.
    /// </summary>
    public class SortMarkMainViewModel : ViewModelBase
    {
        private readonly RepositoryManager<SBSortMarkConfiguration> _repositoryManager;
        private readonly ISimpleListSelectionProvider<ParameterData> _writeToParameterProvider;
        /// <summary>
        /// True when the caller passed the by-configuration entry; the mark parameter then follows
        /// each selected configuration instead of staying fixed.
        /// </summary>
        private readonly bool _markParameterByConfiguration;
        private ParameterData _markParameter;
        private string _newConfigurationName;

        public SortMarkMainViewModel(DocumentContainer docH,
            RepositoryManager<SBSortMarkConfiguration> repositoryManager,
            IEventAggregator eventAggregator,
            CategoryNameAndId categoryNameAndId,
            ParameterData sortMarkParameter,
            List<DisplayModel<ParameterData>> availableToSortParameters,
            List<DisplayModel<NumberingPart<ParameterData>>> availableNumberingParts,
            ISimpleListSelectionProvider<ParameterData> writeToParameterProvider,
            List<IFilterBy<oType, ParameterData, object>> typeFilters)
        {
            _repositoryManager = repositoryManager;
            _writeToParameterProvider = writeToParameterProvider;
            _markParameterByConfiguration = sortMarkParameter?.ParameterGUID.IsByConfigParam() == true;
            // In by-configuration mode the starting value is null, so ShowCurrentConfig fills it
            // from the selected configuration.
            _markParameter = _markParameterByConfiguration ? null : sortMarkParameter;

            CategoryName = categoryNameAndId?.Name;
            SortParameters = availableToSortParameters.Select(p => new CheckableItem<ParameterData>(p)).ToList();
            // Subscribed before ShowCurrentConfig runs, so checking the saved sort parameters also
            // fills SortOrder in their saved order.
            SortParameters.ForEach(item => item.PropertyChanged += (s, e) => KeepSortOrder(item));
            NumberingParts = availableNumberingParts.Select(p => new CheckableItem<NumberingPart<ParameterData>>(p)).ToList();
            TypeFilters = typeFilters;

            AddConfigurationCommand = new RelayCommand(_ => AddConfiguration(), _ => !string.IsNullOrWhiteSpace(NewConfigurationName));
            // A null result from the provider keeps the current mark parameter.
            SelectMarkParameterCommand = new RelayCommand(_ => MarkParameter = _writeToParameterProvider.Provide() ?? MarkParameter);
            // Ok needs both a selected configuration and a mark parameter; the MarkParameter
            // setter and ShowCurrentConfig re-raise this check.
            OkCommand = new RelayCommand(_ => Ok(), _ => CurrentConfig != null && MarkParameter != null);
            CancelCommand = new RelayCommand(_ => RaiseClose(false));

            eventAggregator.GetEvent<RepositorySelectedItemChangedEvent<SBSortMarkConfiguration>>().Subscribe(ShowCurrentConfig);
            ShowCurrentConfig();
        }

        public string CategoryName { get; }

        public ObservableCollection<SBSortMarkConfiguration> Configurations => _repositoryManager.Items;

        public SBSortMarkConfiguration CurrentConfig
        {
            get => _repositoryManager.SelectedItem;
            set => _repositoryManager.SelectedItem = value;
        }

        public string NewConfigurationName
        {
            get => _newConfigurationName;
            set
            {
                SetProperty(ref _newConfigurationName, value);
                AddConfigurationCommand.RaiseCanExecuteChanged();
            }
        }

        public List<CheckableItem<ParameterData>> SortParameters { get; }

        /// <summary>
        /// The checked sort parameters in the order in which they were ticked: the order of sorting.
        /// </summary>
        public ObservableCollection<CheckableItem<ParameterData>> SortOrder { get; } = new ObservableCollection<CheckableItem<ParameterData>>();

        public List<CheckableItem<NumberingPart<ParameterData>>> NumberingParts { get; }

        public List<IFilterBy<oType, ParameterData, object>> TypeFilters { get; }

        public ParameterData MarkParameter
        {
            get => _markParameter;
            set
            {
                SetProperty(ref _markParameter, value);
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public int StartNumber
        {
            // Reads and writes go straight to the selected configuration. With none selected, it
            // reads 1 and any write is dropped. A change stays in that configuration object even
            // if the dialog is then cancelled.
            get => CurrentConfig?.StartNumber ?? 1;
            set
            {
                if (CurrentConfig != null)
                {
                    CurrentConfig.StartNumber = value;
                }
            }
        }

        public RelayCommand AddConfigurationCommand { get; }

        public RelayCommand SelectMarkParameterCommand { get; }

        public RelayCommand OkCommand { get; }

        public RelayCommand CancelCommand { get; }

        private void AddConfiguration()
        {
            // The new configuration starts with the current mark parameter, no sort parameters or
            // numbering parts, and start number 1.
            _repositoryManager.Add(new SBSortMarkConfiguration { Name = NewConfigurationName.Trim(), MarkParameter = MarkParameter });
            NewConfigurationName = string.Empty;
        }

        private void ShowCurrentConfig()
        {
            var config = CurrentConfig;
            // Unchecking every item first empties SortOrder through KeepSortOrder, so the loop
            // below rebuilds it in the configuration's order. For example, saved [Width, Height]
            // gives SortOrder [Width, Height], whatever was ticked before.
            SortParameters.ForEach(item => item.IsChecked = false);
            foreach (var parameter in config?.SortParameters ?? new List<ParameterData>())
            {
                // Saved parameters that are missing from the available list are skipped, so they
                // drop out of the configuration at the next Ok.
                var item = SortParameters.Find(i => i.Item.Value.Equals(parameter));
                if (item != null)
                {
                    item.IsChecked = true;
                }
            }
            foreach (var item in NumberingParts)
            {
                // A part is checked when the configuration holds one with the same
                // sort-mark-number flag and an equal value; with no configuration, every part is
                // unchecked.
                item.IsChecked = config?.NumberingParts.Any(p => p.IsSortMarkNumber == item.Item.Value.IsSortMarkNumber && p.Value.Equals(item.Item.Value.Value)) == true;
            }
            // A fixed mark parameter given by the caller survives switching configurations. Only
            // in by-configuration mode, or while none is set, is it taken from the configuration,
            // which can set it to null.
            if (_markParameterByConfiguration || MarkParameter == null)
            {
                MarkParameter = config?.MarkParameter;
            }
            // Raised here because CurrentConfig and StartNumber read through to the repository
            // manager and their setters raise no change notice.
            RaisePropertyChanged(nameof(CurrentConfig));
            RaisePropertyChanged(nameof(StartNumber));
            OkCommand.RaiseCanExecuteChanged();
        }

        private void Ok()
        {
            // Copied before Save, so the file holds this dialog's edits: sort parameters in tick
            // order and numbering parts in list order.
            CurrentConfig.SortParameters = SortOrder.Select(i => i.Item.Value).ToList();
            CurrentConfig.NumberingParts = NumberingParts.Where(i => i.IsChecked).Select(i => i.Item.Value).ToList();
            CurrentConfig.MarkParameter = MarkParameter;
            _repositoryManager.Save();
            RaiseClose(true);
        }

        private void KeepSortOrder(CheckableItem<ParameterData> item)
        {
            if (!item.IsChecked)
            {
                // Ticking an item that is already listed adds nothing, so each parameter appears
                // at most once. Unticking and re-ticking moves it to the end; for example, [Width,
                // Height] becomes [Height, Width] after Width is unticked and ticked again.
                SortOrder.Remove(item);
            }
            else if (!SortOrder.Contains(item))
            {
                SortOrder.Add(item);
            }
        }

        /// <summary>
        /// A list entry with a check box.
        /// </summary>
        public class CheckableItem<T> : BindableBase
        {
            private bool _isChecked;

            public CheckableItem(DisplayModel<T> item)
            {
                Item = item;
            }

            public DisplayModel<T> Item { get; }

            public bool IsChecked
            {
                get => _isChecked;
                set => SetProperty(ref _isChecked, value);
            }
        }
    }
}
