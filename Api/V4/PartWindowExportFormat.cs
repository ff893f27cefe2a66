namespace OblaLio.Api.V4
{
    /// <summary>
    /// Formats the part shown in a window can be exported to.
    /// </summary>
    public enum PartWindowExportFormat
    {
        StlBinary,
    }
}
