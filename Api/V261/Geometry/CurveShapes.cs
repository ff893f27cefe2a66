namespace OblaLio.Api.V261.Geometry
{
    using OblaLio.Api.V10.Geometry;
    using IHasShape = OblaLio.Api.V261.IHasShape;

    /// <summary>
    /// The shape of an object that is a curve.
    /// </summary>
    public interface ICurveShape : IShape
    {
    }

    /// <summary>
    /// The shape of an object that is a curve of the given kind.
    /// </summary>
    public interface ICurveShape<T> : ICurveShape where T : OblaLio.Api.V4.Geometry.Geometry
    {
    }

    /// <summary>
    /// An object whose shape is a curve.
    /// </summary>
    public interface IHasCurveShape : IHasShape
    {
        /// <summary>
        /// Gets the shape of the object.
        /// </summary>
        new ICurveShape Shape { get; }
    }

    /// <summary>
    /// A curve used as the shape of an object, possibly reversed.
    /// </summary>
    public class CurveShape<T> : ICurveShape<T> where T : OblaLio.Api.V4.Geometry.Geometry
    {
        readonly T curve;
        readonly bool isReversed;

        internal CurveShape(T curve, bool isReversed)
        {
            this.curve = curve;
            this.isReversed = isReversed;
        }

        /// <summary>
        /// Gets the curve.
        /// </summary>
        public OblaLio.Api.V4.Geometry.Geometry Geometry
        {
            get { return curve; }
        }

        /// <summary>
        /// Gets the curve when it is of the type asked for, else <c>null</c>.
        /// </summary>
        public TFilter GetGeometry<TFilter>() where TFilter : OblaLio.Api.V4.Geometry.Geometry
        {
            return curve as TFilter;
        }

        /// <summary>
        /// Gets whether the curve is used reversed.
        /// </summary>
        public bool IsReversed
        {
            get { return isReversed; }
        }
    }

    /// <summary>
    /// A curve that is a single point, such as the shape of a coordinate system.
    /// </summary>
    public class PointCurve : OblaLio.Api.V4.Geometry.Geometry
    {
        PointCurve(OblaLio.Geometry.PointGeometryCurve subject)
            : base(subject)
        {
        }

        internal static PointCurve Wrap(OblaLio.Geometry.PointGeometryCurve subject)
        {
            return subject == null ? null : new PointCurve(subject);
        }
    }
}
