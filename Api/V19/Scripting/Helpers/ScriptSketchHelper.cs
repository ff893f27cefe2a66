using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V4;
using OblaLio.Geometry;
using Plane = OblaLio.Api.V4.Geometry.Plane;
using Point = OblaLio.Api.V4.Geometry.Point;

namespace OblaLio.Api.V19.Scripting.Helpers
{
    /// <summary>
    /// Finds sketch planes for script commands.
    /// </summary>
    internal static class ScriptSketchHelper
    {
        /// <summary>
        /// The plane through the first three points that span one, its X axis towards the second
        /// of them. When no three points span a plane, the plane through the first point parallel
        /// to the world XY plane, or null if <paramref name="strict"/> is set.
        /// </summary>
        public static Plane SketchPlaneFromPoints(ICollection<Point> points, bool strict)
        {
            Argument.ObjectIsNotNull("points", points);
            List<Point3D> locations = points.Select(point => Point.Unwrap("points", point)).ToList();
            if (locations.Count == 0)
                throw new System.ArgumentException("There must be at least one point.", "points");
            Point3D first = locations[0];
            foreach (Point3D second in locations.Where(location => location != first))
            {
                foreach (Point3D third in locations)
                {
                    Vector normal = Vector.Cross(second - first, third - first);
                    if (normal.Magnitude > Accuracy.LengthAccuracy * Accuracy.LengthAccuracy)
                    {
                        Direction dirX = (second - first).Direction;
                        return Plane.Wrap(new OblaLio.Geometry.Plane(first, dirX, Direction.Cross(normal.Direction, dirX)));
                    }
                }
            }
            if (strict)
                return null;
            return Plane.Wrap(new OblaLio.Geometry.Plane(first, Direction.DirX, Direction.DirY));
        }
    }
}
