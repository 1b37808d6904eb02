/*
 * Stable sort: each element is paired with its original index, and ties are broken by that index,
 * so equal elements keep their order.
 */
using System;
using System.Collections.Generic;

public static class SortExtensions
{
    public static void SortList<T>(this List<T> val, Comparison<T> cmp)
    {
        var ary = val.ToArray();
        ary.SortArray(cmp);
        val.Clear();
        val.AddRange(ary);
    }

    public static void SortArray<T>(this T[] self, Comparison<T> cmp)
    {
        var ary = new KeyValuePair<int, T>[self.Length];
        for (var i = 0; i < self.Length; ++i)
            ary[i] = new KeyValuePair<int, T>(i, self[i]);

        // Array.Sort moves self's items together with their keys.
        Array.Sort(ary, self, new StableComparer<T>(cmp));
    }

    private sealed class StableComparer<T> : IComparer<KeyValuePair<int, T>>
    {
        private readonly Comparison<T> comparison;

        public StableComparer(Comparison<T> comparison)
        {
            this.comparison = comparison;
        }

        public int Compare(KeyValuePair<int, T> a, KeyValuePair<int, T> b)
        {
            var result = comparison(a.Value, b.Value);
            // Equal elements at index 2 and 5 compare as 2 before 5.
            return result == 0 ? a.Key.CompareTo(b.Key) : result;
        }
    }
}
