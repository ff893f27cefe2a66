// Stand-in for the CAD application (host): plain collection helpers that the API calls.
using System;
using System.Collections.Generic;

namespace OblaLio.Collections
{
    /// <summary>
    /// Static helpers that copy, convert, filter and query sequences, each building a new
    /// List&lt;T&gt; except AsReadOnly, which wraps the list it is given. A null source gives null
    /// from ConvertAll and Copy but throws from most of the others. The ConvertAll overload without
    /// a converter casts each item through object, so an item of the wrong type throws
    /// InvalidCastException, while Filter skips such items. TryGetSingleMember stops at the second
    /// item, and GetSingleMember throws whenever it returns false.
    /// </summary>
    public static class CollectionHelper
    {
        public static ICollection<TOutput> ConvertAll<TInput, TOutput>(ICollection<TInput> collection, Converter<TInput, TOutput> converter)
        {
            if (collection == null) return null;
            if (converter == null) throw new ArgumentNullException("converter");
            var result = new List<TOutput>(collection.Count);
            foreach (TInput item in collection) result.Add(converter(item));
            return result;
        }

        public static ICollection<TOutput> ConvertAll<TInput, TOutput>(ICollection<TInput> collection)
        {
            if (collection == null) return null;
            var result = new List<TOutput>(collection.Count);
            foreach (TInput item in collection) result.Add((TOutput)(object)item);
            return result;
        }

        public static ICollection<T> Copy<T>(IEnumerable<T> collection)
        {
            if (collection == null) return null;
            return new List<T>(collection);
        }

        public static ICollection<T> Create<T>(params T[] items)
        {
            if (items == null) throw new ArgumentNullException("items");
            return new List<T>(items);
        }

        public static ICollection<T> Create<T>(IEnumerable<T> items)
        {
            if (items == null) throw new ArgumentNullException("items");
            return new List<T>(items);
        }

        public static ICollection<TOutput> Filter<TInput, TOutput>(IEnumerable<TInput> collection)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            var result = new List<TOutput>();
            foreach (TInput item in collection)
            {
                if (item is TOutput) result.Add((TOutput)(object)item);
            }
            return result;
        }

        public static T GetFirstMember<T>(IEnumerable<T> collection)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            foreach (T item in collection) return item;
            throw new ArgumentException("The collection is empty.", "collection");
        }

        public static T GetSingleMember<T>(IEnumerable<T> collection)
        {
            T member;
            if (!TryGetSingleMember(collection, out member))
                throw new ArgumentException("The collection does not hold exactly one member.", "collection");
            return member;
        }

        public static bool TryGetSingleMember<T>(IEnumerable<T> collection, out T member)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            member = default(T);
            int count = 0;
            foreach (T item in collection)
            {
                if (++count > 1)
                {
                    member = default(T);
                    return false;
                }
                member = item;
            }
            return count == 1;
        }

        public static ICollection<T> AsReadOnly<T>(IList<T> items)
        {
            return new System.Collections.ObjectModel.ReadOnlyCollection<T>(items);
        }

        // The one value that every item with a non-null value gives; false when none does or two differ.
        public static bool TryGetCommonNonNullValue<TItem, TValue>(IEnumerable<TItem> items, Func<TItem, TValue> getValue, out TValue value) where TValue : class
        {
            if (items == null) throw new ArgumentNullException("items");
            value = null;
            foreach (TItem item in items)
            {
                TValue itemValue = getValue(item);
                if (itemValue == null)
                    continue;
                if (value != null && !Equals(value, itemValue))
                {
                    value = null;
                    return false;
                }
                value = itemValue;
            }
            return value != null;
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
                collection.Add(item);
        }

        public static T[] ToArray<T>(IEnumerable<T> collection)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            return new List<T>(collection).ToArray();
        }

        public static TOutput[] ToArray<TInput, TOutput>(this IEnumerable<TInput> collection, Converter<TInput, TOutput> converter)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            if (converter == null) throw new ArgumentNullException("converter");
            var result = new List<TOutput>();
            foreach (TInput item in collection) result.Add(converter(item));
            return result.ToArray();
        }
    }
}
