using System;
using System.Collections;
using System.Collections.Generic;
using OblaLio.Collections;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A document collection of custom properties.
    /// </summary>
    public class CustomPropertyDictionary : RemoteObject, IDictionary<string, CustomProperty>
    {
        readonly IDocument doc;
        internal CustomPropertyDictionary(IDocument doc)
        {
            this.doc = doc;
        }

        static Exception ReadOnlyException
        {
            get
            {
                return new InvalidOperationException("Collection is read-only.");
            }
        }

        void IDictionary<string, CustomProperty>.Add(string key, CustomProperty value)
        {
            throw ReadOnlyException;
        }

        public bool ContainsKey(string key)
        {
            CustomProperty prop;
            // Linear in the number of properties, because it enumerates.
            return TryGetValue(key, out prop);
        }
        /// <summary>
        /// The custom property names in the document.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                LazyList<string> list = new LazyList<string>();
                foreach (KeyValuePair<string, CustomProperty> item in this)
                {
                    list.Add(item.Key);
                }
                return list.List;
            }
        }
      
        bool IDictionary<string, CustomProperty>.Remove(string key)
        {
            throw ReadOnlyException;
        }
        /// <summary>
        /// Gets the custom property with the specified name.
        /// </summary>
        /// <param name="key">The name of the custom property.</param>
        /// <param name="value">If a matching property is found, this gets a reference to the property; 
        /// otherwise, it is set to null.</param>
        /// <returns>True if a matching property is found; otherwise, false.</returns>
        public bool TryGetValue(string key, out CustomProperty value)
        {
            foreach (KeyValuePair<string, CustomProperty> item in this)
            {
                // Ordinal, case-sensitive comparison; a null key matches nothing.
                if (key == item.Key)
                {
                    value = item.Value;
                    return true;
                }
            }
            // Sets value to null and returns false when no name matches.
            return TryGetHelper.Failed(out value);
        }
        /// <summary>
        /// The collection of custom properties.
        /// </summary>
        public ICollection<CustomProperty> Values
        {
            get
            {
                LazyList<CustomProperty> list = new LazyList<CustomProperty>();
                foreach (KeyValuePair<string, CustomProperty> item in this)
                {
                    list.Add(item.Value);
                }
                return list.List;
            }
        }
        /// <summary>
        /// Gets the custom property with the specified name.
        /// </summary>
        /// <param name="key">Custom property name.</param>
        /// <returns>Matching custom property.</returns>
        public CustomProperty this[string key]
        {
            get
            {
                CustomProperty value;
                if (!this.TryGetValue(key, out value))
                {
                    throw new KeyNotFoundException();
                }
                return value;
            }
        }

        CustomProperty IDictionary<string, CustomProperty>.this[string key]
        {
            get
            {
                return this[key];
            }
            set
            {
                throw ReadOnlyException;
            }
        }

        void ICollection<KeyValuePair<string, CustomProperty>>.Add(KeyValuePair<string, CustomProperty> item)
        {
            throw ReadOnlyException;
        }

        void ICollection<KeyValuePair<string, CustomProperty>>.Clear()
        {
            throw ReadOnlyException;
        }

        public bool Contains(KeyValuePair<string, CustomProperty> item)
        {
            // Throws NotSupportedException instead of searching, so LINQ or callers using Contains
            // on pairs fail.
            throw new NotSupportedException();
        }

        public void CopyTo(KeyValuePair<string, CustomProperty>[] array, int arrayIndex)
        {
            // No bounds check; too small an array throws IndexOutOfRangeException partway, after
            // some items have been written.
            foreach (KeyValuePair<string, CustomProperty> item in this)
            {
                array[arrayIndex++] = item;
            }
        }

        public int Count
        {
            get
            {
                // Counts at the moment of the call; a later enumeration may see a different
                // number.
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return doc.CustomProperties.Properties.Count;
                });
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        bool ICollection<KeyValuePair<string, CustomProperty>>.Remove(KeyValuePair<string, CustomProperty> item)
        {
            throw ReadOnlyException;
        }

        public IEnumerator<KeyValuePair<string, CustomProperty>> GetEnumerator()
        {
            // The list is copied under read access so enumeration continues safely if properties
            // change; handles are made outside that access.
            ICollection<CustomDocumentProperty> properties = Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
            {
                return CollectionHelper.Copy(doc.CustomProperties.Properties);
            });
            foreach (CustomDocumentProperty property in properties)
            {
                yield return new KeyValuePair<string, CustomProperty>(property.Name, new CustomProperty(doc, property.Id));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
