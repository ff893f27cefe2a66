// Stand-in for the CAD application (host): a list that makes its storage on the first item added.
using System.Collections.Generic;

namespace OblaLio.Collections
{
    public struct LazyList<T>
    {
        private List<T> items;

        public LazyList(IEnumerable<T> items)
        {
            this.items = null;
            if (items != null) this.items = new List<T>(items);
        }

        public IList<T> List
        {
            get { return this.items ?? EmptyList<T>.Default; }
        }

        public void Add(T item)
        {
            if (this.items == null) this.items = new List<T>();
            this.items.Add(item);
        }

        public bool Remove(T item)
        {
            return this.items != null && this.items.Remove(item);
        }
    }
}
