// Stand-in for the CAD application (host): a set that keeps its members in the order they were first added.
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Collections
{
    /// <summary>
    /// An insertion-ordered set: a HashSet answers membership while a List keeps first-add order
    /// for enumeration; Remove costs a linear search of that list.
    /// </summary>
    public class Set<T> : ICollection<T>
    {
        private readonly HashSet<T> members = new HashSet<T>();
        private readonly List<T> order = new List<T>();

        public int Count
        {
            get { return this.order.Count; }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return false; }
        }

        public bool Add(T item)
        {
            if (!this.members.Add(item)) return false;
            this.order.Add(item);
            return true;
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items) Add(item);
        }

        public bool Contains(T item)
        {
            return this.members.Contains(item);
        }

        public bool Remove(T item)
        {
            if (!this.members.Remove(item)) return false;
            this.order.Remove(item);
            return true;
        }

        public void Clear()
        {
            this.members.Clear();
            this.order.Clear();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.order.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.order.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
