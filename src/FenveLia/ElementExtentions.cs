using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace FenveLia.ElementExtentions
{
    public static class ElementParameterExtentions
    {
        /// <summary>
        /// Looks up the parameter by its built-in enumeration value.
        /// </summary>
        public static Parameter GetParameter(this Element element, BuiltInParameter builtInParameter) => element.get_Parameter(builtInParameter);

        /// <summary>
        /// Finds a parameter by its visible name; with several of that name, Revit returns the
        /// first it finds.
        /// </summary>
        public static Parameter GetParameter(this Element element, string name) => element.LookupParameter(name);
    }
}

namespace FenveLia.ElementUtils
{
    public static class CollectorUtils
    {
        /// <summary>
        /// The document's elements of the class.
        /// </summary>
        public static List<Element> GetElementsOfCategoryClass(Document doc, Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type).ToElements().ToList();
        }
    }
}
