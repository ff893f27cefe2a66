// Stand-in for the CAD application (host): occurrences - an object of a component's template as seen through the component - with their master, instances and transform.
using System.Collections.Generic;
using System.Drawing;
using OblaLio.Annotations;
using OblaLio.Geometry;
using OblaLio.Modeler;
using OblaLio.Sketch;

namespace OblaLio
{
    public interface IOccurrence : IEvaluation
    {
        // The object one level down: the master, or an occurrence through the inner instances.
        IEvaluation Original { get; }
        // The instance that brings in the part this object belongs to.
        IInstance ImmediateInstance { get; }
        // The outermost instance, which lies in the part that shows the occurrence.
        IInstance RootInstance { get; }
    }

    public interface ITransformOcc
    {
        Matrix TransformFromMaster { get; }
    }

    public static class TransformOcc
    {
        public static Matrix GetTransformFromMaster(IEvaluation subject)
        {
            var occurrence = subject as ITransformOcc;
            return occurrence != null ? occurrence.TransformFromMaster : Matrix.Identity;
        }
    }

    public static class Occurrence
    {
        public static T GetMaster<T>(T subject) where T : class
        {
            object current = subject;
            var occurrence = current as IOccurrence;
            while (occurrence != null)
            {
                current = occurrence.Original;
                occurrence = current as IOccurrence;
            }
            return (T)current;
        }

        // The instances from the outermost to the one that holds the master.
        public static IList<IInstance> GetPathToMaster(IEvaluation subject)
        {
            var path = new List<IInstance>();
            var occurrence = subject as IOccurrence;
            while (occurrence != null)
            {
                path.Add(occurrence.RootInstance);
                occurrence = occurrence.Original as IOccurrence;
            }
            return path;
        }

        public static IComponent GetRootInstance(IEvaluation subject)
        {
            var occurrence = subject as IOccurrence;
            return occurrence != null ? (IComponent)occurrence.RootInstance : null;
        }

        // The occurrence of the subject through the instances of the path, outermost first.
        public static T GetEquivalentOccurrence<T, TInstance>(IList<TInstance> path, T subject)
            where T : class
            where TInstance : class, IInstance
        {
            T result = subject;
            for (int i = path.Count - 1; i >= 0; i--)
                result = path[i].GetOccurrence(result);
            return result;
        }

        // The occurrence of the subject through the same instances as the companion.
        public static IEvaluation GetEquivalentOccurrence(IEvaluation companion, IEvaluation subject)
        {
            return GetEquivalentOccurrence(GetPathToMaster(companion), subject);
        }

        internal static IEvaluation Create(Component instance, IEvaluation original)
        {
            if (original is IPart) return new PartOccurrence(instance, original);
            if (original is IComponent) return new ComponentOccurrence(instance, original);
            if (original is INominalBody) return new BodyOccurrence(instance, original);
            if (original is INominalFace) return new FaceOccurrence(instance, original);
            if (original is INominalEdge) return new EdgeOccurrence(instance, original);
            if (original is IEdgePoint) return new EdgePointOccurrence(instance, original);
            if (original is IDatum) return new DatumOccurrence(instance, original);
            if (original is ICoordinateSystem) return new CoordinateSystemOccurrence(instance, original);
            if (original is ICoordinateSystemAxis) return new AxisOccurrence(instance, original);
            if (original is ISketchCurve) return new SketchCurveOccurrence(instance, original);
            if (original is ISketchCurveContainer) return new SketchOccurrence(instance, original);
            if (original is INote) return new NoteOccurrence(instance, original);
            if (original is OblaLio.SheetMetal.ISheetMetalForm) return new SheetMetalFormOccurrence(instance, original);
            if (original is ISpotWeld) return new SpotWeldOccurrence(instance, original);
            if (original is IBlockMaterial) return new BlockMaterialOccurrence(instance, original);
            return new EvaluationOccurrence(instance, original);
        }
    }

