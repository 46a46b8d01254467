/*
 * Null-or-empty tests where a null list or collection counts as empty, so callers need no separate
 * null check.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FenveLia.Utilities
{
    public static class CollectionUtils
    {
        public static bool IsNullOrEmptyIList(this IList list) => list == null || list.Count == 0;

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection) => collection == null || !collection.Any();
    }
}
