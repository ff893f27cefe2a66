// Stand-in for the CAD application (host): shared empty collections that the API returns.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace OblaLio.Collections
{
    public static class EmptyCollection<T>
    {
        public static readonly ICollection<T> Default = new ReadOnlyCollection<T>(new T[0]);
    }

    public static class EmptyList<T>
    {
        public static readonly IList<T> Default = new ReadOnlyCollection<T>(new T[0]);
    }

    public static class EmptyArray<T>
    {
        public static readonly T[] Default = new T[0];
    }
}
