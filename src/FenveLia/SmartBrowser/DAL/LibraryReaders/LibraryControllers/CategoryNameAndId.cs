/*
 * Pairs a category name with a numeric id; equality and hashing use only the id, so entries
 * differing just in name count as equal in sets and dictionaries.
 */
using System;

namespace FenveLia.SmartBrowser.DAL.LibraryReaders.LibraryControllers
{
    public class CategoryNameAndId : IEquatable<CategoryNameAndId>
    {

        public string Name { get; set; }
        public long Id { get; set; } = -1;
        public CategoryNameAndId(string name, long id)
        {
            Name = name;
            Id = id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CategoryNameAndId);
        }

        public bool Equals(CategoryNameAndId other)
        {
            // A null other yields a null long?, which never equals Id, so the result is false.
            return Id == other?.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
