namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// A region with volume and surface area.
    /// </summary>
    public interface ITrimmedRegion : IBounded, ISpatial
    {
        double Volume { get; }
        double SurfaceArea { get; }
    }
}
