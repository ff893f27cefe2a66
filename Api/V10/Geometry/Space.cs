using System;

namespace OblaLio.Api.V10.Geometry
{
    using OblaLio.Api.V4.Geometry;

    /// <summary>
    /// A shape: something with a geometry, which it may use reversed.
    /// </summary>
    public interface IShape
    {
        /// <summary>
        /// Gets the geometry of the shape.
        /// </summary>
        OblaLio.Api.V4.Geometry.Geometry Geometry { get; }

        /// <summary>
        /// Gets the geometry of the shape when it is of the type asked for, else <c>null</c>.
        /// </summary>
        TFilter GetGeometry<TFilter>() where TFilter : OblaLio.Api.V4.Geometry.Geometry;

        /// <summary>
        /// Gets whether the shape uses its geometry reversed.
        /// </summary>
        bool IsReversed { get; }
    }

    /// <summary>
    /// A shape whose geometry is space.
    /// </summary>
    public interface ISpaceShape : IShape
    {
        /// <summary>
        /// Gets the space the shape takes its region from.
        /// </summary>
        new Space Geometry { get; }
    }

    /// <summary>
    /// A bounded piece of geometry.
    /// </summary>
    public interface ITrimmedGeometry : IShape, IBounded, ISpatial
    {
        /// <summary>
        /// Gets the bounding box of the geometry transformed by a matrix; a tight box hugs the geometry.
        /// </summary>
        Box GetBoundingBox(Matrix trans, bool tight);

        /// <summary>
        /// Gets the point of the geometry farthest along the first direction, ties broken along the second, then the third.
        /// </summary>
        Point GetExtremePoint(Direction dirA, Direction dirB, Direction dirC);

        /// <summary>
        /// Gets the closest separation between this geometry and another.
        /// </summary>
        Separation GetClosestSeparation(ITrimmedGeometry other);
    }

    /// <summary>
    /// A bounded region of space: a solid.
    /// </summary>
    public interface ITrimmedSpace : ITrimmedGeometry, ISpaceShape
    {
        /// <summary>
        /// Gets the volume of the region.
        /// </summary>
        double Volume { get; }

        /// <summary>
        /// Gets the area of the region's boundary.
        /// </summary>
        double SurfaceArea { get; }

        /// <summary>
        /// Gets how this region and another meet.
        /// </summary>
        Collision GetCollision(ITrimmedSpace other);
    }

    /// <summary>
    /// Space: the geometry of which regions are trimmed.
    /// </summary>
    public class Space : OblaLio.Api.V4.Geometry.Geometry
    {
        internal Space(OblaLio.Geometry.Space subject)
            : base(subject)
        {
        }
    }

    /// <summary>
    /// How two regions of space meet.
    /// </summary>
    public enum Collision
    {
        /// <summary>The regions are apart.</summary>
        None,

        /// <summary>The boundaries of the regions touch or cross.</summary>
        Intersect,

        /// <summary>The first region lies inside the second.</summary>
        AInsideB,

        /// <summary>The second region lies inside the first.</summary>
        BInsideA
    }

    /// <summary>
    /// The closest points of two pieces of geometry.
    /// </summary>
    [Serializable]
    public struct Separation
    {
        private readonly Point pointA;
        private readonly Point pointB;

        internal Separation(Point pointA, Point pointB)
        {
            this.pointA = pointA;
            this.pointB = pointB;
        }

        /// <summary>
        /// Gets the closest point on the first geometry.
        /// </summary>
        public Point PointA
        {
            get { return pointA; }
        }

        /// <summary>
        /// Gets the closest point on the second geometry.
        /// </summary>
        public Point PointB
        {
            get { return pointB; }
        }

        /// <summary>
        /// Gets the distance between the two points.
        /// </summary>
        public double Distance
        {
            get { return (pointB - pointA).Magnitude; }
        }
    }
}
