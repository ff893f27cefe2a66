namespace OblaLio.Api.V261.Unsupported
{
    using System;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Api.V4.Modeler;
    using Point = OblaLio.Api.V4.Geometry.Point;

    /// <summary>
    /// Represents params you can pass to Body.Project.
    /// </summary>
    [Serializable]
    public class BodyProjectOptions
    {
        private BodyProjectOptions()
        {
            this.Tolerance = OblaLio.Geometry.Accuracy.LengthAccuracy;
            this.GetNormal = false;
        }

        /// <summary>
        /// Create a new BodyProjectOptions object.
        /// </summary>
        /// <returns>The new BodyProjectOptions object.</returns>
        public static BodyProjectOptions Create()
        {
            return new BodyProjectOptions();
        }

        /// <summary>
        /// Gets or sets the tolerance for Body.Project calls.
        /// </summary>
        public double Tolerance { get; set; }

        /// <summary>
        /// Gets or sets whether Body.Project calls should return normals.
        /// </summary>
        public bool GetNormal { get; set; }
    }

    /// <summary>
    /// Represents results returned by Body.Project.
    /// </summary>
    [Serializable]
    public class BodyProjectResults
    {
        internal BodyProjectResults()
        {
            this.Normal = Direction.Zero;
            this.Valid = false;
        }

        /// <summary>
        /// Get whether the results are valid.
        /// If this is false all other properties will be meaningless.
        /// </summary>
        public bool Valid { get; internal set; }

        /// <summary>
        /// Get the point from which this projection was done.
        /// </summary>
        public Point Point { get; internal set; }

        /// <summary>
        /// Get the projected point.
        /// </summary>
        public Point ProjectedPoint { get; internal set; }

        /// <summary>
        /// Get the normal at the projected point.
        /// </summary>
        public Direction Normal { get; internal set; }

        /// <summary>
        /// Get the topology object that received the projection.
        /// </summary>
        public Topology Entity { get; internal set; }
    }
}
