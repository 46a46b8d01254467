using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FenveLia.Common.Model;
using FenveLia.CommonControls.UI.Progress;
using FenveLia.Revit.SmartBrowser;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.SmartBrowser.Mui;

namespace FenveLia.Revit.MarkParameterExtractors
{
    /// <summary>
    /// Writes calculated marks into the family-type grid.
    /// </summary>
    public interface IMarkSetter
    {
        DataGridView DataGridView { set; }

        IProgressReportService ProgressDialogService { set; }

        NumberingResult WriteCalculatedMarks(ParameterData markParameter, ElementRenumbererResult<ElementAndCalculatedNumber<oType>> calculatedMarksResult);
    }

    public class MarkSetter : IMarkSetter
    {
        public DataGridView DataGridView { private get; set; }

        public IProgressReportService ProgressDialogService { private get; set; }

        /// <summary>
        /// Puts each mark into the mark parameter's column of the rows of its family path and type name,
        /// with one result per family and per type. A grid without that column fails every type.
        /// </summary>
        public NumberingResult WriteCalculatedMarks(ParameterData markParameter, ElementRenumbererResult<ElementAndCalculatedNumber<oType>> calculatedMarksResult)
        {
            var result = new NumberingResult();
            // The grid must be bound to a DataTable; any other source makes this cast throw.
            var table = (DataTable)DataGridView.DataSource;
            // Null when the table has no column named after the parameter; every type then fails
            // below.
            var markColumn = table.Columns[markParameter.ParameterName];
            // Families are told apart by path, so two families with the same path share one
            // result.
            var groupedByPaths = calculatedMarksResult.MarkedItems.GroupBy(x => x.Element.Family.Path).ToList();

            ProgressDialogService.Show(SmartBrowserMui.GetString("labelNumberingElements"), true);
            // One progress step per family, not per type.
            ProgressDialogService.ProgressInit(groupedByPaths.Count);

            foreach (var familyTypesWithMarks in groupedByPaths)
            {
                var family = new FamilyNumberingResult { Family = familyTypesWithMarks.First().Element.Family };

                foreach (var typeWithMark in familyTypesWithMarks)
                {
                    var typeResult = new TypeNumberingResult { Type = typeWithMark.Element };

                    if (markColumn == null)
                    {
                        typeResult.RenumberingMessage = string.Format(SmartBrowserMui.GetString("messageParameterNotFound"), markParameter.ParameterName);
                    }
                    else
                    {
                        // A row must match both the full path and the type name; the type cell
                        // must hold an oType, or the cast throws.
                        var rows = table.AsEnumerable().Where(r => r[SBGlobalConstants.ColumnName_FullPath].ToString() == familyTypesWithMarks.Key
                            && ((oType)r[SBGlobalConstants.ColumnName_AGAoType]).Name == typeWithMark.Element.Name).ToList();

                        foreach (var row in rows)
                        {
                            // The mark is converted to the column's own type, for example 12
                            // becomes "12" in a string column.
                            row[markColumn] = Convert.ChangeType(typeWithMark.CalculatedMark, markColumn.DataType);
                        }

                        // A type counts as written only when at least one row received its mark.
                        typeResult.Success = rows.Count > 0;
                        if (!typeResult.Success)
                        {
                            typeResult.RenumberingMessage = string.Format(SmartBrowserMui.GetString("messageFamilyTypeNotFound"), typeWithMark.Element.Name);
                        }
                    }
                    family.RenumberedTypes.Add(typeResult);
                }

                result.RenumberedFamilies.Add(family);
                ProgressDialogService.ProgressNext();
            }
            return result;
        }
    }
}