    // An object of a component's template seen through the component. Its parent and children
    // are the occurrences of the original's; changes go to the master.
    public abstract class OccurrenceBase : IOccurrence, ITransformOcc, IHasMoniker<IEvaluation>
    {
        readonly Component instance;
        readonly IEvaluation original;

        protected OccurrenceBase(Component instance, IEvaluation original)
        {
            this.instance = instance;
            this.original = original;
        }

        public IEvaluation Original
        {
            get { return original; }
        }

        public IInstance RootInstance
        {
            get { return instance; }
        }

        public IInstance ImmediateInstance
        {
            get
            {
                var inner = original as IOccurrence;
                return inner != null ? instance.GetOccurrence(inner.ImmediateInstance) : instance;
            }
        }

        // The parent of a part is outside the template, so it is given as it is.
        public IEvaluation Parent
        {
            get
            {
                IEvaluation parent = original.Parent;
                if (parent == null || parent is IDesign || parent is Drawing.IDrawing || parent is IPresentation)
                    return parent;
                return instance.GetOccurrence(parent);
            }
        }

        public IEvalContext Context
        {
            get { return instance.Context; }
        }

        public bool IsDeleted
        {
            get { return original.IsDeleted || instance.IsDeleted; }
        }

        public bool IsImplicit
        {
            get { return original.IsImplicit; }
        }

        public IDefinition Definition
        {
            get { return original.Definition; }
        }

        public IMoniker Moniker
        {
            get { return new EvaluationMoniker(this); }
        }

        public Matrix TransformFromMaster
        {
            get { return instance.Transform * TransformOcc.GetTransformFromMaster(original); }
        }

        public IList<T> GetChildren<T>()
        {
            var result = new List<T>();
            foreach (IEvaluation child in original.GetChildren<IEvaluation>())
            {
                IEvaluation occurrence = instance.GetOccurrence(child);
                if (occurrence is T)
                    result.Add((T)occurrence);
            }
            return result;
        }

        public void Delete()
        {
            original.Delete();
        }

        protected IEvaluation OriginalObject
        {
            get { return original; }
        }

        // The transform from the original's space into the space of this occurrence.
        protected Matrix InstanceTransform
        {
            get { return instance.Transform; }
        }

        protected T Map<T>(T item) where T : class
        {
            return instance.GetOccurrence(item);
        }

        protected IList<T> MapAll<T>(IEnumerable<T> items) where T : class
        {
            var result = new List<T>();
            foreach (T item in items)
                result.Add(instance.GetOccurrence(item));
            return result;
        }
    }

