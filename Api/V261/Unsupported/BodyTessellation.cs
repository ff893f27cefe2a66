namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4.Modeler;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the tessellation of a body as a set of face tessellations.
    /// </summary>
    public class BodyTessellation
    {
        /// <summary>
        /// The body on which the tessellation is based (if any).
        /// </summary>
        public Body TargetBody { get; }

        /// <summary>
        /// Gets a dictionary with the FaceTessellation objects that make up this BodyTesselation.
        /// </summary>
        public Dictionary<Face, FaceTessellation> FaceTess { get; }

        /// <summary>
        /// Constructor for tessellation objects.
        /// </summary>
        /// <param name="b">Body, if any, on which the tessellation was made.</param>
        /// <param name="ft">Dictionary with FaceTessellation objects.</param>
        public BodyTessellation(Body b, Dictionary<Face, FaceTessellation> ft)
        {
            this.TargetBody = b;
            this.FaceTess = ft;
        }
    }
}
