/*
 * Wraps a list-selection dialog behind ISimpleListSelectionProvider, so the sort-mark view model
 * can ask for a parameter without building the dialog itself.
 */
using System.Collections.Generic;
using FenveLia.Common.DTO;
using FenveLia.CommonControls.UI.GetValueViews;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.SmartBrowser.Models.Interfaces;
using FenveLia.SmartBrowser.Mui;

namespace FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Services
{
    /// <summary>
    /// Asks the user for the parameter that receives the marks.
    /// </summary>
    public class SortMarkWriteToParameterProvider : ISimpleListSelectionProvider<ParameterData>
    {
        public SortMarkWriteToParameterProvider(List<DisplayModel<ParameterData>> availableItems)
        {
            AvailableItems = availableItems;
        }

        public List<DisplayModel<ParameterData>> AvailableItems { get; }

        public ParameterData Provide()
        {
            // A new dialog is built on each call over the same AvailableItems, and whatever Show
            // returns is passed on. The view model keeps its current mark parameter when this
            // returns null.
            return new SelectItemWithListViewShower<ParameterData>(
                new SelectItemViewModel<ParameterData>(AvailableItems),
                SmartBrowserMui.GetString("globalCaptionSelectParameter", "Select Parameter"),
                false).Show();
        }
    }
}
