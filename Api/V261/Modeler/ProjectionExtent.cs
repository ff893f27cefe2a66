namespace OblaLio.Api.V261.Modeler
{
    /// <summary>
    /// Which faces a projection considers.
    /// </summary>
    public enum ProjectionExtent
    {
        /// <summary>All faces.</summary>
        AllFaces,

        /// <summary>The closest faces only.</summary>
        ClosestFaces
    }
}
