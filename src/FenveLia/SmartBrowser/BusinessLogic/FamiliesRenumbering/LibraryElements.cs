/*
 * Runs a sort-and-mark renumbering of the family types listed in a WinForms grid of a Revit family
 * library. RenumberLibraryElements reads the grid's DataTable and gathers parameters through
 * CollectLibraryParameters. It then builds the parameter lists for a modal sort-mark dialog. If
 * the dialog is accepted with a configuration, the types picked by CollectoTypes go to the lazily
 * built LibraryFamiliesRenumberer, the mark setter writes the calculated marks, and ShowReport
 * presents the outcome. DocH, MessageDialogService and ProgressDialogService must all be assigned
 * before the renumberer can exist, and the three private helpers log their exceptions instead of
 * rethrowing them.
 */
using FenveLia.CommonControls.UI.DialogService;
using FenveLia.CommonControls.UI.GetValueViews;
using FenveLia.CommonControls.UI.Progress;
using FenveLia.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using FenveLia.CommonControls.UI.ReportViews;
using FenveLia.Common.DTO;
using FenveLia.Common.Model;
using FenveLia.Common.Filtering.Interfaces;
using FenveLia.BimCore.Enums;
using FenveLia.ElementExtentions;
using FenveLia.Revit.MarkParameterExtractors;
using FenveLia.Revit.SmartBrowser;
using FenveLia.Revit.SmartBrowser.Interfaces;
using FenveLia.Revit.SmartBrowser.LoggerUtilities;
using FenveLia.Revit.SmartBrowser.ModifyManager;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Services;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.ViewModels;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Views;
using FenveLia.SmartBrowser.DAL.LibraryReaders.LibraryControllers;
using FenveLia.SmartBrowser.DAL.XmlLibraryReaders;
using FenveLia.SmartBrowser.Models;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.SmartBrowser.Models.Interfaces;
using FenveLia.SmartBrowser.Models.Services.FilterByProviders;
using FenveLia.SmartBrowser.Mui;
using FenveLia.SmartBrowser.UI.Views;
using FenveLia.Utilities;
using FenveLia.Utilities.Comparers;
using Autodesk.Revit.DB;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    public class LibraryElements : ILibraryElements
    {
        /// <summary>
        /// Exposed both as a public field and through the DocH property; either route sets the same
        /// document container used by the renumberer, the filter provider and the view model.
        /// </summary>
        public DocumentContainer _docH;
        public IMessageDialogService _messageDialogService;
        private IProgressReportService _progressDialogService;
        /// <summary>
        /// Created once per instance; its grid and progress service are reassigned just before each
        /// write of calculated marks.
        /// </summary>
        private IMarkSetter _markSetter = new MarkSetter();

        ILibraryCategoriesProvider _libraryCategoriesProvider = new LibraryCategoriesProvider();
        ILibraryParametersProvider _libraryParametersProvider = new LibraryParametersProvider();

        private LibraryFamiliesRenumberer _elementRenumberer;

        public DocumentContainer DocH { get => _docH; set => _docH = value; }
        public IMessageDialogService MessageDialogService { get => _messageDialogService; set => _messageDialogService = value; }

        public IProgressReportService ProgressDialogService { set => _progressDialogService = value; }

        /// <summary>
        /// Built on first read, and only when the document, message service and progress service
        /// are all set; until then it returns null. Once created it is cached, so assigning a
        /// different DocH afterwards does not rebuild it.
        /// </summary>
        public LibraryFamiliesRenumberer ElementRenumberer
        {
            get
            {
                if (_elementRenumberer == null && DocH != null && _messageDialogService != null && _progressDialogService != null)
                {
                    _elementRenumberer = new LibraryFamiliesRenumberer(DocH, _messageDialogService, _progressDialogService);
                }

                return _elementRenumberer;
            }
        }

        /// <summary>
        /// The explicit interface implementation supplies the getter that the public, set-only
        /// ProgressDialogService property lacks; both write the same field.
        /// </summary>
        IProgressReportService ILibraryElements.ProgressDialogService { get => _progressDialogService; set => _progressDialogService = value; }

        private IFamiliesXmlLibraryRepositoryFactory RepositoryFactory { set => _repositoryFactory = value; }

        private IFamiliesXmlLibraryRepositoryFactory _repositoryFactory;

        /// <summary>
        /// A default XML library repository factory is set here; the private setter is the only
        /// other way to replace it.
        /// </summary>
        public LibraryElements()
        {
            _repositoryFactory = new FamiliesXmlLibraryRepositoryFactory();
        }

        /// <summary>
        /// Nothing happens unless the family type has a category, the grid is bound to a DataTable,
        /// parameters were found and a sort mark parameter is given. Any exception is logged, and
        /// the progress dialog is hidden in every case through the finally block.
        /// </summary>
        public async Task RenumberLibraryElements(ParameterData sortMarkParameter, FamilyTypeInfo familyTypeInfo, DataGridView dataGridView)
        {
            try
            {
                // A null familyTypeInfo or a missing category id skips all work.
                long? categoryId = familyTypeInfo?.CategoryId;
                if (categoryId != null)
                {
                    var objDataTable = (DataTable)dataGridView.DataSource;
                    if (objDataTable != null)
                    {
                        var activeCategory = new CategoryNameAndId(familyTypeInfo?.CategoryName, (long)categoryId);
                        // The category id is cast straight to the Revit enum; its name is the key
                        // for loading saved configurations and for building the repository
                        // manager.
                        BuiltInCategory builtInCategory = (BuiltInCategory)categoryId;
                        List<SBSortMarkConfiguration> configurations = await SBSortMarkConfiguration.GetAllConfigurations(builtInCategory.ToString());


                        //Collecting parameters

                        HashSet<ParameterData> parameterDatas = await CollectLibraryParameters(objDataTable, (long)categoryId);
                        if (parameterDatas.IsNullOrEmpty() == false)
                        {
                            // Every collected parameter becomes a sort candidate, keyed by its
                            // GUID and name source.
                            List<DisplayModel<ParameterData>> excludeSortMarkDisplayModels = new List<DisplayModel<ParameterData>>(
                               parameterDatas.Select(x => new DisplayModel<ParameterData>(x.ParameterGUID, x.NameSource, x)));

                            // Only parameters that can receive a text mark qualify as write
                            // targets: not a family parameter, string storage, not read-only and
                            // without a formula.
                            List<DisplayModel<ParameterData>> convertableAgaVisibleDisplayModels = excludeSortMarkDisplayModels.FindAll(
                                p => !p.Value.IsFamilyParameter
                                && p.Value.BuiltInStorageType == StorageType.String
                                && !p.Value.isReadOnly
                                && string.IsNullOrWhiteSpace(p.Value.Formula)
                                );//criteria for AGA visibility

                            ParameterData byConfigParam = null;
                            // The "by configuration" pseudo-parameter is offered first, but only
                            // when at least one saved configuration names a mark parameter.
                            if (configurations.Any(c => c.MarkParameter != null))
                            {
                                byConfigParam = AdditionalCalculatedParameterDataUtils.ConstructByConfigurationParameterData();
                                convertableAgaVisibleDisplayModels.Insert(0, new DisplayModel<ParameterData>(byConfigParam.ParameterGUID, byConfigParam.NameSource, byConfigParam));
                            }

                            ISimpleListSelectionProvider<ParameterData> writeToParameterProvider = new SortMarkWriteToParameterProvider(convertableAgaVisibleDisplayModels);

                            // When a sort mark parameter is supplied, the "by configuration" entry
                            // is taken back out of the provider's available items.
                            if (sortMarkParameter != null)
                            {
                                if (byConfigParam != null)
                                {
                                    writeToParameterProvider.AvailableItems.RemoveAll(x => x.Value.Equals(byConfigParam));
                                }

                                // Numbering rules mirror the sort candidates, each wrapped in a
                                // NumberingPart; a calculated sort-mark-number part, created with
                                // the true flag, is placed ahead of them.
                                List<DisplayModel<NumberingPart<ParameterData>>> sortMarkNumberParametersRules =
                                    new List<DisplayModel<NumberingPart<ParameterData>>>(
                                   parameterDatas.Select(x => new DisplayModel<NumberingPart<ParameterData>>(x.ParameterGUID, x.NameSource, new NumberingPart<ParameterData>(x))));

                                ParameterData sortMarkNumberConfigParam = AdditionalCalculatedParameterDataUtils.ConstructSortMarkNumberParameterData();
                                sortMarkNumberParametersRules.Insert(0, new DisplayModel<NumberingPart<ParameterData>>(sortMarkNumberConfigParam.ParameterGUID, sortMarkNumberConfigParam.NameSource, new NumberingPart<ParameterData>(sortMarkNumberConfigParam, true)));

                                // A fresh aggregator is shared by the repository manager and the
                                // view model, so their events stay within this one dialog.
                                IEventAggregator eventAggregator = new EventAggregator();

                                var repoManager = SBSortMarkConfiguration.ConstructRepositoryManager(builtInCategory.ToString(), eventAggregator, sortMarkParameter);

                                SortMarkMainView sortMarkMainView = new SortMarkMainView(true);
                                sortMarkMainView.Title = SmartBrowserMui.GetString("labelSortAndMarkElements", "Sort and Mark Elements");

                                // The same filter list is handed to the view model and later to
                                // the renumberer, so the types it filters match what the user
                                // configured.
                                List<IFilterBy<oType, ParameterData, object>> typeFilters =
    new AvailableTypeFiltersByParameterDataProvider(DocH).Provide(parameterDatas);

                                SortMarkMainViewModel sortMarkMainViewModel = new SortMarkMainViewModel(_docH,
                                                                                                       repoManager, eventAggregator,
                                 categoryNameAndId: activeCategory, sortMarkParameter: sortMarkParameter,
                                   availableToSortParameters: excludeSortMarkDisplayModels,
                                   sortMarkNumberParametersRules,
                                    writeToParameterProvider, typeFilters);

                                // Lets the view model close its own window.
                                sortMarkMainViewModel.Close += sortMarkMainView.CloseView;

                                sortMarkMainView.DataContext = sortMarkMainViewModel;

                                // ShowDialog returns a nullable bool; only an explicit true
                                // continues, and a cancelled or closed dialog ends the run.
                                if (sortMarkMainView.ShowDialog() == true)
                                {
                                    SBSortMarkConfiguration selectedConfig = sortMarkMainViewModel.CurrentConfig;
                                    if (selectedConfig != null)
                                    {
                                        //Collect selected families and types
                                        List<oType> oTypes = CollectoTypes(objDataTable, (long)categoryId, dataGridView);
                                        // If any dependency of ElementRenumberer was unset, the
                                        // property yields null, and the resulting exception is
                                        // caught and logged by the outer handler.
                                        ElementRenumbererResult<ElementAndCalculatedNumber<oType>> elementRenumbererResult = ElementRenumberer.RenumberElements(selectedConfig, oTypes, typeFilters);
                                        // Marks are written only when the renumberer produced at
                                        // least one marked item.
                                        if (elementRenumbererResult?.MarkedItems.IsNullOrEmptyIList() == false && _markSetter != null)
                                        {
                                            _markSetter.DataGridView = dataGridView;
                                            _markSetter.ProgressDialogService = _progressDialogService;

                                            NumberingResult numberingFamiliesResult = _markSetter.WriteCalculatedMarks(selectedConfig.MarkParameter, elementRenumbererResult);
                                            // The progress dialog is hidden before the report
                                            // opens; the finally block hides it a second time.
                                            _progressDialogService.Hide();

                                            ShowReport(activeCategory.Name, selectedConfig.MarkParameter, numberingFamiliesResult);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                exc.WriteToLogFile();
            }
            finally
            {
                _progressDialogService.Hide();
            }
        }

        /// <summary>
        /// Takes the first row of the category and adds its family parameters, then its type
        /// parameters, letting the set drop duplicates. Calculated family-name and type-name
        /// parameters are then added, even when no row matched. The set is rebuilt from a sequence
        /// ordered by Source and then by ParameterName with the alphanumeric comparer. An exception
        /// stops the work, and the set is returned as it stood at that point, possibly empty.
        /// </summary>
        private async Task<HashSet<ParameterData>> CollectLibraryParameters(DataTable dataTable, long categoryId)
        {
            HashSet<ParameterData> parameterDatas = new HashSet<ParameterData>();
            try
            {
                // Each row must hold a FamilyTypeInfo in this column; a missing value throws here
                // and ends up in the catch below.
                DataRow row = dataTable.AsEnumerable().Where(w => w.Field<FamilyTypeInfo>(SBGlobalConstants.ColumnName_AGACurrentFamilyTypeInfo).CategoryId == categoryId).FirstOrDefault();
                if (row != null)
                {
                    // The column is cast to List<ParameterData>, so a value of another type throws
                    // and is logged.
                    foreach (ParameterData parameterData in (List<ParameterData>)row[SBGlobalConstants.ColumnName_AGAFamilyParameters])
                    {
                        parameterDatas.Add(parameterData);
                    }
                    foreach (ParameterData parameterData in ((oType)row[SBGlobalConstants.ColumnName_AGAoType]).Parameters)
                    {
                        parameterDatas.Add(parameterData);
                    }
                }
                parameterDatas.Add(AdditionalCalculatedParameterDataUtils.ConstructCalculatedFamilyNameParameterData());
                parameterDatas.Add(AdditionalCalculatedParameterDataUtils.ConstructCalculatedTypeNameParameterData());

                parameterDatas = new HashSet<ParameterData>(parameterDatas.OrderBy(x => x.Source).ThenBy(x => x.ParameterName, new AlphanumComparatorFast<string>(false)));
            }
            catch (Exception ex)
            {
                ex.WriteToLogFile();
            }
            return parameterDatas;
        }

        /// <summary>
        /// Returns the category's rows as oType objects, each given its family path and a new
        /// oFamily built from the name, path and family-parameter columns. On an exception the list
        /// gathered so far, usually empty, is returned.
        /// </summary>
        private List<oType> CollectoTypes(DataTable dataTable, long categoryId, DataGridView dataGridView)
        {
            List<oType> types = new List<oType>();
            try
            {
                // Selection is reduced to distinct type names taken from the rows that own the
                // selected cells, so several cells in one row count once. Rows without a type,
                // such as the new-entry row, are left out.
                List<string> selectedTypes = dataGridView.SelectedCells.Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Select(s => s.Cells[SBGlobalConstants.ColumnName_AGAoType].Value as oType).Where(t => t != null).Select(t => t.Name).Distinct().ToList();
                // With zero or one distinct selected type name, every row of the category is
                // taken. With more, only rows whose type name is selected are kept. For example,
                // cells in rows of types "A" and "B" give a count of 2, so only A and B rows are
                // returned, while one cell in an A row gives a count of 1 and returns all rows.
                // Matching is by name only, so same-named types in different families are all
                // included.
                types = dataTable.AsEnumerable().Where(w => w.Field<FamilyTypeInfo>(SBGlobalConstants.ColumnName_AGACurrentFamilyTypeInfo).CategoryId == categoryId && ((selectedTypes?.Count ?? 0) <= 1 || selectedTypes.Contains(((oType)w[SBGlobalConstants.ColumnName_AGAoType]).Name))).Select(s =>
                {
                    oType oType = (oType)s[SBGlobalConstants.ColumnName_AGAoType];
                    oType.FamilyPath = s[SBGlobalConstants.ColumnName_FullPath].ToString();
                    oType.Family = new oFamily()
                    {
                        FamilyName = s[SBGlobalConstants.ColumnName_FamilyName].ToString(),
                        FamilyParameters = (List<ParameterData>)s[SBGlobalConstants.ColumnName_AGAFamilyParameters],
                        Path = s[SBGlobalConstants.ColumnName_FullPath].ToString()
                    };
                    return oType;
                }).ToList();
            }
            catch (Exception ex)
            {
                ex.WriteToLogFile();
            }
            return types;
        }

        /// <summary>
        /// A plain OK message is shown when every type of every family succeeded, and this also
        /// holds when there are no families. Otherwise a warnings report lists the family-level
        /// messages and the failed types.
        /// </summary>
        private void ShowReport(string categoryName, ParameterData markParameter, NumberingResult numberingFamiliesResult)
        {
            if (numberingFamiliesResult.RenumberedFamilies.All(x => x.RenumberedTypes.All(t => t.Success)))
            {
                // The localized format receives the family count, the category name and the mark
                // parameter's name, in that order.
                _messageDialogService.ShowOkDialog(SmartBrowserMui.GetString("labelSortAndMarkElements", "Sort and Mark Elements"),
                    string.Format(SmartBrowserMui.GetString("messageElementsOfCategoryRenumbered", ""), numberingFamiliesResult.RenumberedFamilies.Count, categoryName, markParameter.ParameterName));
            }
            else
            {
                // Families failing IsValid are counted separately to fill in the report's failed
                // total.
                List<FamilyNumberingResult> invalidFamilies = numberingFamiliesResult.RenumberedFamilies.FindAll(x => !x.IsValid());

                List<SimpleReportItemViewModel> reportMessages = new List<SimpleReportItemViewModel>();

                foreach (FamilyNumberingResult family in numberingFamiliesResult.RenumberedFamilies)
                {
                    // A family appears in the report if it has its own message or is invalid; both
                    // kinds of entries can be added for one family.
                    if (!string.IsNullOrWhiteSpace(family.RenumberingMessage) || !family.IsValid())
                    {
                        string familyAndPathName = family.Family.FamilyName + " - " + family.Family.Path;

                        if (!string.IsNullOrWhiteSpace(family.RenumberingMessage))//Only family errors
                        {
                            reportMessages.Add(new SimpleReportItemViewModel(familyAndPathName, family.Family.FamilyName, family.RenumberingMessage));

                        }
                        if (!family.IsValid())//Family or type
                        {
                            foreach (TypeNumberingResult type in family.RenumberedTypes)
                            {
                                // Failed type results with no Type attached are left out, since
                                // their name would be unavailable.
                                if (!type.Success && type.Type != null)
                                {
                                    reportMessages.Add(new SimpleReportItemViewModel(familyAndPathName, type.Type.Name, type.RenumberingMessage));
                                }
                            }
                        }
                    }
                }
                ProcessedElementsWithWarningsReportView processedElementsWithWarningsReportView = new ProcessedElementsWithWarningsReportView
                {
                    Title = SmartBrowserMui.GetString("labelSortAndMarkElements", "Sort and Mark Elements")
                };

                // The totals are the processed, successful and failed families. For example, 5
                // families with 2 invalid give 5, 3 and 2; the three nulls fill the view model's
                // other arguments.
                ProcessedElementsWithWarningsReportViewModel vm = new ProcessedElementsWithWarningsReportViewModel(SmartBrowserMui.GetString("labelFamiliesRenumberingResult", "Families renumbering result"),
                   null, null, null, numberingFamiliesResult.RenumberedFamilies.Count, numberingFamiliesResult.RenumberedFamilies.Count - invalidFamilies.Count, invalidFamilies.Count, SmartBrowserMui.GetString("comboBoxItemSearchFamilyName", "Family Name"),
                   reportMessages);
                processedElementsWithWarningsReportView.DataContext = vm;

                processedElementsWithWarningsReportView.ShowDialog();
            }
        }
    }
}
