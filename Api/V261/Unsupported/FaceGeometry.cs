namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4.Geometry;

    /// <summary>
    /// A surface to give a face, and whether the face runs against the surface's normal.
    /// </summary>
    public class FaceGeometry
    {
        /// <summary>
        /// Creates the geometry for a face.
        /// </summary>
        public FaceGeometry(Surface surface, bool isReversed)
        {
            Surface = surface;
            IsReversed = isReversed;
        }

        /// <summary>
        /// Gets the surface.
        /// </summary>
        public Surface Surface { get; private set; }

        /// <summary>
        /// Gets whether the face runs against the surface's normal.
        /// </summary>
        public bool IsReversed { get; private set; }
    }
}
