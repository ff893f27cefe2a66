// Stand-in for the CAD application (host): extension forms of the host's collection helpers that the scripting API calls.
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Collections
{
    public static class CollectionExtensions
    {
        // The members that are of type T, in their order.
        public static ICollection<T> Filter<T>(this IEnumerable collection)
        {
            var result = new List<T>();
            foreach (object item in collection)
            {
                if (item is T)
                    result.Add((T)item);
            }
            return result;
        }

        public static T GetFirstMember<T>(this IEnumerable<T> collection)
        {
            return CollectionHelper.GetFirstMember(collection);
        }

        public static T GetLastMember<T>(this IEnumerable<T> collection)
        {
            var list = new List<T>(collection);
            if (list.Count == 0)
                throw new System.ArgumentException("The collection is empty.", "collection");
            return list[list.Count - 1];
        }

        public static List<T> ToList<T>(this ICollection<T> collection)
        {
            return new List<T>(collection);
        }

        // A list of the one item.
        public static List<T> List<T>(this T item)
        {
            return new List<T> { item };
        }
    }
}
