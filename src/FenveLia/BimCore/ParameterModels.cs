using Autodesk.Revit.DB;
using FenveLia.BimCore.Enums;

namespace FenveLia.BimCore.Enums
{
    /// <summary>
    /// Where a parameter's value comes from.
    /// </summary>
    public enum ParameterSource { Family, Type, Instance, Calculated }
}

namespace FenveLia.BimCore.Models.Analytics.Parameters
{
    /// <summary>
    /// A parameter as the analytics lists show it.
    /// </summary>
    public class ParamInfo
    {
        public ParamInfo()
        {
        }

        public ParamInfo(string uid, string name)
        {
            Uid = uid;
            Name = name;
        }

        public string Uid { get; set; }
        public string Name { get; set; }
        public ParameterSource Source { get; set; }
        public StorageType ParamStorageType { get; set; }
        public bool IsReadOnly { get; set; }
    }
}

namespace FenveLia.BimCore.Models.Parameters
{
    /// <summary>
    /// A parameter by name and storage type; a virtual one stands for an action rather than a real
    /// parameter.
    /// </summary>
    public class ParameterInfo
    {
        public ParameterInfo(string name, StorageType storageType)
        {
            Name = name;
            StorageType = storageType;
        }

        public string Name { get; }
        public StorageType StorageType { get; }
        public bool Virtual { get; set; }
        public string Uid { get; set; }
    }
}
