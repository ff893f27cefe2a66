namespace OblaLio.Api.V4
{
    /// <summary>
    /// Internal link to the spatial object wrapped inside.
    /// </summary>
    internal interface IWrapper_ISpatial
    {
        OblaLio.Geometry.ISpatial Subject { get; }
    }
}
