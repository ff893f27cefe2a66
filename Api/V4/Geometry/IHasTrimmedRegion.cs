namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Shape of a bounded solid region.
    /// </summary>
    public interface IHasTrimmedRegion
    {
        ITrimmedRegion Shape { get; }
    }
}
