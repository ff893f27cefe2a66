using System.Drawing;

namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// A surface limited by a UV box.
    /// </summary>
    public interface ITrimmedSurface : IHasGeometry<Surface>, IBounded, ISpatial
    {
        /// <summary>
        /// Hides ISpatial.ProjectPoint and returns the surface evaluation.
        /// </summary>
        SurfaceEvaluation ProjectPoint(Point point);
        BoxUV BoxUV { get; }
        double Area { get; }
        bool ContainsParam(PointUV param);
    }
}
