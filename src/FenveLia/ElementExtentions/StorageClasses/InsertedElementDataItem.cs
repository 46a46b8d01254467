using Autodesk.Revit.DB;

namespace FenveLia.ElementExtentions.StorageClasses
{
    /// <summary>
    /// An element inserted for another one.
    /// </summary>
    public class InsertedElementDataItem
    {
        public Element RelatedElement;

        public Element InsertedElement;
    }
}

namespace FenveLia.ElementExtentions.StorageClasses.CNC.DataClasses
{
    public enum CncCommand { None }
}
