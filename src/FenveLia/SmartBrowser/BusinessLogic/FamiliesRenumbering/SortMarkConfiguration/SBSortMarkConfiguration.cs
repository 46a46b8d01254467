using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenveLia.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using FenveLia.SmartBrowser.DAL.Services;
using FenveLia.Revit.Extentions.Common.Controls.SortMarkClasses.HellperClasses;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.Utilities.AppDomainUtils;
using Prism.Events;

namespace FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration
{
    /// <summary>
    /// A saved way of marking the types of one category: the parameter that receives the mark, the
    /// parameters that order the types, the parts whose equal values share a number, and the first
    /// number. The configurations of a category are kept in one XML file in the user's data folder.
    /// </summary>
    public class SBSortMarkConfiguration
    {
        public string Name { get; set; }

        public ParameterData MarkParameter { get; set; }

        public List<ParameterData> SortParameters { get; set; } = new List<ParameterData>();

        public List<NumberingPart<ParameterData>> NumberingParts { get; set; } = new List<NumberingPart<ParameterData>>();

        public int StartNumber { get; set; } = 1;

        public override string ToString() => Name;

        public static Task<List<SBSortMarkConfiguration>> GetAllConfigurations(string categoryKey)
        {
            return Task.FromResult(CreateRepository(categoryKey).Load());
        }

        /// <summary>
        /// A manager of the category's configurations that selects the first one writing to
        /// markParameter, or, for the by-configuration entry, the first one that names a mark
        /// parameter; else the first one.
        /// </summary>
        public static RepositoryManager<SBSortMarkConfiguration> ConstructRepositoryManager(string categoryKey, IEventAggregator eventAggregator, ParameterData markParameter)
        {
            var manager = new RepositoryManager<SBSortMarkConfiguration>(CreateRepository(categoryKey), eventAggregator);
            bool byConfiguration = markParameter?.ParameterGUID.IsByConfigParam() == true;

            manager.SelectedItem = manager.Items.FirstOrDefault(c => byConfiguration ? c.MarkParameter != null : markParameter != null && markParameter.Equals(c.MarkParameter))
                ?? manager.Items.FirstOrDefault();
            return manager;
        }

        private static XmlFileRepository<List<SBSortMarkConfiguration>> CreateRepository(string categoryKey)
        {
            return new XmlFileRepository<List<SBSortMarkConfiguration>>(ApplicationData.GetFileName("SortMarkConfigurations_" + categoryKey + ".xml", false));
        }
    }

    /// <summary>
    /// A value that makes up a type's number; the sort-mark-number part stands for the type's current
    /// mark.
    /// </summary>
    public class NumberingPart<T>
    {
        public NumberingPart()
        {
        }

        public NumberingPart(T value, bool isSortMarkNumber = false)
        {
            Value = value;
            IsSortMarkNumber = isSortMarkNumber;
        }

        public T Value { get; set; }

        public bool IsSortMarkNumber { get; set; }
    }
}
