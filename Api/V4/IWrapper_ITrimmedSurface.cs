namespace OblaLio.Api.V4
{
    /// <summary>
    /// Internal link to the trimmed surface wrapped inside.
    /// </summary>
    internal interface IWrapper_ITrimmedSurface
    {
        OblaLio.Geometry.ITrimmedSurface Subject { get; }
    }
}
