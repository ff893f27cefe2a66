namespace OblaLio.Api.V4
{
    /// <summary>
    /// Internal link to the bounded object wrapped inside.
    /// </summary>
    internal interface IWrapper_IBounded
    {
        OblaLio.Geometry.IBounded Subject { get; }
    }
}
