// Stand-in for the CAD application (host): plain list helpers that the API calls.
using System;
using System.Collections.Generic;

namespace OblaLio.Collections
{
    /// <summary>
    /// Helpers that build new List&lt;T&gt; copies; ConvertAll and DownCast return null for a null
    /// list, and the overloads that cast throw InvalidCastException on an item of the wrong type.
    /// </summary>
    public static class ListHelper
    {
        // A list of the items given.
        public static List<T> List<T>(params T[] items)
        {
            return new List<T>(items);
        }

        // The last item of a list.
        public static T GetTail<T>(this IList<T> list)
        {
            if (list == null) throw new ArgumentNullException("list");
            if (list.Count == 0) throw new ArgumentException("The list is empty.", "list");
            return list[list.Count - 1];
        }

        public static IList<TOutput> ConvertAll<TInput, TOutput>(IList<TInput> list, Converter<TInput, TOutput> converter)
        {
            if (list == null) return null;
            if (converter == null) throw new ArgumentNullException("converter");
            var result = new List<TOutput>(list.Count);
            foreach (TInput item in list) result.Add(converter(item));
            return result;
        }

        public static IList<TOutput> ConvertAll<TInput, TOutput>(IList<TInput> list)
        {
            if (list == null) return null;
            var result = new List<TOutput>(list.Count);
            foreach (TInput item in list) result.Add((TOutput)(object)item);
            return result;
        }

        public static IList<T> Create<T>(params T[] items)
        {
            if (items == null) throw new ArgumentNullException("items");
            return new List<T>(items);
        }

        public static IList<TOutput> DownCast<TInput, TOutput>(IList<TInput> list)
        {
            if (list == null) return null;
            var result = new List<TOutput>(list.Count);
            foreach (TInput item in list) result.Add((TOutput)(object)item);
            return result;
        }
    }
}
