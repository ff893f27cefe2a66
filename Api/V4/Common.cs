using System;
using System.Collections.Generic;
using System.IO;
using OblaLio.Collections;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// An object that represents an object with a remote identity.
    /// </summary>
    /// <remarks>
    /// Two objects with the same remote identity are interchangeable: the operations that they support are the same
    /// and all of the objects public properties contain the same values. However, objects with the same remote
    /// identity are not necessarily the same object, in contrast to ordinary .NET objects, which are identical
    /// only if they are referentially identical.
    /// </remarks>
    public abstract class Base : RemoteObject
    {
        /// <summary>
        /// The wrapped object is this wrapper's identity. Equality and hashing depend only on it.
        /// </summary>
        private readonly object subject;

        internal object RawSubject
        {
            get { return subject; }
        }

        internal Base(object subject)
        {
            this.subject = subject;
        }

        private static readonly WrapperFactory<object, Base> factory = new WrapperFactory<object, Base>();

        static Base()
        {
            // Creators are registered only in the main domain. In any other domain the factory has
            // none.
            if (!Api.IsMainDomain) return;
            factory.AddCreator(new InnerDocument.Creator());
            factory.AddCreator(new InnerCommand.Creator());
            factory.AddCreator(new Material.Creator());
            factory.AddCreator(new Modeler.Topology.Creator());
            factory.AddCreator(new Modeler.Body.Creator());
            factory.AddCreator(new Modeler.Face.Creator());
            factory.AddCreator(new Modeler.Edge.Creator());
            factory.AddCreator(new Modeler.Vertex.Creator());
            factory.AddCreator(new Modeler.Loop.Creator());
            factory.AddCreator(new Modeler.Fin.Creator());
            factory.AddCreator(new Modeler.Shell.Creator());
            factory.AddCreator(new Geometry.Surface.Creator());
            factory.AddCreator(new Geometry.Plane.Creator());
            factory.AddCreator(new Geometry.Cylinder.Creator());
            factory.AddCreator(new Geometry.Cone.Creator());
            factory.AddCreator(new Geometry.Sphere.Creator());
            factory.AddCreator(new Geometry.Torus.Creator());
            factory.AddCreator(new Geometry.NurbsSurface.Creator());
            factory.AddCreator(new Geometry.ProceduralSurface.Creator());
            factory.AddCreator(new Geometry.Curve.Creator());
            factory.AddCreator(new Geometry.Line.Creator());
            factory.AddCreator(new Geometry.Circle.Creator());
            factory.AddCreator(new Geometry.Ellipse.Creator());
            factory.AddCreator(new Geometry.SplineCurve.Creator());
            factory.AddCreator(new Geometry.TrimmedCurve.Creator());
            factory.AddCreator(new OblaLio.Api.V10.Modeler.Mesh.Creator());
            factory.AddCreator(new OblaLio.Api.V261.Unsupported.InnerScriptEnvironment.Creator());
        }

        internal static Base CreateWrapper(object subject)
        {
            return factory.CreateWrapper(subject);
        }

        public static bool operator ==(Base a, Base b)
        {
            // ReferenceEquals is used so that the null checks do not recurse into this operator.
            // Two nulls are equal, and exactly one null is unequal.
            bool aNull = ReferenceEquals(a, null);
            bool bNull = ReferenceEquals(b, null);
            if (aNull && bNull) return true;
            if (aNull || bNull) return false;
            return a.IsSameSubjectAs(b);
        }

        private bool IsSameSubjectAs(Base other)
        {
            // Object reference comparison of the wrapped objects. Two separate wrapper instances
            // around the same object are equal.
            return subject == other.subject;
        }

        public static bool operator !=(Base a, Base b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Indicates if this object represents the same underlying object as another object.
        /// </summary>
        /// <param name="other">The object to test.</param>
        /// <returns><see langword="true"/> if the two objects represent the same underlying object; <see langword="false"/> otherwise.</returns>
        /// <remarks>Note that most objects returned from our API share identity. However, some do not.
        /// Consequently this method should be used instead of ReferenceEquals to determine if two .NET references refer to
        /// a common object, or, if the references are <see langword="null"/>, that they both lack an object.
        /// Specifically, two references are equal if they:
        /// <list type="bullet">
        /// <item>Both refer to the same in-process object.</item>
        /// <item>Both refer to objects across one process boundary that represent the same out-of-process object.</item>
        /// <item>Both refer to objects across more than one process boundary that represent the same out-of-process object.</item>
        /// <item>Both are <see langword="null"/>.</item>
        /// </list>
        /// </remarks>
        public override bool Equals(object other)
        {
            // A non-Base argument becomes null through the cast, and this is never null here, so
            // the result is false.
            return this == other as Base;
        }

        /// <summary>
        /// The object's hash code.
        /// </summary>
        /// <remarks>Defined in terms of <see cref="Equals(object)"/>. The hash code is derived from the object's remote identity,
        /// and is constant for the lifetime of the object.</remarks>
        /// <returns>An object's hash code.</returns>
        public override int GetHashCode()
        {
            // Uses the same field as equality, so equal wrappers always share a hash code. A null
            // subject would make this throw.
            return subject.GetHashCode();
        }
    }

    public class Material : Base
    {
        internal Material(IMaterial subject)
            : base(subject) { }

        private new IMaterial RawSubject
        {
            get { return (IMaterial)base.RawSubject; }
        }

        private IMaterial Subject
        {
            get { return Unwrap("this", this); }
        }

        internal static Material Wrap(IMaterial subject)
        {
            return (Material)Base.CreateWrapper(subject);
        }

        internal static ICollection<Material> Wrap(ICollection<IMaterial> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static IList<Material> Wrap(IList<IMaterial> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static IMaterial Unwrap(string argName, Material wrapper)
        {
            // The cast to object skips the overloaded == from Base. A null wrapper gives a null
            // subject instead of throwing.
            if ((object)wrapper == null) return null;
            return wrapper.RawSubject;
        }

        internal static ICollection<IMaterial> Unwrap(string argName, ICollection<Material> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate(Material wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<IMaterial> Unwrap(string argName, IList<Material> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate(Material wrapper) { return Unwrap(argName, wrapper); });
        }

        private static MaterialSingleCall SingleCall
        {
            get { return new MaterialSingleCall(); }
        }

        public static Material Create(Document doc, string name)
        {
            return SingleCall.Create(doc, name);
        }

        /// <summary>
        /// The material's name.
        /// </summary>
        public string Name
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return Subject.Name; }); }
        }

        /// <summary>
        /// The material's density.
        /// </summary>
        public double Density
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return Subject.Density; }); }
            set
            {
                // Zero and negative values are rejected on the calling thread before write access
                // is taken.
                if (value <= 0.0) throw new ArgumentException("Density must be positive.", "value");
                RemoteObject.Execute(Access.Write, UseThread.Any, delegate { Subject.Density = value; });
            }
        }

        [Extension(typeof(IMaterial))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Material((IMaterial)subject);
            }
        }
    }

    internal class MaterialSingleCall : RemoteObject
    {
        public Material Create(Document doc, string name)
        {
            Argument.ObjectIsNotNull("doc", doc);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return RemoteObject.Result(Access.Write, UseThread.Any, delegate
                                                                         {
                                                                             IEvalContext evalContext = DocManager.Instance.GetContext(Document.Unwrap("doc", doc));
                                                                             IDocumentSettings documentSettings = DocumentSettings.GetDocumentSettings(evalContext);
                                                                             // The duplicate check runs inside the same write
                                                                             // call that creates the material. Names are compared
                                                                             // with ordinal, case-sensitive string equality.
                                                                             foreach (IMaterial existing in documentSettings.Materials)
                                                                             {
                                                                                 if (existing.Name == name) throw new ArgumentException(string.Format("A material already exists with the name {0}.", StringHelper.Quote(name)), "name");
                                                                             }
                                                                             // A new material starts with the density of the
                                                                             // document's default material.
                                                                             return Material.Wrap(BodyMaterial.Create(documentSettings, name, documentSettings.DefaultMaterial.Density));
                                                                         });
        }
    }

    /// <summary>
    /// Read-only view of the document's materials, keyed by name. Every lookup scans the whole
    /// collection.
    /// </summary>
    public class MaterialDictionary : RemoteObject, IDictionary<string, Material>
    {
        private readonly IDocumentSettings settings;

        internal MaterialDictionary(IDocumentSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// A new exception is built on each access, so every throw has its own stack trace.
        /// </summary>
        private static Exception ReadOnlyException
        {
            get { return new InvalidOperationException("Collection is read-only."); }
        }

        void IDictionary<string, Material>.Add(string key, Material value)
        {
            throw ReadOnlyException;
        }

        public bool ContainsKey(string key)
        {
            Material value;
            return TryGetValue(key, out value);
        }

        public ICollection<string> Keys
        {
            get
            {
                LazyList<string> result = new LazyList<string>();
                foreach (KeyValuePair<string, Material> item in this) { result.Add(item.Key); }
                return result.List;
            }
        }

        bool IDictionary<string, Material>.Remove(string key)
        {
            throw ReadOnlyException;
        }

        public bool TryGetValue(string key, out Material value)
        {
            // Takes a fresh snapshot on each call and returns the first material whose name
            // matches in enumeration order.
            foreach (KeyValuePair<string, Material> item in this)
            {
                if (key == item.Key)
                {
                    value = item.Value;
                    return true;
                }
            }
            return TryGetHelper.Failed(out value);
        }

        public ICollection<Material> Values
        {
            get
            {
                LazyList<Material> result = new LazyList<Material>();
                foreach (KeyValuePair<string, Material> item in this) { result.Add(item.Value); }
                return result.List;
            }
        }

        public Material this[string key]
        {
            get
            {
                Material value;
                if (TryGetValue(key, out value)) return value;
                throw new KeyNotFoundException();
            }
        }

        Material IDictionary<string, Material>.this[string key]
        {
            get { return this[key]; }
            set { throw ReadOnlyException; }
        }

        void ICollection<KeyValuePair<string, Material>>.Add(KeyValuePair<string, Material> item)
        {
            throw ReadOnlyException;
        }

        void ICollection<KeyValuePair<string, Material>>.Clear()
        {
            throw ReadOnlyException;
        }

        public bool Contains(KeyValuePair<string, Material> item)
        {
            Material value;
            // The == here is Base's operator, so it compares wrapped materials, not wrapper
            // references.
            return TryGetValue(item.Key, out value) && value == item.Value;
        }

        public void CopyTo(KeyValuePair<string, Material>[] array, int arrayIndex)
        {
            foreach (KeyValuePair<string, Material> item in this) { array[arrayIndex++] = item; }
        }

        public int Count
        {
            // Reads the live count, whereas enumeration works on a copy. The two can differ if
            // materials change between calls.
            get { return RemoteObject.Result(Access.Read, UseThread.Any, delegate { return settings.Materials.Count; }); }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        bool ICollection<KeyValuePair<string, Material>>.Remove(KeyValuePair<string, Material> item)
        {
            throw ReadOnlyException;
        }

        public IEnumerator<KeyValuePair<string, Material>> GetEnumerator()
        {
            // Only the copy is made under read access. Names and wrappers are produced item by
            // item as the caller iterates.
            ICollection<IMaterial> materials = RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return CollectionHelper.Copy(settings.Materials); });
            foreach (IMaterial material in materials)
            {
                // Makes a new wrapper for each item. Compare wrappers with == or Equals, not
                // ReferenceEquals.
                yield return new KeyValuePair<string, Material>(material.Name, Material.Wrap(material));
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
