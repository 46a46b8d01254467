using System;
using Autodesk.Revit.DB;
using FenveLia.BimCore.Enums;

namespace FenveLia.SmartBrowser.Models.FamilyLibrary
{
    /// <summary>
    /// A parameter of a library family or type, with the value it held when the family was read. Two
    /// entries are the same parameter when their ParameterGUID is equal, whatever their values.
    /// </summary>
    public class ParameterData : IEquatable<ParameterData>
    {
        public string ParameterGUID { get; set; }

        public string ParameterName { get; set; }

        public ParameterSource Source { get; set; }

        public string NameSource => Source == ParameterSource.Calculated ? ParameterName : $"{ParameterName} [{Source}]";

        public StorageType BuiltInStorageType { get; set; }

        public BuiltInParameter BuiltInParam { get; set; } = BuiltInParameter.INVALID;

        public bool IsFamilyParameter { get; set; }

        public bool isReadOnly { get; set; }

        public string Formula { get; set; }

        public string Value { get; set; }

        public override bool Equals(object obj) => Equals(obj as ParameterData);

        public bool Equals(ParameterData other) => other != null && ParameterGUID == other.ParameterGUID;

        public override int GetHashCode() => ParameterGUID?.GetHashCode() ?? 0;
    }
}
