namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Gives the geometry and whether it is reversed.
    /// </summary>
    public interface IHasGeometry
    {
        Geometry Geometry { get; }
        TFilter GetGeometry<TFilter>() where TFilter : Geometry;
        bool IsReversed { get; }
    }

    public interface IHasGeometry<TGeometry> : IHasGeometry where TGeometry : Geometry
    {
        new TGeometry Geometry { get; }
        /// <summary>
        /// Narrows the filter to the typed geometry.
        /// </summary>
        new TFilter GetGeometry<TFilter>() where TFilter : TGeometry;
    }
}
