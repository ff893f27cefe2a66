using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Units and grid settings for a document or a sheet.
    /// </summary>
    public interface IHasUnits
    {
        UnitsSystem UnitsSystem { get; set; }
        GridSettings GridSettings { get; set; }
    }

    public enum UnitsSystem
    {
        Metric,
        Imperial
    }
}
