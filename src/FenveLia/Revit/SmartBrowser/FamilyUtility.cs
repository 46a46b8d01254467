using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using FenveLia.BimCore.Enums;
using FenveLia.Revit.SmartBrowser.LoggerUtilities;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.SmartBrowser.TypeCatalogUtilities;

namespace FenveLia.Revit.SmartBrowser
{
    /// <summary>
    /// Reads a family file through the host into a library entry.
    /// </summary>
    public class FamilyUtility
    {
        private readonly UIApplication _uiApp;

        public FamilyUtility(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        /// <summary>
        /// Builds the library entry of the family: its category, its own parameters and each type with
        /// its parameter values (values with units as their display text). document is the family's open
        /// document, or null to open familyPath; readTypeCatalog adds the types of a .txt catalog beside
        /// the file. On failure error is set and null returned.
        /// </summary>
        public oFamily AnalizeFamily(string familyPath, ref bool error, bool keepDocumentOpen, Document document, bool readTypeCatalog, string pngPath, string dwfxPath)
        {
            try
            {
                var doc = document ?? _uiApp.Application.OpenDocumentFile(familyPath);

                string catalogPath = Path.ChangeExtension(familyPath, ".txt");
                if (readTypeCatalog && File.Exists(catalogPath))
                {
                    TypeCatalogInfo.Load(doc, catalogPath);
                }

                var family = new oFamily
                {
                    FamilyName = Path.GetFileNameWithoutExtension(familyPath),
                    Path = familyPath,
                    PNGPath = pngPath,
                    DWFXPath = dwfxPath,
                    CategoryID = doc.OwnerFamily.FamilyCategory?.Id.Value ?? -1,
                    CategoryName = doc.OwnerFamily.FamilyCategory?.Name,
                    DateModified = File.GetLastWriteTime(familyPath).ToString(),
                    XMLVersion = SBGlobalConstants.XML_Version,
                    FamilyParameters = doc.OwnerFamily.Parameters.Select(p => new ParameterData
                    {
                        ParameterGUID = ParameterId(p.Definition, ParameterSource.Family),
                        ParameterName = p.Definition.Name,
                        Source = ParameterSource.Family,
                        BuiltInStorageType = p.StorageType,
                        BuiltInParam = p.Definition.BuiltInParameter,
                        IsFamilyParameter = true,
                        isReadOnly = p.IsReadOnly,
                        Value = !p.HasValue ? null : p.StorageType == StorageType.Integer ? p.AsInteger().ToString()
                            : p.StorageType == StorageType.String ? p.AsString() : p.AsValueString()
                    }).ToList()
                };

                var fm = doc.FamilyManager;
                foreach (FamilyType type in fm.Types)
                {
                    family.Types.Add(new oType
                    {
                        Name = type.Name,
                        FamilyPath = familyPath,
                        Family = family,
                        Parameters = fm.Parameters.Select(p => new ParameterData
                        {
                            ParameterGUID = ParameterId(p.Definition, p.IsInstance ? ParameterSource.Instance : ParameterSource.Type),
                            ParameterName = p.Definition.Name,
                            Source = p.IsInstance ? ParameterSource.Instance : ParameterSource.Type,
                            BuiltInStorageType = p.StorageType,
                            BuiltInParam = p.Definition.BuiltInParameter,
                            isReadOnly = p.IsReadOnly,
                            Formula = p.Formula,
                            Value = p.StorageType == StorageType.Integer ? type.AsInteger(p)?.ToString()
                                : p.StorageType == StorageType.String ? type.AsString(p) : type.AsValueString(p)
                        }).ToList()
                    });
                }

                if (!keepDocumentOpen)
                {
                    doc.Close(false);
                }
                return family;
            }
            catch (Exception ex)
            {
                error = true;
                ex.WriteToLogFile();
                return null;
            }
        }

        /// <summary>
        /// The same parameter of different families gets the same id: its built-in parameter, else its
        /// source and name.
        /// </summary>
        private static string ParameterId(Definition definition, ParameterSource source) =>
            definition.BuiltInParameter != BuiltInParameter.INVALID ? definition.BuiltInParameter.ToString() : source + ":" + definition.Name;
    }
}
