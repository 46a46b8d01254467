/*
 * Builds the repository for a library's index. The index is the XML file named by
 * SBGlobalConstants.LibraryFileName inside the given library folder, and it is kept through an
 * XmlFileRepository of Families.
 */
using System.IO;
using FenveLia.SmartBrowser.DAL.Services;
using FenveLia.Repository.Repositories.Interfaces;
using FenveLia.Revit.SmartBrowser;
using FenveLia.SmartBrowser.Models.FamilyLibrary;

namespace FenveLia.SmartBrowser.DAL.XmlLibraryReaders
{
    public interface IFamiliesXmlLibraryRepositoryFactory
    {
        IRepository<Families> Create(string libraryPath);
    }

    /// <summary>
    /// The library index kept as the library folder's XML file.
    /// </summary>
    public class FamiliesXmlLibraryRepositoryFactory : IFamiliesXmlLibraryRepositoryFactory
    {
        public IRepository<Families> Create(string libraryPath)
        {
            return new XmlFileRepository<Families>(Path.Combine(libraryPath, SBGlobalConstants.LibraryFileName));
        }
    }
}
