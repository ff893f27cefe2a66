using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4.Modeler
{
    /// <summary>
    /// Whether a shell bounds the outside, bounds a void, or is open.
    /// </summary>
    public enum ShellType
    {
        Outer,
        Inner,
        Open
    }
}
