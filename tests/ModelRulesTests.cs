/*
 * Checks small model rules one at a time, each on objects the test builds itself. The rules
 * covered are parameter lookup by name, category equality by id, validity of numbering results,
 * deletion from inserted-element data, line equality in a hash set, providing elements by class,
 * and recognising calculated-parameter entries. The rest cover list-view sorting, ToString texts,
 * an empty cuts collector and theme resources. One test changes the thread culture and restores it
 * in a finally block so that later tests see the culture they started with.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using FenveLia.BimCore.Enums;
using FenveLia.BimCore.Services.ElementProviders;
using FenveLia.ElementExtentions.StorageClasses;
using FenveLia.Geometry;
using FenveLia.GeometryAnalyzer.GeometryParsers.CutParsing.Cuts;
using FenveLia.Revit.Extentions.Calculate.Heating;
using FenveLia.Revit.Extentions.Common.Controls;
using FenveLia.Revit.Extentions.Common.Controls.SortMarkClasses.Controllers;
using FenveLia.Revit.Extentions.Common.Controls.SortMarkClasses.HellperClasses;
using FenveLia.Revit.SmartBrowser.ModifyManager;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering;
using FenveLia.SmartBrowser.DAL.LibraryReaders.LibraryControllers;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.Wpf.Styles;
using Xunit;

namespace FenveLia.SmartBrowser.Tests
{
    public class ModelRulesTests
    {
        [Fact]
        public void FamilyTypeInfo_FindsTheFirstParameterOfTheName()
        {
            var first = new ParameterData { ParameterName = "Mark", ParameterGUID = "1" };
            // Both parameters are named Mark, so Assert.Same on first proves the indexer returns
            // the earliest match in list order and not the GUID 2 entry.
            var info = new FamilyTypeInfo("f.rfa", "F", false, "T", false, new List<ParameterData> { first, new ParameterData { ParameterName = "Mark", ParameterGUID = "2" } }, false);

            Assert.Same(first, info["Mark"]);
            // The lookup is case-sensitive, so 'mark' gives null rather than throwing. An instance
            // from the parameterless constructor also gives null for any name.
            Assert.Null(info["mark"]);
            Assert.Null(new FamilyTypeInfo()["Mark"]);
        }

        [Fact]
        public void CategoryNameAndId_IsEqualByIdOnly()
        {
            var doors = new CategoryNameAndId("Doors", -2000023);

            // Equality ignores the display name: a different name with the same id compares equal.
            Assert.Equal(doors, new CategoryNameAndId("Türen", -2000023));
            // Different ids are unequal even when the names match.
            Assert.NotEqual(doors, new CategoryNameAndId("Doors", (long)BuiltInCategory.OST_Windows));
            Assert.False(doors.Equals(null));
            // The hash code must depend on the id alone, otherwise the set would keep both entries
            // instead of one.
            Assert.Single(new HashSet<CategoryNameAndId> { doors, new CategoryNameAndId("x", -2000023) });
        }

        [Fact]
        public void FamilyNumberingResult_IsValidWhenEveryTypeSucceeded()
        {
            var result = new FamilyNumberingResult();
            // An empty list of renumbered types counts as valid.
            Assert.True(result.IsValid());

            result.RenumberedTypes.Add(new TypeNumberingResult { Success = true });
            Assert.True(result.IsValid());

            // A single failed type makes the whole family result invalid.
            result.RenumberedTypes.Add(new TypeNumberingResult { Success = false });
            Assert.False(result.IsValid());

            // A null list is treated as invalid, not as empty.
            result.RenumberedTypes = null;
            Assert.False(result.IsValid());
        }

        [Fact]
        public void InsertedElementData_DeleteRemovesTheFirstItemOfTheInsertedElement()
        {
            var doc = new Document("d.rfa");
            var host = new Element(doc);
            var inserted = new Element(doc);
            var data = new InsertedElementData();
            // Items are stored as (host, inserted) pairs. The third call reverses the roles, so
            // its inserted element is host.
            data.AddItem(host, inserted);
            var second = data.AddItem(host, inserted);
            data.AddItem(inserted, host);

            // Only the first item whose inserted element matches is removed. The first pair goes,
            // the second pair moves to index 0, and the reversed pair stays because its inserted
            // element is host.
            data.Delete(inserted);

            Assert.Equal(2, data.Items.Count);
            Assert.Same(second, data.Items[0]);
        }

        [Fact]
        public void LineComparer_FindsEqualLinesInAHashSet()
        {
            // The two identical lines collapse into one. The reversed line stays separate, so
            // direction matters and the set holds 2.
            var lines = new HashSet<Line>(new LineComparer())
            {
                Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1, 0, 0)),
                Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1, 0, 0)),
                Line.CreateBound(new XYZ(1, 0, 0), new XYZ(0, 0, 0))
            };

            Assert.Equal(2, lines.Count);
            // Contains is given a fresh instance, so the comparer matches by endpoints, not by
            // reference.
            Assert.Contains(Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1, 0, 0)), lines);
        }

        [Fact]
        public void ElementsProviderOfType_GivesTheDocumentsElementsOfTheClass()
        {
            var doc = new Document("d.rfa");
            var symbol = new FamilySymbol(doc);
            // A plain Element in the same document must be excluded by the class filter.
            new Element(doc);

            Assert.Equal(new Element[] { symbol }, new ElementsProviderOfType(typeof(FamilySymbol)).Provide(doc));
            // A document with no elements gives an empty sequence rather than null.
            Assert.Empty(new ElementsProviderOfType(typeof(FamilySymbol)).Provide(new Document("e.rfa")));
        }

        [Fact]
        public void AdditionalCalculatedParamInfoUtils_ConstructsEntriesThatItsChecksRecognise()
        {
            var sortMark = AdditionalCalculatedParamInfoUtils.ConstructSortMarkNumberParameterData();

            // Each Construct method yields an entry whose Uid is recognised by the matching
            // extension check.
            Assert.True(sortMark.Uid.IsCalculatedSortMarkParamGuid());
            Assert.Equal("Sort Mark Number", sortMark.Name);
            Assert.Equal(ParameterSource.Calculated, sortMark.Source);
            Assert.True(AdditionalCalculatedParamInfoUtils.ConstructByConfigurationParamInfo().Uid.IsByConfigParam());
            Assert.True(AdditionalCalculatedParamInfoUtils.ConstructCreateSharedParamParamInfo().Uid.IsCreateSharedParamGuid());
            Assert.True(AdditionalCalculatedParamInfoUtils.ConstructCreateSharedParamParameterInfo().Uid.IsCreateSharedParamGuid());
            Assert.Equal("<Create New Shared Parameter>", AdditionalCalculatedParamInfoUtils.ConstructCreateSharedParamParameterInfo().Name);
            // The checks are case-sensitive: the lower-cased by-configuration GUID text is no
            // longer recognised.
            Assert.False(AdditionalCalculatedParamInfoUtils.ByConfigParamGuid.ToLowerInvariant().IsByConfigParam());
        }

        [Fact]
        public void ListViewItemSorterForDefaultIndexes_SortsByDefaultIndex()
        {
            // The sorter reads defaultIndex, which the final assertion shows is the third
            // constructor argument (2 for b, 0 for a).
            var items = new List<ListViewFieldsOrderListClass>
            {
                new ListViewFieldsOrderListClass(new ListViewItem("b"), 0, 2, true),
                new ListViewFieldsOrderListClass(new ListViewItem("a"), 1, 0, false)
            };

            // Sorting is ascending by defaultIndex, so a (0) moves before b (2).
            items.Sort(new ListViewItemSorterForDefaultIndexes());

            Assert.Equal(new[] { 0, 2 }, items.ConvertAll(i => i.defaultIndex));
        }

        [Fact]
        public void Texts_OfRadiatorSymbolAndSortMarkItem()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Invariant culture fixes the decimal point in Power=1.5. The previous culture is
            // restored in finally.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var symbol = new FamilySymbol(new Document("r.rfa"));
                Assert.Equal($"symbolId={symbol.Id};Power=1.5;Length=600", new RadiatorSymbolInfo(symbol, 1.5, 600).ToString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Unset ids print as empty text after their labels. CalculatedSortMarkId appears under
            // the label Calculated Index.
            Assert.Equal("CurrentMark : 1, New Mark : 2, Sort Mark Id : , Last Sort Mark Id : , Calculated Index : 3, Last Calculated Index : ",
                new SortMarkViewItem { CurrentMark = "1", NewMark = "2", CalculatedSortMarkId = "3" }.ToString());
        }

        [Fact]
        public void CutsPrecollectorEmpty_GivesItsPresetList()
        {
            var collector = new CutsPrecollectorEmpty();

            // Both arguments are ignored, null included, and the Cuts list itself is returned,
            // which starts empty.
            Assert.Same(collector.Cuts, collector.CollectPossibleCuts(null, null));
            Assert.Empty(collector.CollectPossibleCuts(null, null));
        }

        [Fact]
        public void AvailableThemeResources_HoldsTheCommonLightAndDarkThemes()
        {
            var resources = new AvailableThemeResources();

            // The light and dark themes are looked up by ThemeType in ThemesResources.
            Assert.IsType<CommonTheme>(resources.CommonResources);
            Assert.IsType<LightTheme>(resources.ThemesResources[ThemeType.Light]);
            Assert.IsType<DarkTheme>(resources.ThemesResources[ThemeType.Dark]);
        }
    }
}
