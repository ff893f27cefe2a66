using Geometry = OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4;

using OblaLio.Geometry;
using OblaLio.Collections;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Characteristic transforms applied to the 3D viewport.
    /// </summary>
    public static class ViewProjection
    {

        /// <summary>
        /// Viewed from above with positive Y axis towards the top of the screen and positive X axis towards the right.
        /// </summary>
        public static Geometry.Matrix Top
        {
            // Each getter wraps a matrix from the application's fixed projection instance, so
            // every call returns a new wrapper. Top and Bottom keep +Y up and differ in which way
            // +X points. The four side views keep +Z up and differ in the horizontal axis and its
            // direction. Trimetric and Isometric are the only views not aligned with an axis.
            get { return OblaLio.Api.V4.Geometry.Matrix.Wrap(global::OblaLio.ViewProjection.FixedInstance.Top); }
        }

        /// <summary>
        /// Viewed from below with positive Y axis towards the top of the screen and positive X axis towards the left.
        /// </summary>
        public static Geometry.Matrix Bottom
        {
            get { return OblaLio.Api.V4.Geometry.Matrix.Wrap(global::OblaLio.ViewProjection.FixedInstance.Bottom); }
        }

        /// <summary>
        /// Viewed from the front with positive Z axis towards the top of the screen and positive X axis towards the left.
        /// </summary>
        public static Geometry.Matrix Front
        {
            get { return OblaLio.Api.V4.Geometry.Matrix.Wrap(global::OblaLio.ViewProjection.FixedInstance.Front); }
        }

        /// <summary>
        /// Viewed from behind with positive Z axis towards the top of the screen and positive X axis towards the right.
        /// </summary>
        public static Geometry.Matrix Back
        {
            get { return OblaLio.Api.V4.Geometry.Matrix.Wrap(global::OblaLio.ViewProjection.FixedInstance.Back); }
        }

        /// <summary>
        /// Viewed from the left with positive Z axis towards the top of the screen and positive Y axis towards the left.
        /// </summary>
        public static Geometry.Matrix Left
        {
            get { return OblaLio.Api.V4.Geometry.Matrix.Wrap(global::OblaLio.ViewProjection.FixedInstance.Left); }
        }

        /// <summary>
        /// Viewed from the right with positive Z axis towards the top of the screen and positive Y axis towards the right.
        /// </summary>
        public static Geometry.Matrix Right
        {
            get { return OblaLio.Api.V4.Geometry.Matrix.Wrap(global::OblaLio.ViewProjection.FixedInstance.Right); }
        }

        /// <summary>
        /// Viewed with positive X towards the upper-right, positive Y horizontal, and positive Z towards the upper-left.
        /// </summary>
        public static Geometry.Matrix Trimetric
        {
            get { return OblaLio.Api.V4.Geometry.Matrix.Wrap(global::OblaLio.ViewProjection.FixedInstance.Trimetric); }
        }

        /// <summary>
        /// Viewed with positive X, Y, and Z evenly distributed about the display.
        /// </summary>
        public static Geometry.Matrix Isometric
        {
            get { return OblaLio.Api.V4.Geometry.Matrix.Wrap(global::OblaLio.ViewProjection.FixedInstance.Isometric); }
        }

    }
}
