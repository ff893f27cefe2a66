using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Formats a window can be exported to.
    /// </summary>
    public enum WindowExportFormat
    {
        AutoCadDwg,
        AutoCadDxf,
        Vrml,
        Xaml,
        Stl,
        Bmp,
        Jpeg,
        Png,
        Obj,
        Tiff,
        Gif,
    }
}
