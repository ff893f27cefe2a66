namespace OblaLio.Api.V4
{
    /// <summary>
    /// Internal link to the layered object wrapped inside.
    /// </summary>
    internal interface IWrapper_IHasLayer
    {
        OblaLio.IHasLayer Subject { get; }
    }
}
