using System;
using System.Collections.Generic;
using OblaLio.Geometry;
using OblaLio.Collections;

namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Rrepresents a point in space.
    /// </summary>
    [Serializable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public struct Point : IEquatable<Point>
    {

        /// <summary>
        /// Equality operator.
        /// Tests whether two wrappers are equal.
        /// </summary>
        /// <param name="a">The wrapper to test.</param>
        /// <param name="b">The wrapper to test.</param>
        public static bool operator ==(Point a, Point b) { return a.Subject == b.Subject; }

        /// <summary>
        /// Inequality operator.
        /// Tests whether two wrappers are not equal.
        /// </summary>
        /// <param name="a">The wrapper to test.</param>
        /// <param name="b">The wrapper to test.</param>
        public static bool operator !=(Point a, Point b) { return !(a == b); }

        /// <summary>
        /// Tests whether a wrapper is equal to another.
        /// </summary>
        /// <param name="other">The wrapper to test.</param>
        public bool Equals(Point other) { return this == other; }

        /// <summary>
        /// Tests whether a wrapper is equal to another object.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        public override bool Equals(object obj) { return obj is Point && this == (Point)obj; }

        /// <summary>
        /// Generates a hash code for this object.
        /// </summary>
        public override int GetHashCode() { return Subject.GetHashCode(); }

        /// <summary>
        /// A value wrapper over Point3D. Equality and hashing go through Subject, so they follow
        /// Point3D's own equality.
        /// </summary>
        private readonly OblaLio.Geometry.Point3D subject;

        private Point(OblaLio.Geometry.Point3D subject) { this.subject = subject; }

        /// <summary>
        /// Unwrap ignores argName and returns the field, so a Point always unwraps, including a
        /// default Point.
        /// </summary>
        private OblaLio.Geometry.Point3D Subject { get { return Unwrap("this", this); } }

        internal static Point Wrap(OblaLio.Geometry.Point3D subject) { return new Point(subject); }

        /// <summary>
        /// The collection overloads convert element by element through the single-item Wrap and
        /// Unwrap. The argument name plays no part in the result.
        /// </summary>
        internal static ICollection<Point> Wrap(ICollection<OblaLio.Geometry.Point3D> subjects) { return CollectionHelper.ConvertAll<OblaLio.Geometry.Point3D, Point>(subjects, new System.Converter<OblaLio.Geometry.Point3D, Point>(Wrap)); }

        internal static IList<Point> Wrap(IList<OblaLio.Geometry.Point3D> subjects) { return ListHelper.ConvertAll<OblaLio.Geometry.Point3D, Point>(subjects, new System.Converter<OblaLio.Geometry.Point3D, Point>(Wrap)); }

        internal static OblaLio.Geometry.Point3D Unwrap(string argName, Point wrapper) { return wrapper.subject; }

        internal static ICollection<OblaLio.Geometry.Point3D> Unwrap(string argName, ICollection<Point> wrappers) { return CollectionHelper.ConvertAll<Point, OblaLio.Geometry.Point3D>(wrappers, (Point wrapper) => Unwrap(argName, wrapper)); }

        internal static IList<OblaLio.Geometry.Point3D> Unwrap(string argName, IList<Point> wrappers) { return ListHelper.ConvertAll<Point, OblaLio.Geometry.Point3D>(wrappers, (Point wrapper) => Unwrap(argName, wrapper)); }


        /// <summary>
        /// Creates a <see cref="Point"/> with the given coordinates.
        /// </summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        /// <param name="z">The z coordinate.</param>
        /// <returns>The result.</returns>
        public static Point Create(double x, double y, double z)
        {
            return Wrap(new OblaLio.Geometry.Point3D(x, y, z));
        }

        /// <summary>
        /// The origin of space, (0, 0, 0).
        /// </summary>
        public static readonly Point Origin = new Point();

        /// <summary>
        /// The x coordinate of the point.
        /// </summary>
        /// <value>The x coordinate.</value>
        public double X { get { return Subject.X; } }

        /// <summary>
        /// The y coordinate of the point.
        /// </summary>
        /// <value>The y coordinate.</value>
        public double Y { get { return Subject.Y; } }

        /// <summary>
        /// The z coordinate of the point.
        /// </summary>
        /// <value>The z coordinate.</value>
        public double Z { get { return Subject.Z; } }

        /// <summary>
        /// Gets the value of the specified coordinate (0: x, 1: y, 2: z) of a <see cref="Point"/>.
        /// </summary>
        /// <value>The coordinate value.</value>
        public double this[int index]
        {
            // Indexing defers to Point3D. By the documented order, this[2] equals Z; the handling
            // of indices outside 0 to 2 is left to Point3D.
            get { return Subject[index]; }
        }

        /// <summary>
        /// Gets this point as a vector.
        /// </summary>
        public Vector Vector
        {
            // Subtracting the origin turns position into displacement, so (1, 2, 3) gives the
            // vector (1, 2, 3).
            get { return Vector.Wrap(Subject - Point3D.Origin); }
        }

        /// <summary>
        /// Returns the <see cref="Vector"/> from <paramref name="pointB"/> to <paramref name="pointA"/>.
        /// </summary>
        /// <param name="pointA">The point to measure to.</param>
        /// <param name="pointB">The point to measure from.</param>
        /// <returns>The result.</returns>
        public static Vector operator -(Point pointA, Point pointB)
        {
            // Operand order matters: the result runs from pointB to pointA. For example, (3, 0, 0)
            // - (1, 0, 0) gives (2, 0, 0).
            return Vector.Wrap(Unwrap("pointA", pointA) - Unwrap("pointB", pointB));
        }

        /// <summary>
        /// Adds a <see cref="Vector"/> to a <see cref="Point"/>.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="vec">The vector.</param>
        /// <returns>The result.</returns>
        public static Point operator +(Point point, Vector vec)
        {
            // Translates the point. For example, (1, 2, 3) + (0, 0, 1) gives (1, 2, 4).
            return Wrap(Unwrap("point", point) + Vector.Unwrap("vec", vec));
        }

        /// <summary>
        /// Subtracts a <see cref="Vector"/> from a <see cref="Point"/>.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="vec">The vector.</param>
        /// <returns>The result.</returns>
        public static Point operator -(Point point, Vector vec)
        {
            // (1, 2, 3) - (0, 0, 1) gives (1, 2, 2).
            return Wrap(Unwrap("point", point) - Vector.Unwrap("vec", vec));
        }

        /// <summary>
        /// Multiplies a point by a scalar value.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="scale">The scale.</param>
        /// <returns>The result.</returns>
        public static Point operator *(Point point, double scale)
        {
            // The multiplication is done by Point3D. For example, (1, 2, 3) * 2 would give (2, 4,
            // 6).
            return Wrap(Unwrap("point", point) * scale);
        }

        /// <summary>
        /// Multiplies a point by a scalar value.
        /// </summary>
        /// <param name="scale">The scale.</param>
        /// <param name="point">The point.</param>
        /// <returns>The result.</returns>
        public static Point operator *(double scale, Point point)
        {
            // Both operand orders are defined, so 2 * p and p * 2 both compile.
            return Wrap(scale * Unwrap("point", point));
        }

    }
}
