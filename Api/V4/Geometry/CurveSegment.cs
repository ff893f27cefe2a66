using OblaLio.Api.V4.Geometry;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// A curve bounded to a parameter interval. Not reversed in this wrapper; IsReversed is always
    /// false.
    /// </summary>
    public class CurveSegment :
        Base,
        ITrimmedCurve,
        IHasGeometry<Curve>,
        IHasGeometry,
        IBounded,
        ISpatial,
        IWrapper_ITrimmedCurve, IWrapper_ISpatial, IWrapper_IBounded
    {
        private static CurveSegmentSingleCall SingleCall
        {
            get { return new CurveSegmentSingleCall(); }
        }
        public static CurveSegment operator *(Matrix trans, CurveSegment segment)
        {
            if (segment != null)
                return segment.CreateTransformedCopy(trans);
            return null;
        }
        /// <summary>
        /// Builds a new trimmed curve from this one and the matrix; this segment is not changed.
        /// </summary>
        public CurveSegment CreateTransformedCopy(Matrix trans)
        {
            return new CurveSegment(this, trans);
        }

        #region Constructors
        /// <summary>
        /// Used for transforms; other is unwrapped through TrimmedCurve, so any ITrimmedCurve
        /// wrapper is accepted.
        /// </summary>
        internal CurveSegment(ITrimmedCurve other, Matrix trans)
            : base(OblaLio.Geometry.TrimmedCurve.Create(
                       TrimmedCurve.Unwrap("other", other),
                       Matrix.Unwrap("trans", trans)))
        {
        }
        internal CurveSegment(Curve curve, Interval bounds)
            : base(new OblaLio.Geometry.TrimmedCurve(
                       Curve.Unwrap("curve", curve),
                       Interval.Unwrap("bounds", bounds)))
        {
        }
        internal CurveSegment(OblaLio.Geometry.ITrimmedCurve subject)
            : base(subject)
        {
        }
        #endregion

        #region IOblaLioObject Members
        private OblaLio.Geometry.ITrimmedCurve RawSubject
        {
            get { return (OblaLio.Geometry.ITrimmedCurve)base.RawSubject; }
        }
        private OblaLio.Geometry.ITrimmedCurve Subject
        {
            get { return (OblaLio.Geometry.ITrimmedCurve)this.RawSubject; }
        }
        #endregion

        #region Members
        public static CurveSegment Create(Curve curve, Interval bounds)
        {
            return SingleCall.Create(curve, bounds);
        }
        /// <summary>
        /// Returns null when the points coincide; see CurveSegmentSingleCall.
        /// </summary>
        public static CurveSegment Create(Point start, Point end)
        {
            return SingleCall.Create(start, end);
        }

        public CurveEvaluation ProjectPoint(Point point)
        {
            return new CurveEvaluation(Subject.ProjectPoint(Point.Unwrap("point", point)));
        }

        public Interval Bounds
        {
            get { return Interval.Wrap(this.Subject.Interval); }
        }
        public double Length
        {
            get { return Subject.Length; }
        }
        public Point StartPoint
        {
            get { return Point.Wrap(this.Subject.StartPoint); }
        }
        public Point EndPoint
        {
            get { return Point.Wrap(this.Subject.EndPoint); }
        }
        public Curve Geometry
        {
            // Returns the full underlying curve, ignoring Bounds.
            get { return (Curve)Curve.Wrap(Subject.Curve); }
        }
        /// <summary>
        /// Returns the geometry as TFilter, or per TrimmedCurveHelper when it is another curve
        /// type.
        /// </summary>
        public TFilter GetGeometry<TFilter>() where TFilter : Curve
        {
            return Result((Access)Access.Read, UseThread.Any, delegate()
            {
                return TrimmedCurveHelper.GetCurve<TFilter>(this);
            });
        }
        Geometry IHasGeometry.Geometry
        {
            get { return this.Geometry; }
        }
        /// <summary>
        /// Explicit interface version yields null, not an exception, when the geometry is not a
        /// TFilter.
        /// </summary>
        TFilter IHasGeometry.GetGeometry<TFilter>()
        {
            return this.Geometry as TFilter;
        }
        public bool IsReversed
        {
            get { return false; }
        }

        public Box GetBoundingBox(Matrix trans)
        {
            return Result((Access)Access.Read, UseThread.Any, delegate()
            {
                return BoundedHelper.GetBoundingBox(this, trans);
            });
        }
        /// <summary>
        /// Explicit ISpatial version returns only the point; the public ProjectPoint returns a full
        /// CurveEvaluation.
        /// </summary>
        Point ISpatial.ProjectPoint(Point point)
        {
            return Result((Access)Access.Read, UseThread.Any, delegate()
            {
                return SpatialHelper.ProjectPoint(this, point);
            });
        }
        public bool ContainsPoint(Point point)
        {
            return Result((Access)Access.Read, UseThread.Any, delegate()
            {
                return SpatialHelper.ContainsPoint(this, point);
            });
        }
        #endregion

        #region Wrapper Implementations
        /// <summary>
        /// Exposes the raw subject to helpers that work on the wrapper interfaces.
        /// </summary>
        OblaLio.Geometry.ITrimmedCurve IWrapper_ITrimmedCurve.Subject
        {
            get { return Subject; }
        }
        OblaLio.Geometry.ISpatial IWrapper_ISpatial.Subject
        {
            get { return Subject; }
        }
        OblaLio.Geometry.IBounded IWrapper_IBounded.Subject
        {
            get { return Subject; }
        }
        #endregion
    }
}
