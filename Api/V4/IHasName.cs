using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Object with a name that can be read and changed.
    /// </summary>
    public interface IHasName
    {
        string Name { get; set; }
    }
}
