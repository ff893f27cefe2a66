using OblaLio.Api.V4.Geometry;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Factory for curve segments; the point overload builds a line segment.
    /// </summary>
    class CurveSegmentSingleCall : RemoteObject
    {
        public CurveSegment Create(Curve curve, Interval bounds)
        {
            // Only curve is checked here; bounds is validated when it is unwrapped.
            Argument.ObjectIsNotNull("curve", curve);
            return new CurveSegment(curve, bounds);
        }
        public CurveSegment Create(Point start, Point end)
        {
            Vector v = (end - start);
            Direction d = v.Direction;
            // Coincident points give no direction, so null is returned instead of a zero-length
            // segment.
            if (d.IsZero)
                return null;
            // Line from start with parameter 0 at start and v.Magnitude at end, so parameter
            // equals distance.
            return Create(Line.Create(start, d), Interval.Create(0, v.Magnitude));
        }
    }
}
