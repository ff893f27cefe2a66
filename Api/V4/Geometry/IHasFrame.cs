namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Object that has a frame.
    /// </summary>
    public interface IHasFrame
    {
        Frame Frame { get; }
    }
}
