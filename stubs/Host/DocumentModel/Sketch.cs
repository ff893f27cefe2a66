// Stand-in for the CAD application (host): sketches - containers of design curves, on a datum plane or free in a part - and the curves in them.
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Sketch
{
    public interface ISketchCurve : IHasLayer, IBounded, OblaLio.Geometry.IHasModificationLock
    {
        ITrimmedCurve TrimmedCurve { get; set; }
    }

    public interface ISketchCurveContainer : IEvaluation
    {
        ICollection<ISketchCurve> SketchCurves { get; }
    }

    public class SketchCurveCreationInfo
    {
        public SketchCurveCreationInfo(ISketchCurveContainer container, ILayer layer)
        {
            Container = container;
            Layer = layer;
        }

        public ISketchCurveContainer Container { get; private set; }

        public ILayer Layer { get; private set; }
    }

    public class SketchCurve : LayeredEvaluation, ISketchCurve, ITransformable
    {
        ITrimmedCurve trimmedCurve;

        SketchCurve(SketchCurveCreationInfo info, ITrimmedCurve trimmedCurve)
            : base(info.Container, info.Layer)
        {
            this.trimmedCurve = trimmedCurve;
        }

        public static ISketchCurve CreateComplete(SketchCurveCreationInfo info, ITrimmedCurve shape)
        {
            return new SketchCurve(info, shape);
        }

        public ITrimmedCurve TrimmedCurve
        {
            get { return trimmedCurve; }
            set
            {
                trimmedCurve = value;
                Changed();
            }
        }

        public Box GetBoundingBox(Matrix trans)
        {
            return trimmedCurve.GetBoundingBox(trans);
        }

        public void Transform(Matrix trans)
        {
            trimmedCurve = Geometry.TrimmedCurve.Create(trimmedCurve, trans);
            Changed();
        }
    }

    // A sketch on a plane, or with no plane the free sketch of a part.
    public class Sketch : Evaluation, ISketchCurveContainer, IDCMSketchCurveContainer
    {
        readonly IPlane plane;

        internal Sketch(IEvaluation parent, IPlane plane)
            : base(parent)
        {
            this.plane = plane;
        }

        public static Sketch Create(IDatum datum, IPlane plane)
        {
            return new Sketch(datum, plane);
        }

        public IPlane Plane
        {
            get { return plane; }
        }

        public ICollection<ISketchCurve> SketchCurves
        {
            get { return GetChildren<ISketchCurve>(); }
        }
    }

    public static class SketchHelper
    {
        public static ISketchCurveContainer GetSketch(IDatum datum)
        {
            IList<Sketch> sketches = Occurrence.GetMaster(datum).GetChildren<Sketch>();
            return sketches.Count > 0 ? sketches[0] : null;
        }

        // The sketch of the part on that plane (null: the part's free sketch), made when the
        // part has none; when fresh is set a new sketch is always made.
        public static ISketchCurveContainer DemandSketch(IPart part, IPlane plane, bool fresh)
        {
            if (!fresh)
            {
                foreach (Sketch sketch in part.GetChildren<Sketch>())
                {
                    if (sketch.Plane == plane)
                        return sketch;
                }
            }
            return new Sketch(part, plane);
        }
    }
}
