namespace OblaLio.Api.V4
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Linq = System.Linq;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Geometry;
    using OblaLio.Collections;
    
    /// <summary>Contains information that can be used to resolve a <see cref="T:OblaLio.Api.V4.DocObject" />.</summary>
    /// <typeparam name="TDocObject">The type of <see cref="T:OblaLio.Api.V4.DocObject" />.</typeparam>
    /// <remarks>
    /// <para>Monikers can be used to resolve a <see cref="T:OblaLio.Api.V4.DocObject" />, or its survivors, in the same or a different <see cref="T:OblaLio.Api.V4.Document" />.</para>
    /// </remarks>
    [Serializable()]
    public struct Moniker<TDocObject> : IEquatable<Moniker<TDocObject>> where TDocObject : class, IDocObject
    {
        /// <summary>
        /// A default struct has a null subject, which is how Null and an unassociated moniker are
        /// represented.
        /// </summary>
        private readonly IMoniker subject;
        
        private Moniker(IMoniker subject)
        {
            this.subject = subject;
        }
        
        private IMoniker Subject
        {
            get { return Unwrap("this", this); }
        }
        
        internal static Moniker<TDocObject> Wrap(IMoniker subject)
        {
            return new Moniker<TDocObject>(subject);
        }
        
        internal static ICollection<Moniker<TDocObject>> Wrap(ICollection<IMoniker> subjects)
        {
            return CollectionHelper.ConvertAll<IMoniker, Moniker<TDocObject>>(subjects, Wrap);
        }
        
        internal static IList<Moniker<TDocObject>> Wrap(IList<IMoniker> subjects)
        {
            return ListHelper.ConvertAll<IMoniker, Moniker<TDocObject>>(subjects, Wrap);
        }
        
        internal static IMoniker Unwrap(string argName, Moniker<TDocObject> wrapper)
        {
            // No null check is made here, so Subject may be null and callers have to handle that.
            return wrapper.subject;
        }
        
        internal static ICollection<IMoniker> Unwrap(string argName, ICollection<Moniker<TDocObject>> wrappers)
        {
            return CollectionHelper.ConvertAll<Moniker<TDocObject>, IMoniker>(wrappers, delegate(Moniker<TDocObject> wrapper) { return Unwrap(argName, wrapper); });
        }
        
        internal static IList<IMoniker> Unwrap(string argName, IList<Moniker<TDocObject>> wrappers)
        {
            return ListHelper.ConvertAll<Moniker<TDocObject>, IMoniker>(wrappers, delegate(Moniker<TDocObject> wrapper) { return Unwrap(argName, wrapper); });
        }
        
        /// <summary>Indicates whether two moniker objects are equal.</summary>
        /// <returns>true if the monikers are equal; false otherwise.</returns>
        public static bool operator ==(Moniker<TDocObject> a, Moniker<TDocObject> b)
        {
            // A null subject is checked first, so Null equals Null and never equals a set moniker.
            IMoniker subjectA = a.Subject;
            IMoniker subjectB = b.Subject;
            bool isNullA = object.ReferenceEquals(subjectA, null);
            bool isNullB = object.ReferenceEquals(subjectB, null);
            if (isNullA && isNullB)
            { 
                return true;
            }
            if (isNullA || isNullB)
            { 
                return false;
            }
            return subjectA.Equals(subjectB);
        }
        
        /// <summary>Indicates whether two moniker objects are not equal.</summary>
        /// <returns>true if the monikers are not equal; false if the monikers are equal.</returns>
        public static bool operator !=(Moniker<TDocObject> a, Moniker<TDocObject> b)
        {
            return !(a == b);
        }
        
        /// <summary>Indicates whether the specified moniker object is equal to this one.</summary>
        public bool Equals(Moniker<TDocObject> other)
        {
            return this == other;
        }
        
        /// <summary>Indicates whether the specified moniker object is equal to this one.</summary>
        public override bool Equals(object obj)
        {
            // A boxed moniker with another TDocObject type is not equal, even if the subjects
            // match.
            return (obj is Moniker<TDocObject>) && this == (Moniker<TDocObject>)obj;
        }
        
        /// <summary>Returns the hash code of this object.</summary>
        public override int GetHashCode()
        {
            // On Null the subject is null and the hash code is zero, so Null can be used as a
            // key in hash-based collections.
            IMoniker subject = Subject;
            return object.ReferenceEquals(subject, null) ? 0 : subject.GetHashCode();
        }
        
        internal static Moniker<TDocObject> GetMoniker(IEvaluation subject)
        {
            // A null evaluation gives Null, so objects that are missing still produce a moniker
            // value.
            if (subject == null)
            { 
                return Null;
            }
            // The cast requires the evaluation to implement IHasMoniker; otherwise
            // InvalidCastException is thrown.
            return Wrap((IMoniker)((IHasMoniker<IEvaluation>)subject).Moniker);
        }
        
        /// <summary>Resolves the object associated with the monikers in a specific document.</summary>
        /// <param name="doc">The document.</param>
        /// <exception cref="T:System.ArgumentNullException">doc is null.</exception>
        /// <exception cref="T:System.InvalidOperationException">The moniker cannot be resolved.</exception>
        /// <returns>The resolved object.</returns>
        /// <remarks>
        /// <para>If the moniker cannot be resolved, then an exception will be thrown. To avoid exceptions, first use <see cref="M:OblaLio.Api.V4.Moniker`1.ResolveSurvivors(OblaLio.Api.V4.Document)" />, which will return an empty collection if the moniker does not resolve.</para>
        /// </remarks>
        public TDocObject Resolve(Document doc)
        {
            // The null check comes first so a null document gives ArgumentNullException, not a
            // failure inside Resolve.
            Argument.ObjectIsNotNull("doc", doc);
            return doc.Resolve<TDocObject>(this);
        }
        
        /// <summary>Resolves the collection of objects associated with the monikers in a specific document.</summary>
        /// <param name="doc">The document.</param>
        /// <exception cref="T:System.ArgumentNullException">doc is null.</exception>
        /// <returns>The collection of resolved objects.</returns>
        /// <remarks>
        /// <para>If the moniker cannot be resolved, an empty collection will be returned.</para>
        /// </remarks>
        public ICollection<TDocObject> ResolveSurvivors(Document doc)
        {
            Argument.ObjectIsNotNull("doc", doc);
            return doc.ResolveSurvivors<TDocObject>(this);
        }
        
        /// <summary>Converts a moniker to a string representation, which can be later reconstructed using <see cref="M:OblaLio.Api.V4.Moniker`1.FromString(System.String)" />.</summary>
        /// <returns>A string representation of the moniker.</returns>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            // Leaving out the XML declaration keeps the string to just the element, which
            // FromString loads back.
            settings.OmitXmlDeclaration = true;
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stringBuilder, settings))
            {
                XmlFieldSerializer serializer = new XmlFieldSerializer();
                // The element name is fixed, and strings stored earlier depend on it staying the
                // same.
                serializer.SerializeSingleObject(Subject, "SnippetV1", writer);
            }
            return stringBuilder.ToString();
        }
        
        /// <summary>Converts a moniker from its string representation.</summary>
        /// <param name="monikerString">The string representation of the moniker.</param>
        /// <exception cref="T:System.ArgumentException">monikerString is not a valid moniker string.</exception>
        /// <returns>The reconstructed moniker.</returns>
        public static Moniker<TDocObject> FromString(string monikerString)
        {
            // Null or empty input gives Null rather than an exception, so an unset stored value
            // reads back as an unassociated moniker.
            if (string.IsNullOrEmpty(monikerString))
            {
                return Moniker<TDocObject>.Null;
            }
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            try
            {
                xmlDocument.LoadXml(monikerString);
            }
            catch (System.Xml.XmlException)
            {
                // Malformed XML, a missing root and serializer failures all surface as the same
                // ArgumentException.
                throw InvalidMonikerString;
            }
            System.Xml.XmlElement rootElement = xmlDocument.DocumentElement;
            if (rootElement == null)
            {
                throw InvalidMonikerString;
            }
            try
            {
                XmlFieldSerializer serializer = new XmlFieldSerializer();
                IMoniker subject = serializer.CreateObject<IMoniker>(rootElement);
                return Wrap(subject);
            }
            catch (XmlSerializerException)
            {
                throw InvalidMonikerString;
            }
        }
        
        /// <summary>
        /// Each read creates a fresh exception, so each throw gets its own stack trace.
        /// </summary>
        private static System.ArgumentException InvalidMonikerString
        {
            get { return new System.ArgumentException("Invalid moniker string."); }
        }
        
        /// <summary>Represents a moniker that has not been associated with any <see cref="T:OblaLio.Api.V4.DocObject" />.</summary>
        public static readonly Moniker<TDocObject> Null = new Moniker<TDocObject>();
    }
}
