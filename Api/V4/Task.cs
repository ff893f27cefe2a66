using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A parameterless action, not System.Threading.Tasks.Task.
    /// </summary>
    public delegate void Task();
}
