using System.Threading.Tasks;
using FenveLia.Repository.Repositories.Interfaces;
using FenveLia.SmartBrowser.Models.FamilyLibrary;

namespace FenveLia.Revit.SmartBrowser
{
    /// <summary>
    /// Sorts and marks the families of a library category in their files.
    /// </summary>
    public interface ILibraryElementsNumbererAsync
    {
        Task<bool> RenumberLibraryElements(IRepository<Families> libRepository, Families lib);
    }
}
