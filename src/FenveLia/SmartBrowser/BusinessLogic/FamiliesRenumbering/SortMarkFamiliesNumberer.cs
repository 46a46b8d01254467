/*
 * Lets the user pick a library category, a target parameter and a sort-mark configuration, then
 * writes the computed marks into the family files. RenumberLibraryElements drives the dialogs,
 * gets the marks from LibraryFamiliesRenumberer, and then hands one action to the task executor.
 * That action runs WriteCalculatedMarks, which opens each .rfa once, sets values per type through
 * SetMarkValue, saves the file and refreshes any type catalog. UpdateFamiliesInLibrary then
 * re-reads the changed files into the library, and ShowReport summarises the outcome. One progress
 * dialog service is shared by these steps and the renumberer.
 */
using Ac.Mui;
using Ac.Revit.Menu.Helpers;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FenveLia.Common.DTO;
using FenveLia.Common.Excecutors.Interfaces;
using FenveLia.Common.Model;
using FenveLia.CommonControls.UI.DialogService;
using FenveLia.CommonControls.UI.GetValueViews;
using FenveLia.CommonControls.UI.Progress;
using FenveLia.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using FenveLia.CommonControls.UI.ReportViews;
using FenveLia.ElementExtentions;
using FenveLia.ElementUtils;
using FenveLia.Repository.Repositories.Interfaces;
using FenveLia.Revit.SmartBrowser;
using FenveLia.Revit.SmartBrowser.LoggerUtilities;
using FenveLia.Revit.SmartBrowser.ModifyManager;
using FenveLia.Revit.SmartBrowser.ParameterUtils;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Services;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.ViewModels;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Views;
using FenveLia.SmartBrowser.Common;
using FenveLia.SmartBrowser.Common.DTO;
using FenveLia.SmartBrowser.DAL;
using FenveLia.SmartBrowser.DAL.FamilyManagers;
using FenveLia.SmartBrowser.DAL.LibraryReaders.LibraryControllers;
using FenveLia.SmartBrowser.DAL.Services;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.SmartBrowser.Models.Services.FilterByProviders;
using FenveLia.SmartBrowser.Mui;
using FenveLia.SmartBrowser.UI.ViewModels.Events;
using FenveLia.Utilities;
using FenveLia.Wpf.Extensions.Base;
using Prism.Events;

