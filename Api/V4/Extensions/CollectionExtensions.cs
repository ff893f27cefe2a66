using System;
using System.Collections.Generic;

namespace OblaLio.Api.V4.Extensions
{
    /// <summary>
    /// Extension forms of the collection helpers, for call sites written as member calls.
    /// </summary>
    internal static class CollectionExtensions
    {
        public static ICollection<TOutput> ConvertAll<TInput, TOutput>(this ICollection<TInput> source, Converter<TInput, TOutput> converter)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(source, converter);
        }

        public static IList<TOutput> ConvertAll<TInput, TOutput>(this IList<TInput> source, Converter<TInput, TOutput> converter)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(source, converter);
        }

        /// <summary>
        /// The members that match, in their order.
        /// </summary>
        public static ICollection<T> Filter<T>(this ICollection<T> source, Predicate<T> match)
        {
            List<T> result = new List<T>();
            foreach (T item in source)
            {
                if (match(item))
                    result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// The first member in enumeration order, or the default value when there is none.
        /// </summary>
        public static T GetFirstMember<T>(this ICollection<T> source)
        {
            foreach (T item in source)
                return item;
            return default(T);
        }
    }
}
