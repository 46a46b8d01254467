using FenveLia.Repository.Repositories.Interfaces;
using FenveLia.Utilities.AppDomainUtils;

namespace FenveLia.SmartBrowser.DAL.Services
{
    /// <summary>
    /// Keeps one object in an XML file. A missing file loads as a new object.
    /// </summary>
    public class XmlFileRepository<T> : IRepository<T> where T : new()
    {
        public XmlFileRepository(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }

        public T Load() => (T)(ApplicationData.DeserializeXmlFromPath(typeof(T), FullPath) ?? new T());

        public void Save(T item) => ApplicationData.SerializeXmlWithPath(item, FullPath);
    }
}
