using System.Collections.Generic;
using System.Linq;
using FenveLia.Common.Filtering.Interfaces;
using FenveLia.Common.Model;
using FenveLia.CommonControls.UI.DialogService;
using FenveLia.CommonControls.UI.Progress;
using FenveLia.Revit.Extentions.Common.Controls.SortMarkClasses.HellperClasses;
using FenveLia.Revit.SmartBrowser;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.SmartBrowser.Mui;
using FenveLia.Utilities.Comparers;

namespace FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    /// <summary>
    /// Calculates the marks of library types by a sort-mark configuration.
    /// </summary>
    public class LibraryFamiliesRenumberer
    {
        private readonly IMessageDialogService _messageDialogService;

        /// <summary>
        /// The marks are calculated from the library's values alone, in one quick pass, so neither the
        /// documents nor the progress window are used; messageDialogService tells the user when no type
        /// is left.
        /// </summary>
        public LibraryFamiliesRenumberer(DocumentContainer docH, IMessageDialogService messageDialogService, IProgressReportService progressDialogService)
        {
            _messageDialogService = messageDialogService;
        }

        public ElementRenumbererResult<ElementAndCalculatedNumber<oType>> RenumberElements(SBSortMarkConfiguration config, List<oFamily> families, List<IFilterBy<oType, ParameterData, object>> filters)
        {
            var types = new List<oType>();
            foreach (var family in families)
            {
                foreach (var type in family.Types)
                {
                    type.Family = family;
                    types.Add(type);
                }
            }
            return RenumberElements(config, types, filters);
        }

        /// <summary>
        /// Keeps the types that every filter with a value matches, orders them by the sort parameters
        /// and numbers them from the start number. Types whose numbering parts hold equal values share a
        /// number; without numbering parts each type gets its own. With no type left the user is told
        /// and null returned.
        /// </summary>
        public ElementRenumbererResult<ElementAndCalculatedNumber<oType>> RenumberElements(SBSortMarkConfiguration config, List<oType> types, List<IFilterBy<oType, ParameterData, object>> filters)
        {
            var activeFilters = filters?.FindAll(f => !string.IsNullOrEmpty(f.Value?.ToString())) ?? new List<IFilterBy<oType, ParameterData, object>>();
            var selectedTypes = types.FindAll(t => activeFilters.All(f => f.IsMatch(t)));

            if (selectedTypes.Count == 0)
            {
                _messageDialogService.ShowOkDialog(SmartBrowserMui.GetString("labelSortAndMarkElements", "Sort and Mark Elements"),
                    SmartBrowserMui.GetString("messageNoElementsToRenumber", "No element matches the configuration and filters."));
                return null;
            }

            var comparer = new AlphanumComparatorFast<string>(true);
            IOrderedEnumerable<oType> ordered = selectedTypes.OrderBy(t => 0);
            foreach (var sortParameter in config.SortParameters)
            {
                ordered = ordered.ThenBy(t => GetValue(t, sortParameter, false, config), comparer);
            }

            var result = new ElementRenumbererResult<ElementAndCalculatedNumber<oType>>();
            var numbers = new Dictionary<string, int>();
            int nextNumber = config.StartNumber;

            foreach (var type in ordered)
            {
                string key = config.NumberingParts.Count == 0
                    ? result.MarkedItems.Count.ToString()
                    : string.Join("\u001F", config.NumberingParts.Select(p => GetValue(type, p.Value, p.IsSortMarkNumber, config)));

                if (!numbers.TryGetValue(key, out int number))
                {
                    number = nextNumber++;
                    numbers.Add(key, number);
                }
                result.MarkedItems.Add(new ElementAndCalculatedNumber<oType>(type, number));
            }
            return result;
        }

        private static string GetValue(oType type, ParameterData parameter, bool isSortMarkNumber, SBSortMarkConfiguration config)
        {
            return isSortMarkNumber || parameter.ParameterGUID.IsCalculatedSortMarkParamGuid()
                ? type.GetParameterValue(config.MarkParameter)
                : type.GetParameterValue(parameter);
        }
    }
}
