/*
 * Splits each value's text into alternating runs of digits and non-digits and compares the runs
 * pair by pair. Digit runs compare by numeric value; other runs compare as ordinal text, ignoring
 * case if asked.
 */
using System;
using System.Collections.Generic;

namespace FenveLia.Utilities.Comparers
{
    /// <summary>
    /// Natural order of the values' text: runs of digits compare by number, so "a2" comes before "a10".
    /// </summary>
    public class AlphanumComparatorFast<T> : IComparer<T>
    {
        private readonly StringComparison _comparison;

        public AlphanumComparatorFast(bool ignoreCase)
        {
            _comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        }

        public int Compare(T x, T y)
        {
            // Null values compare as empty text, so a null sorts with the empty string and before
            // any non-empty value.
            string s1 = x?.ToString() ?? string.Empty;
            string s2 = y?.ToString() ?? string.Empty;
            int i1 = 0, i2 = 0;

            while (i1 < s1.Length && i2 < s2.Length)
            {
                string chunk1 = NextChunk(s1, ref i1);
                string chunk2 = NextChunk(s2, ref i2);

                // Runs compare as numbers only when both start with a digit; a digit run against a
                // letter run compares as text, so "1" comes before "a".
                int result = char.IsDigit(chunk1[0]) && char.IsDigit(chunk2[0])
                    ? CompareNumbers(chunk1, chunk2)
                    : string.Compare(chunk1, chunk2, _comparison);

                if (result != 0)
                {
                    return result;
                }
            }
            // Every run compared so far was equal. The string with text left over sorts after the
            // one that ran out, so "a1" comes before "a1b".
            return (s1.Length - i1).CompareTo(s2.Length - i2);
        }

        private static string NextChunk(string s, ref int index)
        {
            int start = index;
            // A run goes on while each character is of the same kind, digit or not, as its first;
            // the loop condition keeps index inside the string.
            bool digit = char.IsDigit(s[index]);
            while (index < s.Length && char.IsDigit(s[index]) == digit)
            {
                index++;
            }
            return s.Substring(start, index - start);
        }

        private static int CompareNumbers(string n1, string n2)
        {
            n1 = n1.TrimStart('0');
            n2 = n2.TrimStart('0');
            // Leading zeros are dropped, so "a007" and "a7" compare equal. After that, a longer
            // run is the bigger number, and runs of equal length compare digit by digit, so "9" is
            // less than "10". Runs of any length work, with no integer overflow.
            return n1.Length != n2.Length ? n1.Length.CompareTo(n2.Length) : string.CompareOrdinal(n1, n2);
        }
    }
}
