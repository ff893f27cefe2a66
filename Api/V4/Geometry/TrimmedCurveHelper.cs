/*
 * Gets the curve underneath a trimmed curve as the requested wrapper type and transforms trimmed
 * curves. Line and Circle use the subject's typed GetCurve; any other type wraps the general
 * curve.
 */
using System;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
    internal static class TrimmedCurveHelper
    {
        public static TCurve GetCurve<TCurve>(OblaLio.Geometry.ITrimmedCurve subject) where TCurve : Curve
        {
            Type type = typeof (TCurve);
            if (TypeHelper.IsType<Line>(type))
            {
                return (TCurve) (object) Line.Wrap(subject.GetCurve<ILine>());
            }
            if (TypeHelper.IsType<Circle>(type))
            {
                return (TCurve) (object) Circle.Wrap(subject.GetCurve<ICircle>());
            }
            // The as cast gives null when the wrapped curve is not a TCurve.
            return Curve.Wrap(subject.Curve) as TCurve;
        }

        public static TCurve GetCurve<TCurve>(IWrapper_ITrimmedCurve wrapper) where TCurve : Curve
        {
            return GetCurve<TCurve>(wrapper.Subject);
        }

        public static ITrimmedCurve TransformTrimmedCurve(ITrimmedCurve shape, Matrix trans)
        {
            if (shape == null)
                return null;
            // The identity matrix returns the same shape; any other matrix wraps the shape and
            // matrix in a new CurveSegment.
            if (!trans.IsIdentity)
                return new CurveSegment(shape, trans);
            return shape;
        }
    }
}
