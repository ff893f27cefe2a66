namespace OblaLio.Api.V261
{
    /// <summary>
    /// The kind of coordinates a coordinate system gives.
    /// </summary>
    public enum CoordinateType
    {
        /// <summary>Cartesian coordinates.</summary>
        Cartesian,
        /// <summary>Cylindrical coordinates.</summary>
        Cylindrical
    }
}
