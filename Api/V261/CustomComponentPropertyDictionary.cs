/*
 * Presents the custom user attributes that are children of an internal component as a read-only
 * dictionary from attribute name to CustomComponentProperty. GetEnumerator copies the children
 * under read access and builds a fresh property wrapper for each name, and every lookup, including
 * TryGetValue, ContainsKey, the indexer, Keys and Values, runs over that enumeration. Each call
 * therefore reflects the component's attributes at that moment and costs a linear scan. The
 * mutating interface members throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;

namespace OblaLio.Api.V261
{
    using OblaLio;
    using OblaLio.Collections;
    using OblaLio.Api.V4;

    public class CustomComponentPropertyDictionary : RemoteObject, IDictionary<string, CustomComponentProperty>
    {
        private readonly OblaLio.IComponent component;

        internal CustomComponentPropertyDictionary(OblaLio.IComponent component)
        {
            this.component = component;
        }

        private static Exception ReadOnlyException
        {
            get { return new InvalidOperationException("Collection is read-only."); }
        }

        void IDictionary<string, CustomComponentProperty>.Add(string key, CustomComponentProperty value)
        {
            throw ReadOnlyException;
        }

        public bool ContainsKey(string key)
        {
            CustomComponentProperty temp;
            // temp is discarded; containment is decided by the scan in TryGetValue.
            return this.TryGetValue(key, out temp);
        }

        public ICollection<string> Keys
        {
            get
            {
                // Built from a single enumeration at the time of the call, in enumeration order;
                // Values below does the same for the property wrappers.
                LazyList<string> builder = new LazyList<string>();
                foreach (KeyValuePair<string, CustomComponentProperty> current in this)
                {
                    builder.Add(current.Key);
                }
                return builder.List;
            }
        }

        bool IDictionary<string, CustomComponentProperty>.Remove(string key)
        {
            throw ReadOnlyException;
        }

        public bool TryGetValue(string key, out CustomComponentProperty value)
        {
            foreach (KeyValuePair<string, CustomComponentProperty> entry in this)
            {
                // string == compares ordinally and case-sensitively; if two attributes share a
                // name, the first in enumeration order is returned.
                if (key == entry.Key)
                {
                    value = entry.Value;
                    return true;
                }
            }
            return TryGetHelper.Failed<CustomComponentProperty>(out value);
        }

        public ICollection<CustomComponentProperty> Values
        {
            get
            {
                LazyList<CustomComponentProperty> builder = new LazyList<CustomComponentProperty>();
                foreach (KeyValuePair<string, CustomComponentProperty> entry in this)
                {
                    builder.Add(entry.Value);
                }
                return builder.List;
            }
        }

        public CustomComponentProperty this[string key]
        {
            get
            {
                CustomComponentProperty value;
                if (TryGetValue(key, out value))
                {
                    return value;
                }
                // Unlike TryGetValue, a missing key here throws KeyNotFoundException; the public
                // indexer has no setter, and the explicit IDictionary setter below throws.
                throw new KeyNotFoundException();
            }
        }

        CustomComponentProperty IDictionary<string, CustomComponentProperty>.this[string key]
        {
            get { return this[key]; }
            set { throw ReadOnlyException; }
        }

        void ICollection<KeyValuePair<string, CustomComponentProperty>>.Add(KeyValuePair<string, CustomComponentProperty> item)
        {
            throw ReadOnlyException;
        }

        void ICollection<KeyValuePair<string, CustomComponentProperty>>.Clear()
        {
            throw ReadOnlyException;
        }

        public bool Contains(KeyValuePair<string, CustomComponentProperty> item)
        {
            // Only the key is compared and item.Value is ignored, so any pair whose name exists
            // counts as contained.
            return ContainsKey(item.Key);
        }

        public void CopyTo(KeyValuePair<string, CustomComponentProperty>[] array, int arrayIndex)
        {
            foreach (var entry in this)
            {
                // Copies entries in enumeration order, writing the first at arrayIndex and
                // advancing one slot per entry.
                array[arrayIndex++] = entry;
            }
        }

        public int Count
        {
            // Counts the children directly under read access on any thread, without building the
            // property wrappers.
            get { return Result(Access.Read, UseThread.Any, delegate { return component.GetChildren<ICustomUserAttribute>().Count; }); }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        bool ICollection<KeyValuePair<string, CustomComponentProperty>>.Remove(KeyValuePair<string, CustomComponentProperty> item)
        {
            throw ReadOnlyException;
        }

        public IEnumerator<KeyValuePair<string, CustomComponentProperty>> GetEnumerator()
        {
            // The children are copied inside the read-access delegate and the pairs are built
            // outside it; each value is a new CustomComponentProperty holding the component and
            // the attribute name, not the attribute object.
            return ((IEnumerable<KeyValuePair<string, CustomComponentProperty>>)CollectionHelper.ToArray(
                Result(Access.Read, UseThread.Any, delegate { return CollectionHelper.Copy(component.GetChildren<ICustomUserAttribute>()); }),
                property => new KeyValuePair<string, CustomComponentProperty>(property.Name, new CustomComponentProperty(this.component, property.Name)))).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