namespace FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    /// <summary>
    /// Implements the asynchronous library numbering contract. Fields are set only in the
    /// constructor, and per-run state (the chosen category, configuration manager and local event
    /// aggregator) lives in locals, so one instance can serve repeated runs.
    /// </summary>
    public class SortMarkFamiliesNumberer : ILibraryElementsNumbererAsync
    {
        #region Fields

        /// <summary>
        /// Application-wide aggregator, used here only to publish the library reload event after a
        /// successful write. The dialogs of a run talk over a separate aggregator created in
        /// RenumberLibraryElements.
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Document container handed on to the renumberer, the .rfa opener, the type filter
        /// provider, the main view model and, through its UiApp, the family analyser.
        /// </summary>
        private DocumentContainer _docH;

        private IExecutor<Action> _taskExecutor;

        private IMessageDialogService _messageDialogService;

        /// <summary>
        /// Shared progress dialog: the renumberer receives the same instance, and
        /// WriteCalculatedMarks and UpdateFamiliesInLibrary each show, advance and hide it in turn.
        /// </summary>
        private IProgressReportService _progressDialogService;

        /// <summary>
        /// Created here rather than injected; returns the category id and name pairs offered for
        /// selection.
        /// </summary>
        private ILibraryCategoriesProvider _libraryCategoriesProvider;

        /// <summary>
        /// Collects the parameters found on a set of library families; the result feeds the
        /// write-target, sort and filter lists.
        /// </summary>
        private ILibraryParametersProvider _libraryParametersProvider;

        /// <summary>
        /// Computes the mark for each family type from the chosen configuration; its result is what
        /// WriteCalculatedMarks writes.
        /// </summary>
        private LibraryFamiliesRenumberer _elementRenumberer;

        /// <summary>
        /// Opens .rfa files for editing; its result carries the document, an error message and the
        /// type catalog info.
        /// </summary>
        private FamilyRfaDocumentProvider _familyRfaDocumentProvider;

        #endregion


        #region Constructor

        /// <summary>
        /// Only these five dependencies are injected. The category and parameter providers, the
        /// renumberer and the .rfa opener are built here from the same document container and
        /// services.
        /// </summary>
        public SortMarkFamiliesNumberer(DocumentContainer docH,
            IEventAggregator eventAggregator,
            IExecutor<Action> taskExecutor,
            IMessageDialogService messageDialogService,
            IProgressReportService progressDialogService)
        {
            _docH = docH;
            _eventAggregator = eventAggregator;
            _taskExecutor = taskExecutor;
            _messageDialogService = messageDialogService;
            _progressDialogService = progressDialogService;
            _libraryCategoriesProvider = new LibraryCategoriesProvider();
            _libraryParametersProvider = new LibraryParametersProvider();
            _elementRenumberer = new LibraryFamiliesRenumberer(_docH, _messageDialogService, _progressDialogService);
            _familyRfaDocumentProvider = new FamilyRfaDocumentProvider(_docH);
        }

        #endregion


        #region Public Methods
        
        /// <summary>
        /// Runs the whole flow as a chain of guards. An empty category list, a cancelled category
        /// choice, no families in the category, no collected parameters, no chosen target
        /// parameter, a cancelled main dialog, a null configuration or no marked items each end the
        /// run with nothing written. The result is assigned only inside the action handed to the
        /// task executor.
        /// </summary>
        public async Task<bool> RenumberLibraryElements(IRepository<Families> libRepository, Families lib)
        {
            bool result = false;

            try
            {
                var categoriesIdNames = await _libraryCategoriesProvider.CollectCategories(lib);

                if (!categoriesIdNames.IsNullOrEmpty())
                {
                    #region Select Category

                    var selectCategoryViewShowerHelper = new SelectItemWithListViewShower<CategoryNameAndId>(
                        new SelectItemViewModel<CategoryNameAndId>(new List<DisplayModel<CategoryNameAndId>>(categoriesIdNames.Select(x => new DisplayModel<CategoryNameAndId>(x.Id.ToString(), x.Name, x)))),
                        SmartBrowserMui.GetString("globalCaptionSelectCategory"),
                        true);

                    var selectedCategory = selectCategoryViewShowerHelper.Show();

                    #endregion

                    #region get families per category

                    if (selectedCategory != null)
                    {
                        // The category id is cast to BuiltInCategory. Its enum name is the key
                        // under which sort-mark configurations are stored and looked up, both here
                        // and in ConstructRepositoryManager.
                        var selectedBuiltinCategory = (BuiltInCategory)selectedCategory.Id;
                        
                        // Needed at the parameter step: if any stored configuration names a mark
                        // parameter, a by-configuration choice is offered.
                        var allConfigurations = await SBSortMarkConfiguration.GetAllConfigurations(selectedBuiltinCategory.ToString());

                        // Families are matched to the category by exact CategoryID equality with
                        // the chosen id.
                        var selectedCategoryFamilies = lib.Family.FindAll(x => x.CategoryID == selectedCategory.Id);

                        if (!selectedCategoryFamilies.IsNullOrEmptyIList())
                        {
                            #region Select parameter

                            var parameters = await _libraryParametersProvider.CollectLibraryParameters(selectedCategoryFamilies);
                            
                            if (!parameters.IsNullOrEmpty())
                            {
                                ParameterData byConfigParam = null;

                                // The unfiltered list is kept and goes to the main view model as
                                // is, while only the filtered copy below is offered as the write
                                // target.
                                var parameterDisplaysTemp = new List<DisplayModel<ParameterData>>(
                                    parameters.Select(x => new DisplayModel<ParameterData>(x.ParameterGUID, x.NameSource, x)));

                                // A write target must be a type parameter (not a family parameter)
                                // with integer storage, writable and without a formula. For
                                // example, a text parameter or an integer parameter driven by a
                                // formula is left out.
                                var parameterDisplays = parameterDisplaysTemp.FindAll(p => !p.Value.IsFamilyParameter &&
                                    p.Value.BuiltInStorageType == StorageType.Integer &&
                                    !p.Value.isReadOnly &&
                                    string.IsNullOrWhiteSpace(p.Value.Formula));

                                // When at least one stored configuration carries its own mark
                                // parameter, a calculated by-configuration entry goes first in the
                                // list, and byConfigParam stays non-null to show that it was
                                // added.
                                if (allConfigurations.Any(c => c.MarkParameter != null))
                                {
                                    byConfigParam = AdditionalCalculatedParameterDataUtils.ConstructByConfigurationParameterData();
                                    parameterDisplays.Insert(0, new DisplayModel<ParameterData>(byConfigParam.ParameterGUID, byConfigParam.NameSource, byConfigParam));
                                }

                                var selectParameterProvider = new SortMarkWriteToParameterProvider(parameterDisplays);

                                var selectedParam = selectParameterProvider.Provide();

                                if (selectedParam != null)
                                {
                                    // Once a choice exists, the by-configuration entry is removed
                                    // from the provider's items by equality, whether or not it was
                                    // the one chosen. The provider is then passed to the main view
                                    // model without it.
                                    if (byConfigParam != null)
                                    {
                                        selectParameterProvider.AvailableItems.RemoveAll(p => p.Value.Equals(byConfigParam));
                                    }

                                    // Sort keys come from every collected parameter, not only the
                                    // writable integer ones, so text or read-only values can still
                                    // order the elements.
                                    var sortParameterDisplays = new List<DisplayModel<NumberingPart<ParameterData>>>(
                                        parameters.Select(x => new DisplayModel<NumberingPart<ParameterData>>(x.ParameterGUID, x.NameSource, new NumberingPart<ParameterData>(x))));


                                    var sortParameterData = AdditionalCalculatedParameterDataUtils.ConstructSortMarkNumberParameterData();
                                    // A calculated sort-mark number entry leads the sort list; it
                                    // is the only part built with the extra true flag.
                                    sortParameterDisplays.Insert(0, new DisplayModel<NumberingPart<ParameterData>>(sortParameterData.ParameterGUID, sortParameterData.NameSource, new NumberingPart<ParameterData>(sortParameterData, true)));

                                    // A fresh aggregator per run links the configuration manager
                                    // and the main view model, so their events stay inside this
                                    // dialog and never reach subscribers of the injected
                                    // aggregator.
                                    IEventAggregator eventAggregator = new EventAggregator();

                                    RepositoryManager<SBSortMarkConfiguration> sortMarkFamiliesConfigsManager = SBSortMarkConfiguration.ConstructRepositoryManager(selectedBuiltinCategory.ToString(), eventAggregator, selectedParam);

                                    var sortMarkMainView = new SortMarkMainView(true);
                                    sortMarkMainView.Title = SmartBrowserMui.GetString("labelSortAndMarkElements");

                                    // The same filter set is given to the main view model and
                                    // later to the renumberer, so marks are computed with the
                                    // filters shown in the dialog.
                                    var availableFilters = new AvailableTypeFiltersByParameterDataProvider(_docH).Provide(parameters);

                                    var sortMarkMainViewModel = new SortMarkMainViewModel(_docH, sortMarkFamiliesConfigsManager, eventAggregator, selectedCategory, selectedParam, parameterDisplaysTemp, sortParameterDisplays, selectParameterProvider, availableFilters);
                                    // Wired before the dialog opens so the view model can close
                                    // the view itself.
                                    sortMarkMainViewModel.Close += sortMarkMainView.CloseView;
                                    sortMarkMainView.DataContext = sortMarkMainViewModel;

                                    // ShowDialog returns a nullable bool; a null result counts as
                                    // cancelled.
                                    if (sortMarkMainView.ShowDialog().GetValueOrDefault())
                                    {
                                        // CurrentConfig is read after the dialog closes. Its
                                        // MarkParameter, not the parameter picked earlier, is
                                        // where the marks are written.
                                        var markingConfig = sortMarkMainViewModel.CurrentConfig;
                                        
                                        if (markingConfig != null)
                                        {
                                            var calculateMarksResult = _elementRenumberer.RenumberElements(markingConfig, selectedCategoryFamilies, availableFilters);

                                            // Trace of the guard: a null renumberer result makes
                                            // the left side null, and null == true is false. A
                                            // result with an empty MarkedItems list gives !true,
                                            // also false. Only a non-null result with marked items
                                            // passes.
                                            if (!calculateMarksResult?.MarkedItems.IsNullOrEmptyIList() == true)
                                            {
                                                // Writing, library update and reporting are packaged
                                                // as one action, so they run in that order within a
                                                // single executor call.
                                                Action action = () =>
                                                {
                                                    var writeMarksResult = WriteCalculatedMarks(markingConfig.MarkParameter, calculateMarksResult);

                                                    // True when AnyValid reports success on the write
                                                    // result; the library is updated and reloaded only
                                                    // in that case.
                                                    result = writeMarksResult.AnyValid();

                                                    if (result)
                                                    {
                                                        // Only families with at least one successfully
                                                        // written type are re-read into the library.
                                                        // Families where every type failed keep their old
                                                        // record.
                                                        UpdateFamiliesInLibrary(libRepository, lib, writeMarksResult.RenumberedFamilies.FindAll(x => x.RenumberedTypes.Any(t=>t.Success)));
                                                        _eventAggregator.GetEvent<ReloadCurrentLibraryChangedEvent>().Publish();
                                                    }
                                                    // Hidden again here, even though the write and
                                                    // update steps hide it themselves, before the report
                                                    // is shown.
                                                    _progressDialogService.Hide();
                                                    ShowReport(selectedCategory.Name, markingConfig.MarkParameter, writeMarksResult);
                                                };

                                               _taskExecutor.Execute(action);
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion
                        }
                    }

                    #endregion
                }
            }
            catch (Exception)
            {
            }
            
            // Reached on every path, including after an exception swallowed above.
            _progressDialogService.Hide();

            return result;
        }

        #endregion


        #region Private

        /// <summary>
        /// Writes the computed marks file by file and records one FamilyNumberingResult per file
        /// processed. Each file is opened, edited in a transaction, saved and closed before the
        /// next one is touched, so a failure in one file leaves the others as processed. Cancelling
        /// through the progress dialog returns the families finished so far.
        /// </summary>
        private NumberingResult WriteCalculatedMarks(ParameterData markParameter, ElementRenumbererResult<ElementAndCalculatedNumber<oType>> calculatedMarksResult)
        {

            var numberingFamiliesResult = new NumberingResult();

            try
            {
                // Marked items are grouped by family file path so each .rfa is opened once. For
                // example, three marked types from one file and one from another give two groups
                // and progress comments 1/2 and 2/2.
                var groupedByPaths = calculatedMarksResult.MarkedItems.GroupBy(x => x.Element.Family.Path);

                int i = 0;
                int count = groupedByPaths.Count();

                _progressDialogService.Show(SmartBrowserMui.GetString("labelNumberingElements"), true);
                _progressDialogService.ProgressInit(count);
                _progressDialogService.ShowCancelButton();

                foreach (var familyTypesWithMarks in groupedByPaths)
                {
                    // The family record is taken from the group's first item, since all items of a
                    // group share the same path.
                    var family = new FamilyNumberingResult() { Family = familyTypesWithMarks.FirstOrDefault()?.Element?.Family };

                    // Checked before work on each file. The family being prepared is not added, so
                    // the result holds only completed files.
                    if (_progressDialogService.WasTerminatedByUser())
                        return numberingFamiliesResult;

                    string filePath = familyTypesWithMarks.Key;

                    _progressDialogService.SetComment($"{++i}/{count} {filePath}");

                    // Either a missing file or a failure to clear the read-only attribute sends
                    // the family to the not-found message below.
                    if (InputOutputUtilities.FileExists(filePath) && InputOutputUtilities.RemoveReadOnlyAtribute(filePath))
                    {
                        Transaction transaction = null;
                        Document doc = null;

                        try
                        {
                            var docResult = _familyRfaDocumentProvider.Open(filePath);
                            // An open error is recorded as the family's message and docResult is
                            // cleared, so the block below is skipped and the family is added with
                            // only that message.
                            if (!string.IsNullOrWhiteSpace(docResult.ErrorMessage))
                            {
                                family.RenumberingMessage = docResult.ErrorMessage;
                                docResult = null;
                            }

                            if (docResult != null)
                            {
                                doc = docResult.Doc;
                                transaction = new Transaction(doc);
                                // The outer transaction must be started before SetMarkValue, which
                                // opens its sub-transaction inside it.
                                transaction.Start(CurrentComponent.Component.DisplayName);

                                family.RenumberedTypes = SetMarkValue(doc, markParameter, familyTypesWithMarks.ToList());

                                // The file is committed and saved only if at least one type took
                                // its mark; otherwise every change is rolled back and the file
                                // closes unsaved.
                                if (family.RenumberedTypes.Any(x => x.Success))
                                {
                                    if (transaction.GetStatus() == TransactionStatus.Started)
                                    {
                                        transaction.Commit();
                                    }

                                    // Saves the marks into the .rfa. The catalog transaction that
                                    // follows is committed after this save, and the document is
                                    // then closed with Close(false), so whatever that step changes
                                    // in the document is not written back to the file.
                                    doc.Save();

                                    // The catalog is regenerated from the open document, which
                                    // is closed once it is written.
                                    try
                                    {
                                        bool updateCatalog = false;

                                        // Only a family that had a type catalog when opened gets
                                        // one regenerated. The catalog is built from the saved
                                        // document and exported, and the transaction is rolled
                                        // back if either step fails.
                                        if (docResult.TypeCatalogInfo != null)
                                        {
                                            transaction.Start(CurrentComponent.Component.DisplayName);

                                            var typeCatalogInfo = TypeCatalogUtilities.TypeCatalogInfo.GenerateTypeCatalog(doc);
                                            if (typeCatalogInfo?.AddTypeCatalogTypeAndRemoveAllOtherTypes() == true && typeCatalogInfo.Export())
                                            {
                                                updateCatalog = true;
                                                transaction.Commit();
                                            }
                                            else
                                                transaction.RollBack();
                                        }

                                        // Since updateCatalog is only set when TypeCatalogInfo
                                        // exists, this condition amounts to no catalog having been
                                        // exported. A catalog .txt next to the .rfa is then
                                        // renamed with a timestamp, for example Door.txt becoming
                                        // Door.<timestamp>.txt, so it no longer shares the
                                        // family's name.
                                        if (docResult.TypeCatalogInfo == null || (docResult.TypeCatalogInfo != null && !updateCatalog))
                                        {
                                            if (InputOutputUtilities.FileExists(filePath.Replace(".rfa", ".txt")))
                                            {
                                                InputOutputUtilities.MoveFile(filePath.Replace(".rfa", ".txt"), filePath.Replace(".rfa", $".{Functions.GetTimestampWithHoursAndMinutes(DateTime.Now, true)}.txt"));
                                            }
                                        }
                                    }
                                    catch (Exception cex)
                                    {
                                        // A catalog failure becomes the family's message, yet the
                                        // marks are already saved and the type results keep their
                                        // success flags.
                                        family.RenumberingMessage = cex.Message;
                                    }
                                    // Closed without saving; the marks were saved above.
                                    doc.Close(false);
                                }
                                else
                                {
                                    if (transaction.GetStatus() == TransactionStatus.Started)
                                    {
                                        transaction.RollBack();
                                    }
                                    doc.Close(false);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Cleanup after an exception: a started transaction is rolled back and
                            // the document is closed unsaved. Each step sits in its own try, so a
                            // failing rollback still lets the close run.
                            if (doc != null)
                            {
                                try
                                {
                                    if (transaction != null && transaction.GetStatus() == TransactionStatus.Started)
                                    {
                                        transaction.RollBack();
                                    }
                                }
                                catch { }
                                try
                                {
                                    doc.Close(false);
                                }
                                catch { }
                            }
                            // The exception text becomes the family's message; the family is still
                            // added below.
                            family.RenumberingMessage = ex.Message;
                        }
                    }
                    else
                    {
                        family.RenumberingMessage = string.Format(SmartBrowserMui.GetString("messageNotFoundFile"), filePath);
                    }

                    // Every file that reaches this point is recorded, whether it was written,
                    // failed to open or was not found.
                    numberingFamiliesResult.RenumberedFamilies.Add(family);

                    _progressDialogService.ProgressNext();

                }
            }
            catch (Exception)
            { }

            // Also reached when an unexpected exception ends the loop early; the families gathered
            // so far are returned.
            _progressDialogService.Hide();

            return numberingFamiliesResult;
        }

        /// <summary>
        /// Sets the computed mark on each family type of an open family document, inside a
        /// sub-transaction of the caller's transaction, and returns one result per type. Types are
        /// matched to computed items by name, and a blank type name is matched as the document
        /// title without .rfa. A family with no types gets a default type named after the file. Any
        /// unexpected exception is logged, the sub-transaction is rolled back, and the results
        /// gathered so far are returned.
        /// </summary>
        private List<TypeNumberingResult> SetMarkValue(Document familyDocument, ParameterData markParameter, List<ElementAndCalculatedNumber<oType>> typesWithResult)
        {
            var returnValue = new List<TypeNumberingResult>();

            // Example: a document titled Door.rfa gives Door. This name is used both for
            // blank-named types and for the default type created when none exist.
            string defTypeName = familyDocument.Title.Replace(".rfa", string.Empty);

            SubTransaction st = new SubTransaction(familyDocument);

            try
            {
                st.Start();

                FamilyManager fm = familyDocument.FamilyManager;
                FamilyTypeSet familytypeIter = fm.Types;

                // Branch for families that already have types. The current type is saved so it can
                // be restored after each type has been made current in turn.
                if (familytypeIter.Size > 0)
                {
                    // backup current type 
                    FamilyType currType = null;
                    try
                    {
                        currType = fm.CurrentType;
                    }
                    catch { }

                    foreach (FamilyType type in familytypeIter)
                    {
                        string name = "";

                        var typeResult = new TypeNumberingResult();

                        try
                        {
                            // FamilyManager.Set writes to the current type, so each type is made
                            // current before its mark is set.
                            fm.CurrentType = type;

                            name = type.Name;

                            if (string.IsNullOrWhiteSpace(name.Trim()))
                            {
                                name = defTypeName;
                            }

                            // Every computed item with this type's name is applied, each writing
                            // its mark in turn. The continue statements only skip the not-found
                            // message below.
                            foreach (var tr in typesWithResult)
                            {
                                if (tr != null)
                                    if (tr.Element.Name == name)
                                    {
                                        typeResult.Type = tr.Element;

                                        FamilyParameter param = fm.GetParameter(markParameter);
                                        // When the mark parameter is missing, the loop falls
                                        // through to the parameter-not-found message.
                                        if (param != null)
                                        {
                                            try
                                            {
                                                fm.Set(param, tr.CalculatedMark);
                                                typeResult.Success = true;
                                                continue;
                                            }
                                            catch (Exception tex)
                                            {
                                                typeResult.RenumberingMessage = tex.Message;
                                                continue;
                                            }
                                        }
                                        typeResult.RenumberingMessage = string.Format(SmartBrowserMui.GetString("messageParameterNotFound"), markParameter.ParameterName);
                                    }
                            }
                        }
                        catch (Exception txex)
                        {
                            typeResult.RenumberingMessage = txex.Message;
                        }

                        // A type that no computed item matched is reported as not found under its
                        // name. A blank-named type without a match is dropped from the results.
                        if (typeResult.Type == null)
                        {
                            if (!string.IsNullOrWhiteSpace(type.Name?.Trim()))
                            {
                                typeResult.Type = new oType() { Name = name };
                                typeResult.RenumberingMessage = string.Format(SmartBrowserMui.GetString("messageFamilyTypeNotFound"), name);
                            }
                            else
                                continue;
                        }

                        returnValue.Add(typeResult);
                    }

                    // Computed items whose name matched no existing type are added as not found.
                    // Every entry already in the list has a non-null Type at this point, so
                    // Type.Name can be read for each.
                    foreach (var type in typesWithResult)
                    {
                        if (!returnValue.Any(x => x.Type.Name == type.Element.Name))
                        {
                            var typeResult = new TypeNumberingResult();
                            typeResult.Type = type.Element;

                            typeResult.RenumberingMessage = string.Format(SmartBrowserMui.GetString("messageFamilyTypeNotFound"), type.Element.Name);

                            returnValue.Add(typeResult);
                        }
                    }

                    // restore current type
                    try
                    {
                        // Restores the type that was current before the loop; a failure here is
                        // ignored.
                        if (currType != null)
                        {
                            fm.CurrentType = currType;
                        }
                    }
                    catch { }
                }
                else
                {
                    // Branch for a family with no types: one result covers every computed item,
                    // and its Type ends as the last item processed.
                    var typeResult = new TypeNumberingResult();

                    try
                    {
                        // create default type
                        FamilyType defaultType = fm.NewType(defTypeName);
                        // The new type is made current so FamilyManager.Set writes into it.
                        fm.CurrentType = defaultType;

                        foreach (var newType in typesWithResult)
                        {
                            typeResult.Type = newType.Element;

                            FamilyParameter param = fm.GetParameter(markParameter);
                            if (param != null)
                            {
                                try
                                {
                                    fm.Set(param, newType.CalculatedMark);
                                    typeResult.Success = true;
                                }
                                catch (Exception tex)
                                {
                                    typeResult.RenumberingMessage = tex.Message;
                                }
                            }

                            // If the family parameter could not be set, the mark is written to the
                            // owner family's own parameter. It is looked up by built-in parameter
                            // when one is given, and by name otherwise or when that lookup finds
                            // nothing.
                            if (!typeResult.Success)
                            {
                                Parameter parameter = null;

                                if(markParameter.BuiltInParam != BuiltInParameter.INVALID)
                                {
                                    parameter = familyDocument.OwnerFamily.GetParameter(markParameter.BuiltInParam);
                                }

                                if (parameter == null)
                                {
                                    parameter = familyDocument.OwnerFamily.GetParameter(markParameter.ParameterName);
                                }

                                if (parameter != null)
                                {
                                    try
                                    {
                                        parameter.Set(newType.CalculatedMark);
                                        typeResult.Success = true;
                                        // continue moves to the next computed item and skips the
                                        // not-found message, which is kept only when neither
                                        // lookup found a parameter.
                                        continue;
                                    }
                                    catch (Exception pex)
                                    {
                                        typeResult.RenumberingMessage = pex.Message;
                                        continue;
                                    }
                                }
                                typeResult.RenumberingMessage = string.Format(SmartBrowserMui.GetString("messageParameterNotFound"), markParameter.ParameterName);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        typeResult.RenumberingMessage = ex.Message;
                    }

                    returnValue.Add(typeResult);
                }
                // Commits the sub-transaction only; the caller's transaction still decides whether
                // the changes are kept.
                st.Commit();
            }
            catch (Exception exep)
            {
                try 
                {
                    LoggingUtilities.WriteToLogFile(string.Format(Localization.GetString("messageUnexpecterErrorOccurred"), defTypeName, "", exep.Message));
                }
                catch { }
                // After logging, a sub-transaction left started is rolled back; the partial result
                // list is still returned.
                if (st.GetStatus() == TransactionStatus.Started)
                {
                    st.RollBack();
                }
            }

            // Disposed on both the success and the failure path.
            st.Dispose();

            return returnValue;
        }

        /// <summary>
        /// Re-reads each written family file into the library and saves the library once at the
        /// end. Each file is analysed again with its stored preview paths, and the new record
        /// replaces the old entry with the same path. It keeps the old folder placement and takes
        /// the file's last write time and the current XML version. Families that fail analysis or
        /// have no matching entry keep their old record, and the repository is saved only if at
        /// least one entry was replaced.
        /// </summary>
        private void UpdateFamiliesInLibrary(IRepository<Families> libRepository, Families lib, List<FamilyNumberingResult> markedFamilies)
        {
            try
            {
                _progressDialogService.Show(SmartBrowserMui.GetString("messageReadingData"), true);

                int i = 0;
                int count = markedFamilies.Count;
                _progressDialogService.ProgressInit(count);
                var fu = new FamilyUtility(_docH.UiApp);

                bool toBeSaved = false;

                foreach (var markedFamily in markedFamilies)
                {
                    // Progress advances before the work on each family, so the bar counts families
                    // started.
                    _progressDialogService.ProgressNext();
                    _progressDialogService.SetComment($"{++i}/{count} {markedFamily.Family.Path}");

                    try
                    {

                        bool error = false;
                        // AnalizeFamily reports problems through the error flag; a record is used
                        // only when the flag stays false and a family object comes back.
                        var oFamily = fu.AnalizeFamily(markedFamily.Family.Path, ref error, false, null, true, markedFamily.Family.PNGPath, markedFamily.Family.DWFXPath);

                        if (!error)
                        {
                            if (oFamily != null)
                            {
                                // Matched by exact path; a family whose path is not in the library
                                // is skipped without a message.
                                int iFam = lib.Family.FindIndex(x => x.Path == markedFamily.Family.Path);

                                if (iFam > -1)
                                {
                                    oFamily.RootFolder = lib.Family[iFam].RootFolder;
                                    oFamily.ParentFolderName = lib.Family[iFam].ParentFolderName;
                                    oFamily.FolderName = lib.Family[iFam].FolderName;
                                    oFamily.DateModified = InputOutputUtilities.GetLastWriteTime(markedFamily.Family.Path).ToString();
                                    oFamily.XMLVersion = SBGlobalConstants.XML_Version;

                                    toBeSaved = true;

                                    // Replaces the entry in place, so the family keeps its
                                    // position in the library list.
                                    lib.Family[iFam] = oFamily;
                                }
                            }
                        }
                    }
                    catch { }
                }
                // One save for the whole batch, skipped when nothing was replaced.
                if (toBeSaved)
                    libRepository.Save(lib);
            }
            catch { }

            // Hidden on every path, including after an exception.
            _progressDialogService.Hide();
        }

        /// <summary>
        /// Shows either a single confirmation or a detailed report; families are counted here, not
        /// types.
        /// </summary>
        private void ShowReport(string categoryName, ParameterData markParameter, NumberingResult numberingFamiliesResult)
        {
            // The success dialog is shown only when no family carries a message of its own (a
            // missing file, an open or catalog error) and every type of every family succeeded.
            if (numberingFamiliesResult.RenumberedFamilies.All(x => string.IsNullOrWhiteSpace(x.RenumberingMessage) && x.RenumberedTypes.All(t => t.Success)))
            {
                _messageDialogService.ShowOkDialog(SmartBrowserMui.GetString("labelSortAndMarkElements"), string.Format(SmartBrowserMui.GetString("messageElementsOfCategoryRenumbered"), numberingFamiliesResult.RenumberedFamilies.Count, categoryName, markParameter.ParameterName));

                return;
            }
            else
            {
                // Families with a message of their own or failing IsValid count as invalid. For
                // example, with five families of which two are invalid, the report shows 5
                // processed, 3 valid and 2 invalid.
                var invalid = numberingFamiliesResult.RenumberedFamilies.FindAll(x => !x.IsValid() || !string.IsNullOrWhiteSpace(x.RenumberingMessage));

                var rows = new List<SimpleReportItemViewModel>();

                foreach (var item in numberingFamiliesResult.RenumberedFamilies)
                {
                    if ( !string.IsNullOrWhiteSpace(item.RenumberingMessage) || !item.IsValid())
                    {
                        // Rows for one family share this left column, family name then path.
                        string leftColumn = item.Family.FamilyName + " - " + item.Family.Path;

                        if (!string.IsNullOrWhiteSpace(item.RenumberingMessage))
                        {
                            // One row carries the family's own message.
                            rows.Add(new SimpleReportItemViewModel(leftColumn, item.Family.FamilyName, item.RenumberingMessage));
                        }

                        if (!item.IsValid())
                        {
                            foreach (var type in item.RenumberedTypes)
                            {
                                // One row per failed type, skipping entries without a type, so a
                                // family can contribute both a family row and type rows.
                                if (!type.Success && type.Type != null)
                                {
                                    rows.Add(new SimpleReportItemViewModel(leftColumn, type.Type.Name, type.RenumberingMessage));
                                }
                            }
                        }
                    }
                }

                var reportView = new ProcessedElementsWithWarningsReportView(){ Title = SmartBrowserMui.GetString("labelSortAndMarkElements") };

                // The three null arguments are passed as given. The counts are total, total minus
                // invalid, and invalid.
                var viewModel =
                    new ProcessedElementsWithWarningsReportViewModel(
                            SmartBrowserMui.GetString("labelFamiliesRenumberingResult"),
                            null,
                            null,
                            null,
                            numberingFamiliesResult.RenumberedFamilies.Count,
                            numberingFamiliesResult.RenumberedFamilies.Count - invalid.Count,
                            invalid.Count,
                            SmartBrowserMui.GetString("comboBoxItemSearchFamilyName"),
                            rows);

                reportView.DataContext = viewModel;

                reportView.ShowDialog();
            }
        }

        #endregion


        #region Classes

        public class Renumberer : IRenumber
        {
            public void Renumber()
            {
            }
        }


        #endregion
    }
}
