/*
 * Presents a part's custom attributes as a read-only dictionary from attribute name to
 * CustomPartProperty. Every lookup, and the Keys and Values lists, are built by enumerating. Each
 * enumeration copies the part's attribute children under read access and makes a fresh wrapper per
 * attribute, so results reflect the part at the time of the call. The mutating members throw
 * InvalidOperationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using OblaLio.Collections;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    public class CustomPartPropertyDictionary : RemoteObject, IDictionary<string, CustomPartProperty>, ICollection<KeyValuePair<string, CustomPartProperty>>, IEnumerable<KeyValuePair<string, CustomPartProperty>>, IEnumerable
    {
        internal CustomPartPropertyDictionary(OblaLio.IPart part)
        {
            this.part = part;
        }

        /// <summary>
        /// A new exception object is made for each throw, so every read-only member throws its own
        /// instance.
        /// </summary>
        private static Exception ReadOnlyException
        {
            get
            {
                return new InvalidOperationException("Collection is read-only.");
            }
        }
        void IDictionary<string, CustomPartProperty>.Add(string key, CustomPartProperty value)
        {
            throw CustomPartPropertyDictionary.ReadOnlyException;
        }
        public bool ContainsKey(string key)
        {
            CustomPartProperty customPartProperty;
            return this.TryGetValue(key, out customPartProperty);
        }

        /// <summary>
        /// Rebuilt on each access by a full enumeration, so it is a snapshot and not a live view;
        /// Values below works the same way.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                LazyList<string> lazyList = default(LazyList<string>);
                foreach (KeyValuePair<string, CustomPartProperty> current in this)
                {
                    lazyList.Add(current.Key);
                }
                return lazyList.List;
            }
        }
        bool IDictionary<string, CustomPartProperty>.Remove(string key)
        {
            throw CustomPartPropertyDictionary.ReadOnlyException;
        }

        /// <summary>
        /// A linear search over a fresh enumeration using string equality; when two attributes
        /// share a name, the first one enumerated wins. On no match, value is set through
        /// TryGetHelper.Failed and false is returned.
        /// </summary>
        public bool TryGetValue(string key, out CustomPartProperty value)
        {
            foreach (KeyValuePair<string, CustomPartProperty> current in this)
            {
                if (key == current.Key)
                {
                    value = current.Value;
                    return true;
                }
            }
            return TryGetHelper.Failed(out value);
        }

        public ICollection<CustomPartProperty> Values
        {
            get
            {
                LazyList<CustomPartProperty> lazyList = default(LazyList<CustomPartProperty>);
                foreach (KeyValuePair<string, CustomPartProperty> current in this)
                {
                    lazyList.Add(current.Value);
                }
                return lazyList.List;
            }
        }
        /// <summary>
        /// Throws KeyNotFoundException when TryGetValue finds no attribute of that name.
        /// </summary>
        public CustomPartProperty this[string key]
        {
            get
            {
                CustomPartProperty result;
                if (this.TryGetValue(key, out result))
                {
                    return result;
                }
                throw new KeyNotFoundException();
            }
        }
        CustomPartProperty IDictionary<string, CustomPartProperty>.this[string key]
        {
            get
            {
                return this[key];
            }
            set
            {
                throw CustomPartPropertyDictionary.ReadOnlyException;
            }
        }
        void ICollection<KeyValuePair<string, CustomPartProperty>>.Add(KeyValuePair<string, CustomPartProperty> item)
        {
            throw CustomPartPropertyDictionary.ReadOnlyException;
        }
        void ICollection<KeyValuePair<string, CustomPartProperty>>.Clear()
        {
            throw CustomPartPropertyDictionary.ReadOnlyException;
        }

        /// <summary>
        /// True when an attribute with the pair's key exists and item.Value is a non-null wrapper
        /// over this same part; the wrapper's own name takes no part in the test.
        /// </summary>
        public bool Contains(KeyValuePair<string, CustomPartProperty> item)
        {
            CustomPartProperty customPartProperty;
            return this.TryGetValue(item.Key, out customPartProperty) && item.Value != null && item.Value.Part == this.part;
        }
        /// <summary>
        /// Writes entries in enumeration order starting at arrayIndex; an array too short for all
        /// entries from there throws IndexOutOfRangeException after the earlier entries are
        /// written.
        /// </summary>
        public void CopyTo(KeyValuePair<string, CustomPartProperty>[] array, int arrayIndex)
        {
            foreach (KeyValuePair<string, CustomPartProperty> current in this)
            {
                array[arrayIndex++] = current;
            }
        }

        /// <summary>
        /// Counts the attribute children directly under read access without building wrappers; the
        /// field is copied to a local that the delegate captures.
        /// </summary>
        public int Count
        {
            get
            {
                var part_ = this.part; 
                return RemoteObject.Result(RemoteObject.Access.Read, UseThread.Any, () => part_.GetChildren<ICustomUserAttribute>().Count);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }
        bool ICollection<KeyValuePair<string, CustomPartProperty>>.Remove(KeyValuePair<string, CustomPartProperty> item)
        {
            throw CustomPartPropertyDictionary.ReadOnlyException;
        }

        /// <summary>
        /// The child list is copied inside the read access, and the pairs are built afterwards from
        /// that copy. Each value is a new CustomPartProperty keyed by the attribute's name, and it
        /// resolves its attribute again on use.
        /// </summary>
        public IEnumerator<KeyValuePair<string, CustomPartProperty>> GetEnumerator()
        {
            var part_ = this.part;
            return ((IEnumerable<KeyValuePair<string, CustomPartProperty>>)CollectionHelper.ToArray(RemoteObject.Result(RemoteObject.Access.Read, UseThread.Any, () => CollectionHelper.Copy(part_.GetChildren<ICustomUserAttribute>())), (ICustomUserAttribute property) => new KeyValuePair<string, CustomPartProperty>(property.Name, new CustomPartProperty(part_, property.Name)))).GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        private readonly OblaLio.IPart part;
    }

}
