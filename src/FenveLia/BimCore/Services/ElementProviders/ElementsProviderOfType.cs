/*
 * Supplies a list of Revit elements from a document by handing a type, fixed at construction, to a
 * collector utility.
 */
using FenveLia.Common.ValueProviders.Interfaces;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace FenveLia.BimCore.Services.ElementProviders
{
    public class ElementsProviderOfType : IValueProvider<Document, List<Element>>
    {
        private Type _type;
        public ElementsProviderOfType(Type type)
        {
            _type = type;
        }
        public List<Element> Provide(Document doc)
        {
            // Each call queries the given document anew with the same stored type.
            return FenveLia.ElementUtils.CollectorUtils.GetElementsOfCategoryClass(doc, _type);
        }
    }
}
