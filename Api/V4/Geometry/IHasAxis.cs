namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Object that has a line as its axis.
    /// </summary>
    public interface IHasAxis
    {
        Line Axis { get; }
    }
}
