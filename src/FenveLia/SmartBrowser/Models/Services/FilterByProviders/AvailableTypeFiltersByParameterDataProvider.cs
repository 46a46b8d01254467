using System.Collections.Generic;
using System.Linq;
using FenveLia.Common.Filtering.Interfaces;
using FenveLia.Revit.SmartBrowser;
using FenveLia.SmartBrowser.Models.FamilyLibrary;

namespace FenveLia.SmartBrowser.Models.Services.FilterByProviders
{
    public class AvailableTypeFiltersByParameterDataProvider
    {
        /// <summary>
        /// The filters read the library's values, so the open documents are not needed.
        /// </summary>
        public AvailableTypeFiltersByParameterDataProvider(DocumentContainer docH)
        {
        }

        /// <summary>
        /// One filter per parameter, with no value yet.
        /// </summary>
        public List<IFilterBy<oType, ParameterData, object>> Provide(IEnumerable<ParameterData> parameters)
        {
            return parameters.Select(p => (IFilterBy<oType, ParameterData, object>)new TypeParameterValueFilter(p)).ToList();
        }
    }

    /// <summary>
    /// Matches the types whose value of the parameter reads as the filter's value.
    /// </summary>
    public class TypeParameterValueFilter : IFilterBy<oType, ParameterData, object>
    {
        public TypeParameterValueFilter(ParameterData by)
        {
            By = by;
        }

        public ParameterData By { get; }

        public object Value { get; set; }

        public bool IsMatch(oType item) => (item.GetParameterValue(By) ?? string.Empty) == (Value?.ToString() ?? string.Empty);
    }
}
