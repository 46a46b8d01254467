using FenveLia.Repository.Repositories.Interfaces;
using FenveLia.Utilities.AppDomainUtils;

namespace FenveLia.SmartBrowser.DAL.Services
{
    /// <summary>
    /// Keeps one object in an XML file. A missing file loads as a new object.
    /// </summary>
    public class XmlFileRepository<T> : IRepository<T> where T : new()
    {
        private readonly string _fullPath;

        public XmlFileRepository(string fullPath)
        {
            _fullPath = fullPath;
        }

        public T Load() => (T)(ApplicationData.DeserializeXmlFromPath(typeof(T), _fullPath) ?? new T());

        public void Save(T item) => ApplicationData.SerializeXmlWithPath(item, _fullPath);
    }
}
