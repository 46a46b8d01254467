using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace FenveLia.SmartBrowser.TypeCatalogUtilities
{
    /// <summary>
    /// A family's type catalog: the .txt file beside the family, whose first line names the type
    /// parameters ("Name##OTHER##", "Depth##LENGTH##MILLIMETERS") after an empty cell, and whose other lines give a type name and its
    /// values.
    /// </summary>
    public class TypeCatalogInfo
    {
        private const string ParameterTypeSeparator = "##";

        private readonly Document _document;
        private readonly List<string[]> _lines;

        private TypeCatalogInfo(Document document, string catalogPath, List<string[]> lines)
        {
            _document = document;
            CatalogPath = catalogPath;
            _lines = lines;
        }

        public string CatalogPath { get; }

        /// <summary>
        /// Reads the catalog and adds its types, with their values, to the family document, so that
        /// they can be edited like the family's own types.
        /// </summary>
        public static TypeCatalogInfo Load(Document document, string catalogPath)
        {
            var lines = ReadLines(catalogPath);
            var fm = document.FamilyManager;
            var parameters = ParametersOf(fm, lines[0]);

            foreach (var cells in lines.Skip(1))
            {
                fm.CurrentType = fm.Types.FirstOrDefault(t => t.Name == cells[0]) ?? fm.NewType(cells[0]);
                for (int i = 0; i < parameters.Count && i + 1 < cells.Length; i++)
                {
                    var parameter = parameters[i];
                    if (parameter?.StorageType == StorageType.Integer && int.TryParse(cells[i + 1], out int number))
                    {
                        fm.Set(parameter, number);
                    }
                    else if (parameter?.StorageType == StorageType.String)
                    {
                        fm.Set(parameter, cells[i + 1]);
                    }
                    else if (parameter != null && parameter.StorageType != StorageType.Integer && cells[i + 1].Length > 0)
                    {
                        // Lengths, areas and other values with units are given as their display text.
                        fm.SetValueString(parameter, cells[i + 1]);
                    }
                }
            }
            return new TypeCatalogInfo(document, catalogPath, lines);
        }

        /// <summary>
        /// The catalog of the document's types and their integer and text type parameter values as they
        /// are now. A catalog beside the family keeps its columns, and its other cells for the types it
        /// has.
        /// </summary>
        public static TypeCatalogInfo GenerateTypeCatalog(Document document)
        {
            var fm = document.FamilyManager;
            string catalogPath = Path.ChangeExtension(document.PathName, ".txt");
            var catalog = File.Exists(catalogPath) ? ReadLines(catalogPath) : null;
            var header = catalog?[0] ?? new[] { string.Empty }.Concat(fm.Parameters
                .Where(p => !p.IsInstance && (p.StorageType == StorageType.Integer || p.StorageType == StorageType.String))
                .Select(p => p.Definition.Name + ParameterTypeSeparator + "OTHER" + ParameterTypeSeparator)).ToArray();
            var parameters = ParametersOf(fm, header);

            var lines = new List<string[]> { header };
            foreach (FamilyType type in fm.Types)
            {
                var catalogCells = catalog?.Skip(1).FirstOrDefault(cells => cells[0] == type.Name) ?? new string[0];
                lines.Add(new[] { type.Name }
                    .Concat(parameters.Select((p, i) => p?.StorageType == StorageType.Integer ? type.AsInteger(p)?.ToString()
                        : p?.StorageType == StorageType.String ? type.AsString(p)
                        : i + 1 < catalogCells.Length ? catalogCells[i + 1] : string.Empty))
                    .ToArray());
            }
            return new TypeCatalogInfo(document, catalogPath, lines);
        }

        /// <summary>
        /// Leaves the family with the one type that a catalog family carries, named after the file; the
        /// other types live in the catalog.
        /// </summary>
        public bool AddTypeCatalogTypeAndRemoveAllOtherTypes()
        {
            var fm = _document.FamilyManager;
            string name = Path.GetFileNameWithoutExtension(_document.PathName);
            var catalogType = fm.Types.FirstOrDefault(t => t.Name == name) ?? fm.NewType(name);

            foreach (var type in fm.Types.Where(t => t != catalogType))
            {
                fm.CurrentType = type;
                fm.DeleteCurrentType();
            }
            fm.CurrentType = catalogType;
            return fm.Types.Size == 1;
        }

        public bool Export()
        {
            try
            {
                File.WriteAllLines(CatalogPath, _lines.Select(cells => string.Join(",", cells)));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static List<string[]> ReadLines(string catalogPath) =>
            File.ReadAllLines(catalogPath).Where(l => !string.IsNullOrWhiteSpace(l)).Select(Split).ToList();

        /// <summary>
        /// The family parameter of each header cell after the first, or null where the family has none.
        /// </summary>
        private static List<FamilyParameter> ParametersOf(FamilyManager fm, string[] header) =>
            header.Skip(1).Select(h => fm.get_Parameter(h.Split(new[] { ParameterTypeSeparator }, StringSplitOptions.None)[0])).ToList();

        private static string[] Split(string line) => line.Split(',').Select(c => c.Trim().Trim('"')).ToArray();
    }
}
