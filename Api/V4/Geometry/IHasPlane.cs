namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Object that lies in a plane.
    /// </summary>
    public interface IHasPlane
    {
        Plane Plane { get; }
    }
}
