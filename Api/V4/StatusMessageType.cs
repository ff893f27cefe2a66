using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Severity of a message shown in the status bar.
    /// </summary>
    public enum StatusMessageType
    {
        Error,
        Information,
        Warning
    }
}
