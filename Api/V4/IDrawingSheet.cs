using OblaLio.Api.V4.Geometry;
using Surface = OblaLio.Api.V4.Geometry.Surface;
using System.Collections;
using System.Collections.Generic;
using IHasLayer = OblaLio.Api.V4.IHasLayer;
using Plane = OblaLio.Api.V4.Geometry.Plane;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A planar drawing sheet that holds annotations, design curves and views, and may set its own
    /// units.
    /// </summary>
    public interface IDrawingSheet : IAnnotationSite, IDesignCurveSite, IDeletable, IHasGeometry<Plane>, IHasTrimmedSurface, IBounded, IHasUnits
    {
        Moniker<IDrawingSheet> Moniker { get; }
        DrawingSheet Master { get; }
        IDrawingSheet Original { get; }
        IDrawingSheet GetOccurrence(IList<Instance> pathToMaster);
        IDrawingSheet GetOccurrence(Instance instance);
        IDrawingSheet GetOccurrence(IDocObject companionOcc);
        ICollection<IDrawingView> Views { get; }
        double Width { get; set; }
        double Height { get; set; }
        /// <summary>
        /// Whether this sheet's UnitsSystem and GridSettings are used instead of the document's.
        /// </summary>
        bool OverridesDocumentUnits { get; set; }
    }
}
