/*
 * Gathers the lists of categories and parameters that a loaded family library holds. Both
 * providers do their work synchronously and return an already completed Task.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Services;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.Utilities.Comparers;

namespace FenveLia.SmartBrowser.DAL.LibraryReaders.LibraryControllers
{
    public interface ILibraryCategoriesProvider
    {
        Task<List<CategoryNameAndId>> CollectCategories(Families library);
    }

    public interface ILibraryParametersProvider
    {
        Task<List<ParameterData>> CollectLibraryParameters(List<oFamily> families);
    }

    public class LibraryCategoriesProvider : ILibraryCategoriesProvider
    {
        /// <summary>
        /// Each category of the library once, by name.
        /// </summary>
        public Task<List<CategoryNameAndId>> CollectCategories(Families library)
        {
            // Duplicates are removed using CategoryNameAndId's own equality before sorting by
            // name; an empty library gives an empty list.
            return Task.FromResult(library.Family
                .Select(f => new CategoryNameAndId(f.CategoryName, f.CategoryID))
                .Distinct()
                .OrderBy(c => c.Name)
                .ToList());
        }
    }

    public class LibraryParametersProvider : ILibraryParametersProvider
    {
        /// <summary>
        /// The families' and their types' parameters once each, with the calculated family and type
        /// names, ordered by source and then by name.
        /// </summary>
        public Task<List<ParameterData>> CollectLibraryParameters(List<oFamily> families)
        {
            // A HashSet, so a parameter shared by several families or types is kept once, judged
            // by ParameterData's own equality.
            var parameters = new HashSet<ParameterData>();
            foreach (var family in families)
            {
                parameters.UnionWith(family.FamilyParameters);
                foreach (var type in family.Types)
                {
                    parameters.UnionWith(type.Parameters);
                }
            }
            // The two calculated name entries are added after the library's own parameters; Add
            // leaves the set unchanged if an equal entry is already there.
            parameters.Add(AdditionalCalculatedParameterDataUtils.ConstructCalculatedFamilyNameParameterData());
            parameters.Add(AdditionalCalculatedParameterDataUtils.ConstructCalculatedTypeNameParameterData());

            // Sorting by Source first groups the entries by origin, the calculated ones included,
            // and the names are then ordered within each group.
            return Task.FromResult(parameters.OrderBy(x => x.Source).ThenBy(x => x.ParameterName, new AlphanumComparatorFast<string>(false)).ToList());
        }
    }
}
