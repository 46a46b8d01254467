using System;
using System.IO;
using FenveLia.Revit.SmartBrowser;
using FenveLia.SmartBrowser.Common.DTO;
using FenveLia.SmartBrowser.TypeCatalogUtilities;
using FenveLia.Utilities;

namespace FenveLia.SmartBrowser.DAL.FamilyManagers
{
    public class FamilyRfaDocumentProvider
    {
        private readonly DocumentContainer _docH;

        public FamilyRfaDocumentProvider(DocumentContainer docH)
        {
            _docH = docH;
        }

        /// <summary>
        /// Opens the family through the host. A type catalog beside the file adds its types to the
        /// document. Failures come back as ErrorMessage.
        /// </summary>
        public FamilyDocumentResult Open(string path)
        {
            var result = new FamilyDocumentResult();
            try
            {
                result.Doc = _docH.UiApp.Application.OpenDocumentFile(path);

                string catalogPath = Path.ChangeExtension(path, ".txt");
                if (InputOutputUtilities.FileExists(catalogPath))
                {
                    result.TypeCatalogInfo = TypeCatalogInfo.Load(result.Doc, catalogPath);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
    }
}
