namespace FenveLia.Repository.Repositories.Interfaces
{
    /// <summary>
    /// Loads and saves one stored value of type T as a whole.
    /// </summary>
    public interface IRepository<T>
    {
        T Load();

        void Save(T item);
    }
}
