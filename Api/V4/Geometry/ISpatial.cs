using System.Drawing;

namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Point projection and containment tests.
    /// </summary>
    public interface ISpatial
    {
        Point ProjectPoint(Point point);
        bool ContainsPoint(Point point);
    }
}
