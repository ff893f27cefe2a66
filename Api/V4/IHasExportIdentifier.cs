using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Identifier written out for the object on export.
    /// </summary>
    public interface IHasExportIdentifier
    {
        string ExportIdentifier { get; }
    }
}
