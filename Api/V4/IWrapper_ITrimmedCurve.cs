namespace OblaLio.Api.V4
{
    /// <summary>
    /// Internal link to the trimmed curve wrapped inside.
    /// </summary>
    internal interface IWrapper_ITrimmedCurve
    {
        OblaLio.Geometry.ITrimmedCurve Subject { get; }
    }
}
