/*
 * Holds the details of one family type: its file path, family and type names, rename and
 * category-change flags, and its current parameter list, with an indexer that finds a parameter by
 * name. The fields are public, so callers can set them through the constructor or directly.
 */
using System.Collections.Generic;
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.SmartBrowser.Models;
using FenveLia.Utilities;
using FenveLia.Common;

namespace FenveLia.Revit.SmartBrowser.ModifyManager
{
    public class FamilyTypeInfo
    {
        /// <summary>
        /// Stays -1 until a caller assigns it, because neither constructor sets it.
        /// </summary>
        public long CategoryId = -1;
        public FamilyTypeInfo()
        {

        }

        /// <summary>
        /// fileName is stored in filePath. The list reference itself is kept, so later changes to
        /// the caller's list show up here. CategoryName and createSubcategories are left at their
        /// defaults.
        /// </summary>
        public FamilyTypeInfo(string fileName, string familyName, bool renamedFamily, string typeName,
        bool renamedType, List<ParameterData> typeParamsCurrent, bool changeCategory)
        {
            filePath = fileName;
            this.familyName = familyName;
            this.typeName = typeName;
            this.typeParamsCurrent = typeParamsCurrent;
            this.renamedFamily = renamedFamily;
            this.renamedType = renamedType;
            this.changeCategory = changeCategory;
        }

        public string filePath;

        public string typeName;

        public string familyName;

        public bool renamedFamily;

        public bool renamedType;

        public bool changeCategory;

        public bool createSubcategories;

        public string CategoryName;

        public List<ParameterData> typeParamsCurrent;

        /// <summary>
        /// Returns null when the helper reports the list as null or empty. Otherwise it returns the
        /// first parameter whose ParameterName matches exactly (case-sensitive), or null if none
        /// matches.
        /// </summary>
        public ParameterData this[string name] => CollectionUtils.IsNullOrEmptyIList(typeParamsCurrent)
        ? null
        : typeParamsCurrent.Find(x => x.ParameterName == name);

    }
}
