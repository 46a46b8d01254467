/*
 * Defines three fixed GUID strings that mark special entries in parameter lists: a
 * by-configuration choice, a create-new-shared-parameter choice and a calculated sort mark number.
 * It builds the ParamInfo or ParameterInfo objects that carry these GUIDs with localized captions,
 * and recognizes them again by exact string comparison.
 */
using FenveLia.BimCore.Enums;
using FenveLia.BimCore.Models.Analytics.Parameters;
using FenveLia.BimCore.Models.Parameters;
using FenveLia.ElementExtentions;
using FenveLia.Revit.Extentions.Utilities;
using static FenveLia.Revit.Extentions.Utilities.TranslationUtilities;
using StorageType = Autodesk.Revit.DB.StorageType;

namespace FenveLia.Revit.Extentions.Common.Controls.SortMarkClasses.HellperClasses
{
    public static class AdditionalCalculatedParamInfoUtils
    {
        /// <summary>
        /// The extension checks below compare uids against these strings with ordinal,
        /// case-sensitive equality, so a lowercase spelling of the same GUID would not match.
        /// </summary>
        public static string ByConfigParamGuid = "6D0E0173-3C21-4896-B996-9FB0F8EF743B";

        public static string CreateSharedParamGuid = "9F2B2CB6-2F4E-4915-B0DB-F47B31083911";

        public static string CalculatedSortMarkParamGuid = "954C61B0-1066-4FE2-89EE-4832D32C8857";

        public static ParamInfo ConstructByConfigurationParamInfo() 
            => new(ByConfigParamGuid, 
                GetText("globalCaptionParameterByConfiguration",
                    "<Select Predefined Configuration with Parameter>"));

        public static ParamInfo ConstructCreateSharedParamParamInfo() 
            => new(CreateSharedParamGuid,
                GetText("globalCaptionCreateNewSharedParameterItem",
                    "<Create New Shared Parameter>"));

        /// <summary>
        /// Uses the same caption and Uid as the ParamInfo variant above, but is marked Virtual with
        /// StorageType.None because the entry holds no value.
        /// </summary>
        public static ParameterInfo ConstructCreateSharedParamParameterInfo() 
            => new(GetText("globalCaptionCreateNewSharedParameterItem",
                       "<Create New Shared Parameter>"),
                    StorageType.None) { Virtual = true, Uid = CreateSharedParamGuid };

        /// <summary>
        /// Marks the sort mark number as a read-only integer that is calculated rather than read
        /// from an element.
        /// </summary>
        public static ParamInfo ConstructSortMarkNumberParameterData() =>
            new ParamInfo()
            {
                Uid = CalculatedSortMarkParamGuid,
                Name = GetText("globalCaptionSortMarkNumber", "Sort Mark Number"),
                Source = ParameterSource.Calculated,
                ParamStorageType = StorageType.Integer,
                IsReadOnly = true
            };

        /// <summary>
        /// A null uid returns false rather than throwing, because string equality accepts null.
        /// </summary>
        public static bool IsByConfigParam(this string uid) => uid == ByConfigParamGuid;

        public static bool IsCreateSharedParamGuid(this string uid) => uid == CreateSharedParamGuid;

        public static bool IsCalculatedSortMarkParamGuid(this string uid) => uid == CalculatedSortMarkParamGuid;
    }
}
