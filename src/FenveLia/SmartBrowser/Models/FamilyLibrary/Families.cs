using System.Collections.Generic;
using System.Xml.Serialization;
using FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Services;

namespace FenveLia.SmartBrowser.Models.FamilyLibrary
{
    /// <summary>
    /// The library index: every family file of the library with what was read from it.
    /// </summary>
    public class Families
    {
        public List<oFamily> Family { get; set; } = new List<oFamily>();
    }

    public class oFamily
    {
        public string FamilyName { get; set; }
        public string Path { get; set; }
        public string PNGPath { get; set; }
        public string DWFXPath { get; set; }
        public long CategoryID { get; set; } = -1;
        public string CategoryName { get; set; }
        public string RootFolder { get; set; }
        public string ParentFolderName { get; set; }
        public string FolderName { get; set; }
        public string DateModified { get; set; }
        public string XMLVersion { get; set; }
        public List<ParameterData> FamilyParameters { get; set; } = new List<ParameterData>();
        public List<oType> Types { get; set; } = new List<oType>();
    }

    public class oType
    {
        public string Name { get; set; }

        public string FamilyPath { get; set; }

        public List<ParameterData> Parameters { get; set; } = new List<ParameterData>();

        /// <summary>
        /// The family the type belongs to; not stored. Reading a family file and the renumberer set it.
        /// </summary>
        [XmlIgnore]
        public oFamily Family { get; set; }

        /// <summary>
        /// The type's value of the parameter: its own, else its family's; the calculated family and type
        /// name parameters give the names.
        /// </summary>
        public string GetParameterValue(ParameterData parameter)
        {
            if (parameter == null)
            {
                return null;
            }
            if (parameter.ParameterGUID == AdditionalCalculatedParameterDataUtils.CalculatedFamilyNameParamGuid)
            {
                return Family?.FamilyName;
            }
            if (parameter.ParameterGUID == AdditionalCalculatedParameterDataUtils.CalculatedTypeNameParamGuid)
            {
                return Name;
            }
            return (Parameters?.Find(p => p.Equals(parameter)) ?? Family?.FamilyParameters?.Find(p => p.Equals(parameter)))?.Value;
        }
    }
}
