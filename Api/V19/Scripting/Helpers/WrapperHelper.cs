/*
 * Gives the host geometry behind API point, plane and circle wrappers, each overload deferring to
 * that wrapper type's own Unwrap.
 */
using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V19.Scripting.Helpers
{
    /// <summary>
    /// Gives the host objects behind API wrappers.
    /// </summary>
    internal static class WrapperHelper
    {
        public static OblaLio.Geometry.Point3D RemoveWrapper(Point point)
        {
            return Point.Unwrap("point", point);
        }

        /// <summary>
        /// SetViewMode uses this to hand its sketch plane to the interaction-mode command.
        /// </summary>
        public static OblaLio.Geometry.IPlane RemoveWrapper(Plane plane)
        {
            return Plane.Unwrap("plane", plane);
        }

        public static OblaLio.Geometry.ICircle RemoveWrapper(Circle circle)
        {
            return Circle.Unwrap("circle", circle);
        }
    }
}
