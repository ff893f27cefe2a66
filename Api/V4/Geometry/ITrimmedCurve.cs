using System.Drawing;

namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// A curve limited to a parameter interval.
    /// </summary>
    public interface ITrimmedCurve : IHasGeometry<Curve>, IBounded, ISpatial
    {
        /// <summary>
        /// Hides ISpatial.ProjectPoint and returns the full curve evaluation.
        /// </summary>
        CurveEvaluation ProjectPoint(Point point);
        Interval Bounds { get; }
        double Length { get; }
        Point StartPoint { get; }
        Point EndPoint { get; }
    }
}
