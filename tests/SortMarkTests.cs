/*
 * Runs the sort-mark workflow on family files written by TestFiles. The steps are analysing
 * families into library models, collecting categories and parameters, renumbering types by a
 * configuration, writing marks back into family files and type catalogs, updating the XML library,
 * and saving and reloading configurations per category. xUnit makes a new instance per test, so
 * each test gets its own DocumentContainer and message recorder, and every renumberer and provider
 * works through them. The numberer's private steps are reached by reflection and must run in
 * order: marks are written first, then the library is updated from the written families' results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ac.Products;
using Ac.Revit.Menu.Helpers;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using FenveLia.Common.DTO;
using FenveLia.Common.Excecutors;
using FenveLia.Common.Filtering.Interfaces;
using FenveLia.Common.Model;
using FenveLia.CommonControls.UI.Progress;
using FenveLia.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using FenveLia.Repository.Repositories.Interfaces;
using FenveLia.Revit.SmartBrowser;
using FenveLia.Revit.SmartBrowser.Commands;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Services;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.ViewModels;
using FenveLia.SmartBrowser.DAL.FamilyManagers;
using FenveLia.SmartBrowser.DAL.LibraryReaders.LibraryControllers;
using FenveLia.SmartBrowser.DAL.XmlLibraryReaders;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.SmartBrowser.Models.Services.FilterByProviders;
using FenveLia.SmartBrowser.TypeCatalogUtilities;
using FenveLia.Utilities.AppDomainUtils;
using Prism.Events;
using Xunit;

namespace FenveLia.SmartBrowser.Tests
{
    public class SortMarkTests
    {
        /// <summary>
        /// Every family file is opened and analysed through this container's UiApp.
        /// </summary>
        private readonly DocumentContainer _docH = new DocumentContainer(new UIApplication(new Application()));
        /// <summary>
        /// Collects each message text so tests can assert on what the user would be shown.
        /// </summary>
        private readonly RecordingMessageDialogService _messages = new RecordingMessageDialogService();

        private oFamily Analize(string path)
        {
            bool error = false;
            // Failure is reported through the ref flag. Asserting it stays false makes the test
            // fail here rather than on a null family later.
            var family = new FamilyUtility(_docH.UiApp).AnalizeFamily(path, ref error, false, null, true, null, null);
            Assert.False(error);
            return family;
        }

        /// <summary>
        /// First throws when no parameter has the name, which fails the test at the lookup.
        /// </summary>
        private static ParameterData Parameter(IEnumerable<ParameterData> parameters, string name) => parameters.First(p => p.ParameterName == name);

        /// <summary>
        /// Keys look like F/a2. ToDictionary throws on a repeated family/type pair, so each pair
        /// must be unique.
        /// </summary>
        private static Dictionary<string, int> Marks(ElementRenumbererResult<ElementAndCalculatedNumber<oType>> result) =>
            result.MarkedItems.ToDictionary(m => m.Element.Family.FamilyName + "/" + m.Element.Name, m => m.CalculatedMark);

        [Fact]
        public async Task SortMarkFamiliesNumberer_WritesTheMarksIntoTheFamilyFilesAndTheLibrary()
        {
            CurrentComponent.Component = new Component { DisplayName = "Smart Browser" };
            string folder = TestFiles.NewFolder();
            string plain = TestFiles.CreateFamily(folder, "Plain", ("A", 0, "20"), ("B", 0, "10"));
            string withCatalog = TestFiles.CreateFamily(folder, "Cat", ("Cat", 0, "30"));
            // The Cat family gets a catalog adding types C1 (width 5) and C2 (width 40). Their
            // Mark column holds 0 until the numberer rewrites it.
            File.WriteAllLines(Path.ChangeExtension(withCatalog, ".txt"), new[] { ",Width##OTHER##,Depth##LENGTH##MILLIMETERS,Mark##OTHER##", "C1,5,600,0", "C2,40,1200,0" });

            var libRepository = new FamiliesXmlLibraryRepositoryFactory().Create(folder);
            // The library is saved before numbering so that UpdateFamiliesInLibrary can later be
            // checked against the reloaded file.
            var lib = new Families { Family = { Analize(plain), Analize(withCatalog) } };
            libRepository.Save(lib);
            var parameters = await new LibraryParametersProvider().CollectLibraryParameters(lib.Family);
            var config = new SBSortMarkConfiguration { MarkParameter = Parameter(parameters, "Mark"), SortParameters = { Parameter(parameters, "Width") } };
            // Width in natural order is 5, 10, 20, 30, 40, which gives C1 1, B 2, A 3, Cat 4 and
            // C2 5. The later assertions check these marks.
            var marks = new LibraryFamiliesRenumberer(_docH, _messages, new ProgressReportService()).RenumberElements(config, lib.Family, null);
            // A type whose family file does not exist is added after numbering, so the write step
            // must report it and still write the others.
            marks.MarkedItems.Add(new ElementAndCalculatedNumber<oType>(new oType { Name = "X", Family = new oFamily { FamilyName = "Gone", Path = Path.Combine(folder, "Gone.rfa") } }, 9));

            var numberer = new SortMarkFamiliesNumberer(_docH, new EventAggregator(), new ActionExecutor(), _messages, new ProgressReportService());
            // Both steps are private, so they are fetched by reflection. Write runs first, because
            // update takes its results.
            var write = typeof(SortMarkFamiliesNumberer).GetMethod("WriteCalculatedMarks", BindingFlags.NonPublic | BindingFlags.Instance);
            var update = typeof(SortMarkFamiliesNumberer).GetMethod("UpdateFamiliesInLibrary", BindingFlags.NonPublic | BindingFlags.Instance);
            var result = (NumberingResult)write.Invoke(numberer, new object[] { config.MarkParameter, marks });

            // AnyValid is true because the two existing families were written despite the missing
            // file.
            Assert.True(result.AnyValid());
            Assert.Equal("The file " + Path.Combine(folder, "Gone.rfa") + " was not found.", result.RenumberedFamilies[2].RenumberingMessage);
            Assert.All(result.RenumberedFamilies.Take(2).SelectMany(f => f.RenumberedTypes), t => Assert.True(t.Success, t.RenumberingMessage));

            var doc = _docH.UiApp.Application.OpenDocumentFile(plain);
            var mark = doc.FamilyManager.get_Parameter("Mark");
            // A and B keep their file order and receive their marks 3 and 2 as integers.
            Assert.Equal(new int?[] { 3, 2 }, doc.FamilyManager.Types.Select(t => t.AsInteger(mark)).ToArray());
            // The catalog keeps its columns and the cells of values with units; only the marks change.
            Assert.Equal(new[] { ",Width##OTHER##,Depth##LENGTH##MILLIMETERS,Mark##OTHER##", "Cat,30,,4", "C1,5,600,1", "C2,40,1200,5" }, File.ReadAllLines(Path.ChangeExtension(withCatalog, ".txt")));

            // Only the first two family results are passed, so the Gone entry never reaches the
            // library update.
            update.Invoke(numberer, new object[] { libRepository, lib, result.RenumberedFamilies.Take(2).ToList() });

            // Reloading from disk proves the marks reached the saved XML, not only the in-memory
            // model.
            var saved = libRepository.Load();
            Assert.Equal(new[] { "3", "2" }, saved.Family[0].Types.Select(t => t.GetParameterValue(config.MarkParameter)));
            // Cat's own type comes first with 4, then the catalog types C1 with 1 and C2 with 5.
            Assert.Equal(new[] { "4", "1", "5" }, saved.Family[1].Types.Select(t => t.GetParameterValue(config.MarkParameter)));
        }

        [Fact]
        public async Task RenumberElements_OrdersFiltersAndNumbersByTheConfiguration()
        {
            string folder = TestFiles.NewFolder();
            // F has widths 10, 2, 2 and marks 7, 5, 9. G has width 2 and mark 1.
            var families = new List<oFamily>
            {
                Analize(TestFiles.CreateFamily(folder, "F", ("a10", 7, "10"), ("a2", 5, "2"), ("b2", 9, "2"))),
                Analize(TestFiles.CreateFamily(folder, "G", ("x", 1, "2")))
            };
            var parameters = await new LibraryParametersProvider().CollectLibraryParameters(families);
            var width = Parameter(parameters, "Width");
            var sortMark = AdditionalCalculatedParameterDataUtils.ConstructSortMarkNumberParameterData();
            var renumberer = new LibraryFamiliesRenumberer(_docH, _messages, new ProgressReportService());
            // One filter is provided per parameter, calculated ones such as type name included.
            var filters = new AvailableTypeFiltersByParameterDataProvider(_docH).Provide(parameters);
            var typeName = filters.First(f => f.By.Equals(AdditionalCalculatedParameterDataUtils.ConstructCalculatedTypeNameParameterData()));

            // Natural order of the sort parameter; equal numbering values share a number from the start number.
            var config = new SBSortMarkConfiguration { MarkParameter = Parameter(parameters, "Mark"), StartNumber = 100, SortParameters = { width }, NumberingParts = { new NumberingPart<ParameterData>(width) } };
            // Natural order puts 2 before 10. The three width-2 types share 100, and a10 takes
            // 101.
            Assert.Equal(new Dictionary<string, int> { ["F/a2"] = 100, ["F/b2"] = 100, ["G/x"] = 100, ["F/a10"] = 101 }, Marks(renumberer.RenumberElements(config, families, filters)));

            // The sort-mark number stands for the current mark; without numbering parts every type gets its own number.
            config = new SBSortMarkConfiguration { MarkParameter = config.MarkParameter, SortParameters = { sortMark } };
            // Ordering by current mark gives x (1), a2 (5), a10 (7), b2 (9).
            Assert.Equal(new[] { "G/x", "F/a2", "F/a10", "F/b2" }, Marks(renumberer.RenumberElements(config, families, filters)).OrderBy(m => m.Value).Select(m => m.Key));

            // With the sort-mark number as a numbering part, the four distinct current marks still
            // give four numbers, 1 to 4.
            config.NumberingParts.Add(new NumberingPart<ParameterData>(sortMark, true));
            Assert.Equal(new[] { 1, 2, 3, 4 }, Marks(renumberer.RenumberElements(config, families, filters)).Values.OrderBy(v => v));

            // Only filters with a value count.
            filters.First(f => f.By.Equals(width)).Value = "2";
            // An empty value excludes nothing. Only the Width filter of 2 drops a10.
            typeName.Value = "";
            Assert.Equal(new[] { "F/a2", "F/b2", "G/x" }, Marks(renumberer.RenumberElements(config, families, filters)).Keys.OrderBy(k => k));

            // Type name a10 together with width 2 matches no type.
            typeName.Value = "a10";
            // With no match the renumberer returns null rather than an empty result, and it shows
            // exactly one message.
            Assert.Null(renumberer.RenumberElements(config, families, filters));
            Assert.Equal(new[] { "No element matches the configuration and filters." }, _messages.Messages);
        }

        [Fact]
        public async Task Configurations_SavedThroughTheRepositoryManagerComeBackPerCategory()
        {
            // A unique category keeps this test's stored configurations apart from those of other
            // runs.
            string category = "OST_Test" + Guid.NewGuid().ToString("N");
            var mark = new ParameterData { ParameterGUID = "type:Mark", ParameterName = "Mark" };
            var aggregator = new EventAggregator();
            int selections = 0;
            // Counts the selection-changed events the manager publishes.
            aggregator.GetEvent<RepositorySelectedItemChangedEvent<SBSortMarkConfiguration>>().Subscribe(() => selections++);

            // The mark parameter passed here picks the initially selected configuration. Nothing
            // is stored yet, so there is none.
            var manager = SBSortMarkConfiguration.ConstructRepositoryManager(category, aggregator, mark);
            Assert.Null(manager.SelectedItem);
            manager.Add(new SBSortMarkConfiguration { Name = "without mark" });
            manager.Add(new SBSortMarkConfiguration { Name = "by mark", MarkParameter = mark, StartNumber = 5, SortParameters = { mark }, NumberingParts = { new NumberingPart<ParameterData>(mark, true) } });
            manager.Save();
            // The two additions and the save publish exactly two selection changes.
            Assert.Equal(2, selections);

            var loaded = await SBSortMarkConfiguration.GetAllConfigurations(category);
            // Configurations come back in the order they were added, with their start number, sort
            // parameter and numbering part intact.
            Assert.Equal(new[] { "without mark", "by mark" }, loaded.Select(c => c.Name));
            Assert.Equal(5, loaded[1].StartNumber);
            Assert.Equal(mark, loaded[1].SortParameters.Single());
            Assert.True(loaded[1].NumberingParts.Single().IsSortMarkNumber);
            // A different category name returns none of this category's configurations.
            Assert.Empty(await SBSortMarkConfiguration.GetAllConfigurations(category + "Other"));

            // A fresh manager selects the configuration whose mark parameter matches the one
            // passed.
            Assert.Equal("by mark", SBSortMarkConfiguration.ConstructRepositoryManager(category, aggregator, mark).SelectedItem.Name);
            // The by-configuration parameter also selects the configuration that has a mark
            // parameter.
            Assert.Equal("by mark", SBSortMarkConfiguration.ConstructRepositoryManager(category, aggregator, AdditionalCalculatedParameterDataUtils.ConstructByConfigurationParameterData()).SelectedItem.Name);
            // A mark parameter matching no configuration selects the one without a mark.
            Assert.Equal("without mark", SBSortMarkConfiguration.ConstructRepositoryManager(category, aggregator, new ParameterData { ParameterGUID = "other" }).SelectedItem.Name);
        }

        [Fact]
        public async Task SortMarkMainViewModel_KeepsTheSavedSortOrderAndPutsLaterTicksAfterIt()
        {
            // A unique category keeps this test's saved configuration from mixing with other runs.
            string category = "OST_Test" + Guid.NewGuid().ToString("N");
            var (mark, width, depth, height) = (new ParameterData { ParameterGUID = "type:Mark", ParameterName = "Mark" }, new ParameterData { ParameterGUID = "type:Width", ParameterName = "Width" },
                new ParameterData { ParameterGUID = "type:Depth", ParameterName = "Depth" }, new ParameterData { ParameterGUID = "type:Height", ParameterName = "Height" });
            var aggregator = new EventAggregator();
            var manager = SBSortMarkConfiguration.ConstructRepositoryManager(category, aggregator, mark);
            // The saved sort order is Depth, Mark, Width.
            manager.Add(new SBSortMarkConfiguration { Name = "saved", MarkParameter = mark, SortParameters = { depth, mark, width } });
            // The parameters are listed in display order Mark, Width, Depth, Height.
            // SortParameters follows that order, which is why index 3 is Height and index 0 is
            // Mark below.
            var displays = new[] { mark, width, depth, height }.Select(p => new DisplayModel<ParameterData>(p.ParameterGUID, p.ParameterName, p)).ToList();
            var viewModel = new SortMarkMainViewModel(_docH, manager, aggregator, new CategoryNameAndId("Doors", -2000023), mark, displays,
                new List<DisplayModel<NumberingPart<ParameterData>>>(), new SortMarkWriteToParameterProvider(displays), new List<IFilterBy<oType, ParameterData, object>>());
            bool? closed = null;
            viewModel.Close += result => closed = result;

            // Ticks Height; the next line unticks Mark.
            viewModel.SortParameters[3].IsChecked = true;
            viewModel.SortParameters[0].IsChecked = false;
            // OK saves the ticked parameters in their saved order, Depth then Width, followed by
            // the newly ticked Height. It also raises Close with true.
            viewModel.OkCommand.Execute(null);

            Assert.True(closed);
            Assert.Equal(new[] { "Depth", "Width", "Height" }, (await SBSortMarkConfiguration.GetAllConfigurations(category)).Single().SortParameters.Select(p => p.ParameterName));
        }

        [Fact]
        public async Task Providers_CollectTheLibrarysCategoriesAndParametersOnce()
        {
            // Doors appears twice, and the Doors and Windows types share one Mark GUID, so both
            // lists must de-duplicate.
            var maker = new ParameterData { ParameterGUID = "family:Maker", ParameterName = "Maker", Source = BimCore.Enums.ParameterSource.Family };
            var mark = new ParameterData { ParameterGUID = "type:Mark", ParameterName = "Mark", Source = BimCore.Enums.ParameterSource.Type };
            var library = new Families
            {
                Family =
                {
                    new oFamily { CategoryID = -2000023, CategoryName = "Doors", FamilyParameters = { maker }, Types = { new oType { Parameters = { mark } } } },
                    new oFamily { CategoryID = -2000014, CategoryName = "Windows", Types = { new oType { Parameters = { new ParameterData { ParameterGUID = "type:Mark", ParameterName = "Mark", Value = "1" } } } } },
                    new oFamily { CategoryID = -2000023, CategoryName = "Doors" }
                }
            };

            // The repeated Doors category collapses to one, and first-seen order is kept.
            Assert.Equal(new[] { "Doors", "Windows" }, (await new LibraryCategoriesProvider().CollectCategories(library)).Select(c => c.Name));
            // Each GUID appears once, labelled with its source. The calculated Family Name and
            // Type Name entries follow.
            Assert.Equal(new[] { "Maker [Family]", "Mark [Type]", "Family Name", "Type Name" },
                (await new LibraryParametersProvider().CollectLibraryParameters(library.Family)).Select(p => p.NameSource));
        }

        [Fact]
        public void FamilyFiles_AreReadWithTheirTypeCatalogsOrReportedAsUnreadable()
        {
            string folder = TestFiles.NewFolder();
            string path = TestFiles.CreateFamily(folder, "Door", ("D1", 3, "80"));
            // The catalog adds D2 and D3. Unknown has no matching family parameter, and the Depth
            // cells carry unit text.
            File.WriteAllLines(Path.ChangeExtension(path, ".txt"), new[] { ",Width##OTHER##,Unknown##OTHER##,Depth##LENGTH##MILLIMETERS", "D1,80,z,900 mm", "D2,90,x,1200 mm", "D3,95,y,600 mm" });
            // A text file with the .rfa extension cannot be opened as a family.
            File.WriteAllText(Path.Combine(folder, "Broken.rfa"), "not a family");

            // Open loads the catalog rows as family types, so D1 to D3 all appear.
            var opened = new FamilyRfaDocumentProvider(_docH).Open(path);
            Assert.NotNull(opened.TypeCatalogInfo);
            Assert.Equal(new[] { "D1", "D2", "D3" }, opened.Doc.FamilyManager.Types.Select(t => t.Name));
            // An unreadable file is reported through ErrorMessage instead of an exception.
            Assert.False(string.IsNullOrEmpty(new FamilyRfaDocumentProvider(_docH).Open(Path.Combine(folder, "Broken.rfa")).ErrorMessage));
            // A family without a catalog file gets no TypeCatalogInfo.
            Assert.Null(new FamilyRfaDocumentProvider(_docH).Open(TestFiles.CreateFamily(folder, "Plain")).TypeCatalogInfo);

            var family = Analize(path);
            Assert.Equal((-2000023L, "Doors", "Door"), (family.CategoryID, family.CategoryName, family.FamilyName));
            Assert.Equal(new[] { "Maker" }, family.FamilyParameters.Select(p => p.ParameterName));
            // Width comes from the family for D1 and from the catalog for D2 and D3.
            Assert.Equal(new[] { "80", "90", "95" }, family.Types.Select(t => t.GetParameterValue(Parameter(family.Types[0].Parameters, "Width"))));
            // Only D1 has a mark. The catalog has no Mark column, so D2 and D3 read null.
            Assert.Equal(new[] { "3", null, null }, family.Types.Select(t => t.GetParameterValue(Parameter(family.Types[0].Parameters, "Mark"))));

            // Lengths come as their display text and sort in natural order.
            var depth = Parameter(family.Types[0].Parameters, "Depth");
            // Depth keeps the catalog's display text, units included.
            Assert.Equal(new[] { "900 mm", "1200 mm", "600 mm" }, family.Types.Select(t => t.GetParameterValue(depth)));
            var config = new SBSortMarkConfiguration { MarkParameter = Parameter(family.Types[0].Parameters, "Mark"), SortParameters = { depth } };
            // Natural order 600, 900, 1200 numbers D3 1, D1 2 and D2 3.
            Assert.Equal(new Dictionary<string, int> { ["Door/D3"] = 1, ["Door/D1"] = 2, ["Door/D2"] = 3 },
                Marks(new LibraryFamiliesRenumberer(_docH, _messages, new ProgressReportService()).RenumberElements(config, new List<oFamily> { family }, null)));

            bool error = false;
            // For an unreadable file, analysis returns null and raises the error flag.
            Assert.Null(new FamilyUtility(_docH.UiApp).AnalizeFamily(Path.Combine(folder, "Broken.rfa"), ref error, false, null, true, null, null));
            Assert.True(error);
        }

        [Fact]
        public void SortMarkLibraryCommand_IndexesTheLibraryFolderOnItsFirstRun()
        {
            string folder = TestFiles.NewFolder();
            TestFiles.CreateFamily(folder, "Door", ("D1", 1, "80"));
            TestFiles.CreateFamily(Directory.CreateDirectory(Path.Combine(folder, "Windows")).FullName, "Window", ("W1", 2, "60"));
            File.WriteAllText(Path.Combine(folder, "Broken.rfa"), "not a family");
            // The library folder holds a door at the top level, a window in a subfolder and one
            // unreadable file.
            ConfigAppDomain.SetComponentLibaryPath(folder);

            // The category dialog that follows the index is WPF, which does not run here.
            string message = null;
            // Record.Exception absorbs the failure of the dialog step, so the index written before
            // it can still be checked.
            Record.Exception(() => new SortMarkLibraryCommand().Execute(new ExternalCommandData { Application = _docH.UiApp }, ref message, new ElementSet()));

            // The subfolder is searched and the unreadable file is left out, leaving exactly Door
            // and Window.
            Assert.Equal(new[] { "Door", "Window" }, new FamiliesXmlLibraryRepositoryFactory().Create(folder).Load().Family.Select(f => f.FamilyName).OrderBy(n => n));
        }

        [Fact]
        public void TypeCatalogInfo_ExportsTheTypesAndLeavesTheFamilyOneType()
        {
            string path = TestFiles.CreateFamily(TestFiles.NewFolder(), "Win", ("W1", 1, "a"), ("W2", 2, "b"));
            var doc = _docH.UiApp.Application.OpenDocumentFile(path);

            // The catalog is built from the document's current types W1 and W2.
            var catalog = TypeCatalogInfo.GenerateTypeCatalog(doc);
            // The family is reduced to one type named after the family, so W1 and W2 remain only
            // in the catalog.
            Assert.True(catalog.AddTypeCatalogTypeAndRemoveAllOtherTypes());
            // Export writes the catalog next to the family file with a .txt extension.
            Assert.True(catalog.Export());

            Assert.Equal(new[] { "Win" }, doc.FamilyManager.Types.Select(t => t.Name));
            // Depth, which has no value, gets no column. Mark and Width are written per type.
            Assert.Equal(new[] { ",Mark##OTHER##,Width##OTHER##", "W1,1,a", "W2,2,b" }, File.ReadAllLines(Path.ChangeExtension(path, ".txt")));
        }
    }
}
