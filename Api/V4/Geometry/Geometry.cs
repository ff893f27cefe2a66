using System.Collections.Generic;
using OblaLio.Collections;

namespace OblaLio.Api.V4.Geometry
{
    using OblaLio.Geometry;

    #region Geometry
    /// <summary>
    /// The base class of geometry objects such as surfaces and curves.
    /// </summary>
    /// <remarks>
    /// Geometry objects cannot be created or modified directly. Geometry objects
    /// are destroyed when no longer referenced.
    /// <para>
    /// Instances of Geometry are immutable. Methods that modify a geometry item
    /// create a new copy rather than modifying the item in place. There are no public
    /// constructors for any of the Geometry items.
    /// </para>
    /// <para>
    /// Example: Creating a NURBS curve.
    /// </para>
    /// <code language="CS">
    /// OblaLio.Api.V4.Geometry.Curve nurbsCurve;
    /// {
    /// List&lt;OblaLio.Api.V4.Geometry.Point&gt; pntList=new List&lt;OblaLio.Api.V4.Geometry.Point&gt;();
    /// pntList.Add(Point.Create(new Vector(0, 0, 0)));
    /// pntList.Add(Point.Create(new Vector(0, 0.5, 0)));
    /// pntList.Add(Point.Create(new Vector(1, 0.5, 0)));
    /// pntList.Add(Point.Create(new Vector(1, 0, 0)));
    /// nurbsCurve = OblaLio.Api.V4.Geometry.NurbsCurve.CreateByInterpolation(pntList, false);
    /// }
    /// </code>
    /// <para>
    /// Example: Surface Types
    /// </para>
    /// <code language="CS">
    /// private string GetSurfaceType(OblaLio.Api.V4.Geometry.Surface surface)
    /// {
    ///     if (surface is Plane)
    ///     {
    ///         return "Plane";
    ///     }
    ///     if (surface is Cone)
    ///     {
    ///         return "Cone";
    ///     }
    ///     if (surface is Cylinder)
    ///     {
    ///         return "Cylinder";
    ///     }
    ///     if (surface is Torus)
    ///     {
    ///         return "Torus";
    ///     }
    ///     if (surface is Sphere)
    ///     {
    ///         return "Sphere";
    ///     }
    ///     if (surface is NurbsSurface)
    ///     {
    ///         return "NURBS";
    ///     }
    ///     if (surface is RuledSurface)
    ///     {
    ///         return "Ruled";
    ///     }
    ///     return "?";
    /// }
    /// </code>
    /// </remarks>
    /// <preliminary/>
    public class Geometry : Base, ISpatial, IWrapper_ISpatial
    {
        #region Constructors
        internal Geometry(OblaLio.Geometry.IGeometry subject) : base(subject)
        { }
        #endregion

        #region internal Methods
        /// <summary>
        /// Hides the base RawSubject with the geometry type. The cast holds because the only
        /// constructor takes an IGeometry.
        /// </summary>
        private new OblaLio.Geometry.IGeometry RawSubject
        {
            get { return (OblaLio.Geometry.IGeometry) base.RawSubject; }
        }

        private OblaLio.Geometry.IGeometry Subject
        {
            get { return Unwrap("this", this); }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// The factory registered for the subject's type builds the wrapper. The cast requires that
        /// wrapper to be a Geometry.
        /// </summary>
        internal static new Geometry Wrap(OblaLio.Geometry.IGeometry subject)
        {
            return (Geometry) Base.CreateWrapper(subject);
        }
        internal static new ICollection<Geometry> Wrap(ICollection<OblaLio.Geometry.IGeometry> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }
        internal static new IList<Geometry> Wrap(IList<OblaLio.Geometry.IGeometry> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }
        /// <summary>
        /// Null in gives null out. This reads RawSubject directly, because the Subject property
        /// itself calls this method.
        /// </summary>
        internal static OblaLio.Geometry.IGeometry Unwrap(string argName, Geometry wrapper)
        {
            if (wrapper == null)
                return null;

            return wrapper.RawSubject;
        }
        internal static ICollection<OblaLio.Geometry.IGeometry> Unwrap(string argName, ICollection<Geometry> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate (Geometry wrapper) { return Unwrap(argName, wrapper); });
        }
        internal static IList<OblaLio.Geometry.IGeometry> Unwrap(string argName, IList<Geometry> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate (Geometry wrapper) { return Unwrap(argName, wrapper); });
        }
        #endregion

        #region Operator Methods
        /// <summary>
        /// Multiplication operator. Applies a Matrix to a Geometry object.
        /// </summary>
        /// <param name="trans">(Input) Matrix operator to apply</param>
        /// <param name="geometry">(Input) Geometry object to transform</param>
        /// <remarks>
        /// The right-hand argument is not modified.
        /// </remarks>
        public static Geometry operator *(Matrix trans, Geometry geometry)
        {
            // A null geometry gives null instead of a NullReferenceException.
            return geometry == null ? null : geometry.CreateTransformedCopy(trans);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a transformed copy of the object.
        /// </summary>
        /// <param name="trans">(Input) Matrix operator to apply</param>
        /// <returns>Returns transformed npw object</returns>
        /// <remarks>
        /// Original object remains unmodified.
        /// </remarks>
        public Geometry CreateTransformedCopy(Matrix trans)
        {
            // The matrix is unwrapped into the core matrix, and the new subject goes through the
            // same factory lookup as Wrap.
            return Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
        }
        #endregion

        #region ISpatial Methods
        /// <summary>
        /// Finds the point on the geometry that is closest to the Input Point specified.
        /// </summary>
        /// <param name="point">(Input) Point to access</param>
        /// <returns>Returns closest point</returns>
        /// <preliminary/>
        public Point ProjectPoint(Point point)
        {
            // Runs under read access on any thread. SpatialHelper receives this wrapper and
            // reaches the inner object through IWrapper_ISpatial.
            return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return SpatialHelper.ProjectPoint(this, point); });
        }

        /// <summary>
        /// Determines if the point is a valid point on the geometry.
        /// </summary>
        /// <param name="point">(Input) Point to access</param>
        /// <returns>Returns true if contains</returns>
        /// <preliminary/>
        public bool ContainsPoint(Point point)
        {
            return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate () { return SpatialHelper.ContainsPoint(this, point); });
        }
        #endregion

        #region IWrapper_ISpatial Members
        /// <summary>
        /// Gives SpatialHelper the inner geometry behind this wrapper.
        /// </summary>
        OblaLio.Geometry.ISpatial IWrapper_ISpatial.Subject
        {
            get { return Subject; }
        }
        #endregion

        /// <summary>
        /// Registered for IGeometry subjects. It produces a plain Geometry wrapper.
        /// </summary>
        [Extension(typeof (OblaLio.Geometry.IGeometry))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Geometry((OblaLio.Geometry.IGeometry) subject);
            }
        }
    }
    #endregion
}