    public class EvaluationOccurrence : OccurrenceBase
    {
        internal EvaluationOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }
    }

    // An occurrence with a layer: layer, colour and visibility are those of the master.
    public abstract class LayeredOccurrence : OccurrenceBase, IHasLayer
    {
        public ModificationLockType ModificationLock { get; set; }

        protected LayeredOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        IHasLayer Layered
        {
            get { return (IHasLayer)OriginalObject; }
        }

        public ILayer Layer
        {
            get { return Layered.Layer; }
            set { Layered.Layer = value; }
        }

        public Color? Color
        {
            get { return Layered.Color; }
            set { Layered.Color = value; }
        }

        public bool? Visibility
        {
            get { return Layered.Visibility; }
            set { Layered.Visibility = value; }
        }

        public Box GetBoundingBox(Matrix trans)
        {
            return ((IBounded)OriginalObject).GetBoundingBox(trans * InstanceTransform);
        }

        public void Transform(Matrix trans)
        {
            ((ITransformable)OriginalObject).Transform(InstanceTransform.Inverse * trans * InstanceTransform);
        }
    }

    public class PartOccurrence : OccurrenceBase, IPart, IHasMaterial
    {
        internal PartOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        IPart Part
        {
            get { return (IPart)OriginalObject; }
        }

        IDesign IPart.Parent
        {
            get { return Part.Parent; }
        }

        public ICollection<IComponent> Components
        {
            get { return MapAll(Part.Components); }
        }

        public ICollection<INominalBody> Bodies
        {
            get { return MapAll(Part.Bodies); }
        }

        public ICollection<IDatum> Datums
        {
            get { return MapAll(Part.Datums); }
        }

        public IMaterial OverrideMaterial
        {
            get { return ((IHasMaterial)OriginalObject).OverrideMaterial; }
            set { ((IHasMaterial)OriginalObject).OverrideMaterial = value; }
        }
    }

    public class ComponentOccurrence : OccurrenceBase, IComponent
    {
        internal ComponentOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        IComponent Component
        {
            get { return (IComponent)OriginalObject; }
        }

        IPart IComponent.Parent
        {
            get { return Map(Component.Parent); }
        }

        public IPart Source
        {
            get { return Component.Source; }
        }

        public IPart SourceOccurrence
        {
            get { return Map(Component.SourceOccurrence); }
        }

        public T GetOccurrence<T>(T subject) where T : class
        {
            return Map(Component.GetOccurrence(subject));
        }
    }

    public class BodyOccurrence : LayeredOccurrence, INominalBody, IHasMaterial, ITransformable, IScalable, INominalBodyOcc
    {
        internal BodyOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        IPart INominalBody.Parent
        {
            get { return Parent as IPart; }
        }

        INominalBody Body
        {
            get { return (INominalBody)OriginalObject; }
        }

        public bool IsLightweight
        {
            get { return ((INominalBody)OriginalObject).IsLightweight; }
        }

        public ICollection<INominalFace> Faces
        {
            get { return MapAll(Body.Faces); }
        }

        public ICollection<INominalEdge> Edges
        {
            get { return MapAll(Body.Edges); }
        }

        // The form of the master, in the master's space.
        public IDesignForm Form
        {
            get { return Body.Form; }
        }

        public FillStyle FillStyle
        {
            get { return Body.FillStyle; }
            set { Body.FillStyle = value; }
        }

        public IMaterial OverrideMaterial
        {
            get { return ((IHasMaterial)OriginalObject).OverrideMaterial; }
            set { ((IHasMaterial)OriginalObject).OverrideMaterial = value; }
        }

        public void Scale(NonUniformScale scale)
        {
            var inOriginal = new NonUniformScale(new Frame(scale.Frame, InstanceTransform.Inverse), scale.Scales);
            ((IScalable)OriginalObject).Scale(inOriginal);
        }

        public INominalBody Master
        {
            get { return (INominalBody)Occurrence.GetMaster<IEvaluation>(this); }
        }

        // The master's facet points, seen through the occurrence's transform.
        public bool TryGetExtremePoint(Direction dirA, Direction dirB, Direction dirC, out Point3D point)
        {
            var form = Master.Form as IBodyForm;
            Matrix transform = TransformFromMaster;
            var points = new List<Point3D>();
            if (form != null)
            {
                foreach (Point3D p in ExtremePoints.GetFacetPoints(form.Body))
                    points.Add(transform * p);
            }
            return ExtremePoints.TryGetExtremePoint(points, dirA, dirB, dirC, out point);
        }
    }

    // Faces and edges of occurrences keep the modeler face and edge of the master, in the
    // master's space; their bounding boxes are those of the occurrence.
    public class FaceOccurrence : OccurrenceBase, INominalFace
    {
        internal FaceOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        INominalBody INominalFace.Parent
        {
            get { return Parent as INominalBody; }
        }

        INominalFace Face
        {
            get { return (INominalFace)OriginalObject; }
        }

        public IFace ModelerFace
        {
            get { return Face.ModelerFace; }
        }

        public ICollection<INominalEdge> Edges
        {
            get { return MapAll(Face.Edges); }
        }

        public ICollection<INominalFace> AdjacentFaces
        {
            get { return MapAll(Face.AdjacentFaces); }
        }

        public Box GetBoundingBox(Matrix trans)
        {
            return Face.GetBoundingBox(trans * InstanceTransform);
        }
    }

    public class EdgeOccurrence : OccurrenceBase, INominalEdge
    {
        internal EdgeOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        INominalBody INominalEdge.Parent
        {
            get { return Parent as INominalBody; }
        }

        INominalEdge Edge
        {
            get { return (INominalEdge)OriginalObject; }
        }

        public IEdge ModelerEdge
        {
            get { return Edge.ModelerEdge; }
        }

        public ICollection<INominalFace> Faces
        {
            get { return MapAll(Edge.Faces); }
        }

        public ICollection<IEdgePoint> GetEndPoints()
        {
            return MapAll(Edge.GetEndPoints());
        }

        public Box GetBoundingBox(Matrix trans)
        {
            return Edge.GetBoundingBox(trans * InstanceTransform);
        }
    }

    public class EdgePointOccurrence : OccurrenceBase, IEdgePoint
    {
        internal EdgePointOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        public Point3D Point
        {
            get { return InstanceTransform * ((IEdgePoint)OriginalObject).Point; }
        }
    }

    public class DatumOccurrence : LayeredOccurrence, IDatum, IPlanarEvaluation, ITransformable
    {
        internal DatumOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        public IPlane Plane
        {
            get { return ((IPlanarEvaluation)OriginalObject).Plane.CreateTransformedCopy(InstanceTransform); }
        }
    }

    public class CoordinateSystemOccurrence : LayeredOccurrence, ICoordinateSystem, ICoordinateSystemOcc
    {
        internal CoordinateSystemOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        public IFrame Frame
        {
            get { return new Frame(((ICoordinateSystem)OriginalObject).Frame, InstanceTransform); }
        }

        // Handedness and type are the original's; the origin is seen through the instance.
        public bool IsDefault
        {
            get { return ((ICoordinateSystem)OriginalObject).IsDefault; }
        }

        public bool IsLeftHanded
        {
            get { return ((ICoordinateSystem)OriginalObject).IsLeftHanded; }
            set { ((ICoordinateSystem)OriginalObject).IsLeftHanded = value; }
        }

        public CoordinateType Type
        {
            get { return ((ICoordinateSystem)OriginalObject).Type; }
            set { ((ICoordinateSystem)OriginalObject).Type = value; }
        }

        public Point3D Origin
        {
            get { return Frame.Origin; }
        }
    }

    public class AxisOccurrence : OccurrenceBase, ICoordinateSystemAxis
    {
        internal AxisOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        ICoordinateSystemAxis Axis
        {
            get { return (ICoordinateSystemAxis)OriginalObject; }
        }

        public AxisId AxisId
        {
            get { return Axis.AxisId; }
        }

        public ILine Line
        {
            get { return Axis.Line.CreateTransformedCopy(InstanceTransform); }
        }
    }

    public class SketchCurveOccurrence : LayeredOccurrence, ISketchCurve, ITransformable
    {
        internal SketchCurveOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        public ITrimmedCurve TrimmedCurve
        {
            get { return Geometry.TrimmedCurve.Create(((ISketchCurve)OriginalObject).TrimmedCurve, InstanceTransform); }
            set { ((ISketchCurve)OriginalObject).TrimmedCurve = Geometry.TrimmedCurve.Create(value, InstanceTransform.Inverse); }
        }
    }

    public class SketchOccurrence : OccurrenceBase, ISketchCurveContainer
    {
        internal SketchOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        public ICollection<ISketchCurve> SketchCurves
        {
            get { return MapAll(((ISketchCurveContainer)OriginalObject).SketchCurves); }
        }
    }

    public class NoteOccurrence : LayeredOccurrence, INote
    {
        internal NoteOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        INote Note
        {
            get { return (INote)OriginalObject; }
        }

        public IText NoteText
        {
            get { return Note.NoteText; }
        }

        public ParamUV PlaneLocation
        {
            get { return Note.PlaneLocation; }
            set { Note.PlaneLocation = value; }
        }

        public IFrame Frame
        {
            get { return new Frame(Note.Frame, InstanceTransform); }
            set { Note.Frame = new Frame(value, InstanceTransform.Inverse); }
        }

        public CosmeticSpaceType CosmeticSpace
        {
            get { return Note.CosmeticSpace; }
            set { Note.CosmeticSpace = value; }
        }
    }
}
