using System;

namespace OblaLio.Api.V19.Geometry
{
    /// <summary>
    /// A point in a sketch plane, given by its distances along the plane's X and Y axes.
    /// </summary>
    [Serializable]
    public struct Point2D
    {
        private readonly double x;
        private readonly double y;

        private Point2D(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Creates a point from its distances along the plane's axes.
        /// </summary>
        /// <param name="x">The distance along the X axis.</param>
        /// <param name="y">The distance along the Y axis.</param>
        /// <returns>The point.</returns>
        public static Point2D Create(double x, double y)
        {
            return new Point2D(x, y);
        }

        /// <summary>
        /// Gets the distance along the X axis.
        /// </summary>
        public double X => x;

        /// <summary>
        /// Gets the distance along the Y axis.
        /// </summary>
        public double Y => y;
    }
}
