/*
 * Builds the parameter-list entries that stand for values the add-in works out itself, as opposed
 * to values read from a family. Each entry gets a fixed GUID that lets other code tell it apart
 * from real parameters. It also gets a localized caption with an English fallback and a storage
 * type.
 */
using Autodesk.Revit.DB;
using FenveLia.BimCore.Enums;
using FenveLia.Revit.Extentions.Common.Controls.SortMarkClasses.HellperClasses;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.SmartBrowser.Mui;

namespace FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Services
{
    /// <summary>
    /// Entries of the parameter lists that are no parameter of a family: the by-configuration target,
    /// the current mark, and the family and type names.
    /// </summary>
    public static class AdditionalCalculatedParameterDataUtils
    {
        /// <summary>
        /// Fixed identifiers of the family-name and type-name entries; the other two entries take
        /// their GUIDs from AdditionalCalculatedParamInfoUtils.
        /// </summary>
        public static string CalculatedFamilyNameParamGuid = "2B7C3E51-8A0F-4C3D-9E64-1F5A7D2C9B80";

        public static string CalculatedTypeNameParamGuid = "C4E9A1D2-63B7-4F08-A5D1-7E2B9C3F4A16";

        /// <summary>
        /// Storage type None: this entry holds no value of its own; choosing it makes the sort-mark
        /// dialog take the mark parameter from the selected configuration.
        /// </summary>
        public static ParameterData ConstructByConfigurationParameterData() =>
            Construct(AdditionalCalculatedParamInfoUtils.ByConfigParamGuid,
                SmartBrowserMui.GetString("globalCaptionParameterByConfiguration", "<Select Predefined Configuration with Parameter>"), StorageType.None);

        public static ParameterData ConstructSortMarkNumberParameterData() =>
            Construct(AdditionalCalculatedParamInfoUtils.CalculatedSortMarkParamGuid,
                SmartBrowserMui.GetString("globalCaptionSortMarkNumber", "Sort Mark Number"), StorageType.Integer);

        public static ParameterData ConstructCalculatedFamilyNameParameterData() =>
            Construct(CalculatedFamilyNameParamGuid, SmartBrowserMui.GetString("globalCaptionCalculatedFamilyName", "Family Name"), StorageType.String);

        public static ParameterData ConstructCalculatedTypeNameParameterData() =>
            Construct(CalculatedTypeNameParamGuid, SmartBrowserMui.GetString("globalCaptionCalculatedTypeName", "Type Name"), StorageType.String);

        /// <summary>
        /// All four entries share the Calculated source and are read-only; only their GUID, caption
        /// and storage type differ.
        /// </summary>
        private static ParameterData Construct(string guid, string name, StorageType storageType) =>
            new ParameterData
            {
                ParameterGUID = guid,
                ParameterName = name,
                Source = ParameterSource.Calculated,
                BuiltInStorageType = storageType,
                isReadOnly = true
            };
    }
}
