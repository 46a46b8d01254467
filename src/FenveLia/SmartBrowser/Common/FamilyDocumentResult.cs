using Autodesk.Revit.DB;
using FenveLia.SmartBrowser.TypeCatalogUtilities;

namespace FenveLia.SmartBrowser.Common.DTO
{
    /// <summary>
    /// An opened family document, or why it could not be opened, with its type catalog if it has one.
    /// </summary>
    public class FamilyDocumentResult
    {
        public Document Doc { get; set; }

        public string ErrorMessage { get; set; }

        public TypeCatalogInfo TypeCatalogInfo { get; set; }
    }
}

namespace FenveLia.SmartBrowser.Common
{
    public interface IRenumber
    {
        void Renumber();
    }
}
