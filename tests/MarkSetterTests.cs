/*
 * Builds a grid of three door family types, lets LibraryElements collect them through its private
 * CollectoTypes method, computes marks with LibraryFamiliesRenumberer sorted by Width, and checks
 * that MarkSetter writes each mark into the matching row. Without a Mark column the same path
 * fails every type with the localized not-found message.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenveLia.CommonControls.UI.Progress;
using FenveLia.Revit.MarkParameterExtractors;
using FenveLia.Revit.SmartBrowser;
using FenveLia.Revit.SmartBrowser.ModifyManager;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using Xunit;

namespace FenveLia.SmartBrowser.Tests
{
    public class MarkSetterTests
    {
        /// <summary>
        /// Mark is the parameter that receives the numbers; Width is the sort key whose values sit
        /// on each type.
        /// </summary>
        private static readonly ParameterData Mark = new ParameterData { ParameterGUID = "type:Mark", ParameterName = "Mark" };
        private static readonly ParameterData Width = new ParameterData { ParameterGUID = "type:Width", ParameterName = "Width" };

        /// <summary>
        /// The family-type grid as LibraryElements reads it: one row per family type.
        /// </summary>
        private static DataGridView Grid(bool withMarkColumn)
        {
            var table = new DataTable();
            table.Columns.Add(SBGlobalConstants.ColumnName_AGACurrentFamilyTypeInfo, typeof(FamilyTypeInfo));
            table.Columns.Add(SBGlobalConstants.ColumnName_AGAFamilyParameters, typeof(List<ParameterData>));
            table.Columns.Add(SBGlobalConstants.ColumnName_AGAoType, typeof(oType));
            table.Columns.Add(SBGlobalConstants.ColumnName_FullPath);
            table.Columns.Add(SBGlobalConstants.ColumnName_FamilyName);
            // Leaving out this column is what the failure test relies on.
            if (withMarkColumn)
            {
                table.Columns.Add("Mark");
            }
            // Rows in table order: F/T1 with width 20, F/T2 with 10, G/T1 with 15.
            foreach (var (family, type, width) in new[] { ("F", "T1", "20"), ("F", "T2", "10"), ("G", "T1", "15") })
            {
                // Width is placed on the type's own parameters; the family-level parameter list
                // stays empty.
                var parameters = new List<ParameterData> { new ParameterData { ParameterGUID = Width.ParameterGUID, ParameterName = "Width", Value = width } };
                table.Rows.Add(new FamilyTypeInfo { CategoryId = -2000023, CategoryName = "Doors" }, new List<ParameterData>(),
                    new oType { Name = type, Parameters = parameters }, "/lib/" + family + ".rfa", family);
            }
            // A BindingContext lets the grid bind the table without being placed on a form.
            return new DataGridView { BindingContext = new BindingContext(), DataSource = table };
        }

        private static NumberingResult MarkGrid(DataGridView grid)
        {
            var elements = new LibraryElements();
            // The private method is reached by reflection and given the table, the same category
            // id as the rows, and the grid.
            var types = (List<oType>)typeof(LibraryElements).GetMethod("CollectoTypes", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(elements, new object[] { grid.DataSource, -2000023L, grid });
            var config = new SBSortMarkConfiguration { MarkParameter = Mark, SortParameters = { Width } };
            var marks = new LibraryFamiliesRenumberer(null, new RecordingMessageDialogService(), null).RenumberElements(config, types, null);

            var markSetter = new MarkSetter { DataGridView = grid, ProgressDialogService = new ProgressReportService() };
            var result = markSetter.WriteCalculatedMarks(Mark, marks);
            new ProgressReportService().Hide();
            return result;
        }

        [Fact]
        public void WriteCalculatedMarks_PutsEachMarkIntoTheRowOfItsFamilyAndType()
        {
            var grid = Grid(true);

            var result = MarkGrid(grid);

            // Sorting by Width ascending gives F/T2 (10) mark 1, G/T1 (15) mark 2 and F/T1 (20)
            // mark 3, so the rows in table order read 3, 1, 2.
            Assert.Equal(new[] { "3", "1", "2" }, ((DataTable)grid.DataSource).AsEnumerable().Select(r => r["Mark"]));
            // Renumbered families come back once each, F before G.
            Assert.Equal(new[] { "F", "G" }, result.RenumberedFamilies.Select(f => f.Family.FamilyName));
            Assert.All(result.RenumberedFamilies, f => Assert.True(f.IsValid()));
        }

        [Fact]
        public void WriteCalculatedMarks_FailsEveryTypeWhenTheGridHasNoMarkColumn()
        {
            var result = MarkGrid(Grid(false));

            Assert.False(result.AnyValid());
            // Each type carries the messageParameterNotFound text formatted with Mark.
            Assert.All(result.RenumberedFamilies.SelectMany(f => f.RenumberedTypes), t => Assert.Equal("The parameter Mark was not found.", t.RenumberingMessage));
        }
    }
}
