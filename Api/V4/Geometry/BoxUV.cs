using System.Collections.Generic;
using OblaLio.Collections;

namespace OblaLio.Api.V4.Geometry
{
    using OblaLio.Geometry;

    #region BoxUV
    /// <summary>
    /// Defines a rectangular region in two dimensional parameter space.
    /// </summary>
    /// <remarks>
    /// Rectangular regions are commonly used to indicate the bounds or
    /// domains of the surfaces.
    /// <para>
    /// One of the side effects of requiring a rectangular region to have 
    /// two components is that there will always be two parameter names in the code
    /// making the code self documenting. The downside is that it's harder to make polymorphic code.
    /// </para>
    /// </remarks>
    /// <preliminary/>
    [System.Serializable()]
    public struct BoxUV : System.IEquatable<BoxUV>
    {
        /// <summary>
        /// The wrapped value is the whole state. Equality, hashing and every query pass through to
        /// it.
        /// </summary>
        private readonly OblaLio.Geometry.BoxUV subject;

        private BoxUV(OblaLio.Geometry.BoxUV subject)
        {
            this.subject = subject;
        }

        #region internal Methods
        private OblaLio.Geometry.BoxUV Subject
        {
            get { return Unwrap("this", this); }
        }
        #endregion

        #region Static Methods
        internal static BoxUV Wrap(OblaLio.Geometry.BoxUV subject)
        {
            return new BoxUV(subject);
        }
        internal static ICollection<BoxUV> Wrap(ICollection<OblaLio.Geometry.BoxUV> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }
        internal static IList<BoxUV> Wrap(IList<OblaLio.Geometry.BoxUV> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }
        /// <summary>
        /// A struct wrapper cannot be null, so argName is not checked and the inner value is
        /// returned as it is.
        /// </summary>
        internal static OblaLio.Geometry.BoxUV Unwrap(string argName, BoxUV wrapper)
        {
            return wrapper.subject;
        }
        internal static ICollection<OblaLio.Geometry.BoxUV> Unwrap(string argName, ICollection<BoxUV> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate (BoxUV wrapper) { return Unwrap(argName, wrapper); });
        }
        internal static IList<OblaLio.Geometry.BoxUV> Unwrap(string argName, IList<BoxUV> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate (BoxUV wrapper) { return Unwrap(argName, wrapper); });
        }
        #endregion

        #region Operator Methods
        /// <summary>Equality operator.</summary>
        public static bool operator ==(BoxUV a, BoxUV b)
        {
            // Equality is the inner box's equality, and GetHashCode uses the inner hash. The two
            // therefore agree as long as the inner type's do.
            return a.Subject == b.Subject;
        }
        /// <summary>Inequality operator.</summary>
        public static bool operator !=(BoxUV a, BoxUV b)
        {
            return !(a == b);
        }
        #endregion

        #region Equals
        /// <summary>Determines whether the value is equal to the specified object.</summary>
        public bool Equals(BoxUV other)
        {
            return this == other;
        }
        /// <summary>Determines whether the value is equal to the specified object.</summary>
        public override bool Equals(object obj)
        {
            // The type test runs first, so null or an object of another type compares unequal
            // without a cast exception.
            return obj is BoxUV && this==(BoxUV) obj;
        }
        /// <summary>Gets a hash code.</summary>
        public override int GetHashCode()
        {
            return Subject.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rangeU">(Input) interval describing range in U direction</param>
        /// <param name="rangeV">(Input) interval describing range in V direction</param>
        public static BoxUV Create(Interval rangeU, Interval rangeV)
        {
            // Example: Create(Interval.Create(0, 420), Interval.Create(0, 297)) gives the
            // parameter box of a 420 by 297 drawing sheet.
            return Wrap(new OblaLio.Geometry.BoxUV(Interval.Unwrap("rangeU", rangeU), Interval.Unwrap("rangeV", rangeV)));
        }

        /// <summary>
        /// Interval of parameter in U direction.
        /// </summary>
        /// <value name="RangeU">Returns interval describing range in U direction</value>
        /// <remarks>
        /// May be the entire line of real numbers
        /// </remarks>
        /// <preliminary/>
        public Interval RangeU
        {
            get { return Interval.Wrap(Subject.IntervalU); }
        }

        /// <summary>
        /// Interval of parameter in V direction.
        /// </summary>
        /// <value name="RangeV">Returns interval describing range in V direction</value>
        /// <remarks>
        /// May be zero, may be the entire line of real numbers
        /// </remarks>
        /// <preliminary/>
        public Interval RangeV
        {
            get { return Interval.Wrap(Subject.IntervalV); }
        }

        /// <summary>
        /// Gets point of PointUV object closest to the center.
        /// </summary>
        /// <value name="Center">Returns PointUV object closest to the center</value>
        /// <preliminary/>
        public PointUV Center
        {
            get { return PointUV.Wrap(Subject.Center); }
        }

        /// <summary>
        /// Asks whether a box contains a point.
        /// </summary>
        /// <param name="param">(Input) point to test</param>
        /// <returns>Returns true if point is inside box otherwise false.</returns>
        /// <preliminary/>
        public bool ContainsParam(PointUV param)
        {
            // The inner Contains decides whether points on the box edges count as inside.
            return Subject.Contains(PointUV.Unwrap("param", param));
        }
    }
    #endregion
}
