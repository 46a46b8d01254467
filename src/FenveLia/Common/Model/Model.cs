using System.Collections.Generic;

namespace FenveLia.Common.Model
{
    /// <summary>
    /// An element paired with the mark calculated for it; both are fixed at construction.
    /// </summary>
    public class ElementAndCalculatedNumber<T>
    {
        public ElementAndCalculatedNumber(T element, int calculatedMark)
        {
            Element = element;
            CalculatedMark = calculatedMark;
        }

        public T Element { get; }

        public int CalculatedMark { get; }
    }

    public class ElementRenumbererResult<T>
    {
        public List<T> MarkedItems { get; } = new List<T>();
    }
}
