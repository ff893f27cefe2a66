using System;
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// A read-only list whose items are made on demand by the derived class.
    /// </summary>
    /// <typeparam name="T">The type of the items.</typeparam>
    public abstract class RemoteList<T> : RemoteObject, IList<T>
    {
        /// <summary>
        /// Makes the item at an index already checked to be in range.
        /// </summary>
        protected abstract T GetItem(int index);

        /// <summary>
        /// Gets the index of an item.
        /// </summary>
        public abstract int IndexOf(T item);

        /// <summary>
        /// Gets whether the list holds an item.
        /// </summary>
        public abstract bool Contains(T item);

        /// <summary>
        /// Gets the number of items.
        /// </summary>
        public abstract int Count { get; }

        /// <summary>
        /// Enumerates the items in order.
        /// </summary>
        public abstract IEnumerator<T> GetEnumerator();

        /// <summary>
        /// Gets the item at an index.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The index is not in the list.</exception>
        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException("index");
                return GetItem(index);
            }
            set { throw ReadOnlyException; }
        }

        /// <summary>
        /// Gets <c>true</c>: the list cannot be changed through this interface.
        /// </summary>
        public bool IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Copies the items into an array, starting at an index of the array.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            Argument.ObjectIsNotNull("array", array);
            foreach (T item in this)
                array[arrayIndex++] = item;
        }

        private static Exception ReadOnlyException
        {
            get { return new NotSupportedException("Collection is read-only."); }
        }

        void IList<T>.Insert(int index, T item)
        {
            throw ReadOnlyException;
        }

        void IList<T>.RemoveAt(int index)
        {
            throw ReadOnlyException;
        }

        void ICollection<T>.Add(T item)
        {
            throw ReadOnlyException;
        }

        void ICollection<T>.Clear()
        {
            throw ReadOnlyException;
        }

        bool ICollection<T>.Remove(T item)
        {
            throw ReadOnlyException;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
