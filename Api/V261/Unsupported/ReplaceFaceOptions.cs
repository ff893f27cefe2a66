namespace OblaLio.Api.V261.Unsupported
{
    using System;

    /// <summary>
    /// Represents configurable options for Body.ReplaceFaces.
    /// </summary>
    [Serializable]
    public class ReplaceFaceOptions
    {
        /// <summary>
        /// Create a new ReplaceFaceOptions object.
        /// </summary>
        /// <returns>The new ReplaceFaceOptions object.</returns>
        public static ReplaceFaceOptions Create()
        {
            return new ReplaceFaceOptions();
        }

        /// <summary>
        /// Creates a new instance of <see cref="ReplaceFaceOptions"/>
        /// </summary>
        public ReplaceFaceOptions()
        {
            this.Tolerance = OblaLio.Geometry.Accuracy.LengthAccuracy;
            this.AllowNonManifold = false;
            this.AllowTopologyChanges = false;
            this.CheckFaceIntersections = true;
        }

        /// <summary>
        /// Gets or sets the length at which entities will be considered connected.
        /// </summary>
        public double Tolerance { get; set; }

        /// <summary>
        /// Gets or sets whether the operation can produce a non-manifold result.
        /// </summary>
        public bool AllowNonManifold { get; set; }

        /// <summary>
        /// Gets or sets whether the operation can change the result's topology.
        /// </summary>
        public bool AllowTopologyChanges { get; set; }

        /// <summary>
        /// Gets or sets whether the result should be checked for face intersections.
        /// </summary>
        public bool CheckFaceIntersections { get; set; }
    }
}
