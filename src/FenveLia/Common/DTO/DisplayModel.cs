namespace FenveLia.Common.DTO
{
    /// <summary>
    /// A value with the id and name under which a list shows it.
    /// </summary>
    public class DisplayModel<T>
    {
        public DisplayModel(string id, string name, T value)
        {
            Id = id;
            Name = name;
            Value = value;
        }

        public string Id { get; }

        public string Name { get; }

        public T Value { get; }

        public override string ToString() => Name;
    }
}
