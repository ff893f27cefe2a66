// Stand-in for the CAD application (host): what the V261 Melmedex methods reach - geometric objects and their
// parents, the display quality settings, the structure tree of a document, the feature-track messages of the
// scripting helpers.
using System;
using System.Collections.Generic;

namespace OblaLio
{
    // Objects with geometry that bounds them: bodies, faces, edges and their end points.
    public interface IBoundedGeometric : IEvaluation
    {
    }

    public static class EvaluationParents
    {
        public static IEvaluation GetInternalParent(this IEvaluation evaluation)
        {
            if (evaluation == null) throw new ArgumentNullException("evaluation");
            return evaluation.Parent;
        }
    }

    // The tolerances of a custom display quality.
    public class CustomTessQuality
    {
        public CustomTessQuality(double surfaceTolerance, double normalTolerance, double maxEdgeLength)
        {
            SurfaceTolerance = surfaceTolerance;
            NormalTolerance = normalTolerance;
            MaxEdgeLength = maxEdgeLength;
        }

        public double SurfaceTolerance { get; private set; }
        public double NormalTolerance { get; private set; }
        public double MaxEdgeLength { get; private set; }
    }

    public sealed partial class UserSettings
    {
        // The display quality of new bodies: a level, or TessellationInfo.CustomTessellationQuality with CustomTessQuality.
        public int TessellationQuality { get; set; }
        public CustomTessQuality CustomTessQuality { get; set; }
    }

}

namespace OblaLio.Commands.Scripting.Helpers
{
    public static partial class APIHelper
    {
        public class FeatureTrackCommandCompleteArgs : EventArgs
        {
        }

        public class FeatureTrackMessageArgs : EventArgs
        {
            public FeatureTrackMessageArgs(string message, FeatureTrackMessageType type)
            {
                Message = message;
                Type = type;
            }

            public string Message { get; private set; }
            public FeatureTrackMessageType Type { get; private set; }
        }

        public static event EventHandler<SubjectEventArgs<ICollection<IEvaluation>>> Deleted;
        public static event EventHandler<System.ComponentModel.CancelEventArgs> Deleting;
        public static event EventHandler<FeatureTrackCommandCompleteArgs> FeatureTrackStateCommandComplete;
        public static event EventHandler<FeatureTrackMessageArgs> FeatureTrackMessage;

        // Deleting objects: the handlers may cancel (they get the objects as the sender); else they are deleted.
        public static bool Delete(ICollection<IEvaluation> objects)
        {
            var deleting = Deleting;
            var args = new System.ComponentModel.CancelEventArgs();
            if (deleting != null) deleting(objects, args);
            if (args.Cancel) return false;
            foreach (var item in objects) item.Delete();
            var deleted = Deleted;
            if (deleted != null) deleted(null, new SubjectEventArgs<ICollection<IEvaluation>>(objects));
            return true;
        }

        public static void OnFeatureTrackCommandComplete()
        {
            var handler = FeatureTrackStateCommandComplete;
            if (handler != null) handler(null, new FeatureTrackCommandCompleteArgs());
        }

        public static void OnFeatureTrackMessage(string message, FeatureTrackMessageType type)
        {
            var handler = FeatureTrackMessage;
            if (handler != null) handler(null, new FeatureTrackMessageArgs(message, type));
        }
    }
}

namespace OblaLio
{
    // The moniker of a master object: its id in the document.
    [Serializable]
    public class BasicMoniker : EvaluationMoniker
    {
        public BasicMoniker(IEvaluation subject)
            : base(subject)
        {
            Id = subject.Definition.Id;
        }

        public Guid Id { get; private set; }
    }

    public partial interface IDocument
    {
        Guid Id { get; }
        long RuntimeKey { get; }
        OblaLio.Modeler.ObjectId GetObjectId(Guid id);
        void AddReplacement(IMoniker original, IMoniker replacement);
    }

    public partial class Document
    {
        static long lastRuntimeKey;
        readonly Guid id = Guid.NewGuid();
        readonly long runtimeKey = System.Threading.Interlocked.Increment(ref lastRuntimeKey);
        readonly Dictionary<Guid, OblaLio.Modeler.ObjectId> objectIds = new Dictionary<Guid, OblaLio.Modeler.ObjectId>();
        readonly Dictionary<IMoniker, IMoniker> replacements = new Dictionary<IMoniker, IMoniker>();

        public Guid Id { get { return id; } }

        public long RuntimeKey { get { return runtimeKey; } }

        // Each object id of the document gets the next number, the first time it is asked for.
        public OblaLio.Modeler.ObjectId GetObjectId(Guid objectId)
        {
            OblaLio.Modeler.ObjectId result;
            if (!objectIds.TryGetValue(objectId, out result))
                objectIds.Add(objectId, result = new OblaLio.Modeler.ObjectId(0, objectIds.Count + 1));
            return result;
        }

        public void AddReplacement(IMoniker original, IMoniker replacement)
        {
            if (original == null) throw new ArgumentNullException("original");
            replacements[original] = replacement;
        }
    }

    public sealed partial class DocManager
    {
        // Documents that nothing holds any more are closed; this stand-in keeps a document until it is closed.
        public void RetireUnusedDocuments(bool includeCompanions, bool includeUnreferenced)
        {
        }
    }

    public partial interface IApplication
    {
        object GetAddIn(string typeName);
        bool TryGetInvariantString(string text, out string invariantText);
        bool TryUpgradeNamedSelection(INamedSelection group);
        IComponent InsertComponent(IPart parent, string path, bool strictImport, object options);
    }

    public partial class OblaLioApplication
    {
        public object GetAddIn(string typeName)
        {
            AddInRegistration registration;
            return typeName != null && addIns.TryGetValue(typeName, out registration) ? registration.AddIn : null;
        }

        // The application runs in one language, so a command name is its own invariant name.
        public bool TryGetInvariantString(string text, out string invariantText)
        {
            invariantText = text;
            return !string.IsNullOrEmpty(text);
        }

        // Groups made here are already of the current kind.
        public bool TryUpgradeNamedSelection(INamedSelection group)
        {
            if (group == null) throw new ArgumentNullException("group");
            return false;
        }

        public IComponent InsertComponent(IPart parent, string path, bool strictImport, object options)
        {
            return InsertComponent(parent, path, strictImport);
        }
    }

    public partial interface IMainForm
    {
        void CloseAllScriptWindows();
    }

    public partial class MainFormRibbon
    {
        public int OpenScriptWindows { get; set; }

        public void CloseAllScriptWindows()
        {
            OpenScriptWindows = 0;
        }
    }

    public partial interface INominalBody : IBoundedGeometric
    {
        bool IsLightweight { get; }
    }

    public partial class NominalBody
    {
        // The body's modeler body is replaced, as when it is switched between lightweight and full.
        internal void ReplaceBody(OblaLio.Modeler.ISolidBody body)
        {
            form = new BodyForm(this, body);
        }

        public bool IsLightweight
        {
            get { return Form.Body is OblaLio.Modeler.IStrideBody; }
        }
    }

    // The meshing suppress attribute: kept per object.
    public static class MeshingAttributeHelper
    {
        static readonly HashSet<IEvaluation> suppressed = new HashSet<IEvaluation>();

        internal static HashSet<IEvaluation> Suppressed { get { return suppressed; } }

        public static bool IsSuppressed(IEvaluation item)
        {
            return item != null && suppressed.Contains(item);
        }

        // The suppressed edges and edge points of the object (and of its children when asked).
        public static bool GetSuppressedEntities(IEvaluation parent, bool includeChildren, out ICollection<IEvaluation> entities)
        {
            if (parent == null) throw new ArgumentNullException("parent");
            entities = new List<IEvaluation>();
            foreach (IEvaluation item in suppressed)
            {
                for (IEvaluation p = item.Parent; p != null; p = includeChildren ? p.Parent : null)
                {
                    if (ReferenceEquals(p, parent))
                    {
                        entities.Add(item);
                        break;
                    }
                }
            }
            return entities.Count > 0;
        }
    }

}

namespace OblaLio.Commands
{
    using OblaLio.Collections;
    using OblaLio.Modeler;

    public static class MeshingAttributeCommandHelper
    {
        public static bool SetSuppressAttribute(IBoundedGeometric item)
        {
            if (item == null) throw new ArgumentNullException("item");
            return MeshingAttributeHelper.Suppressed.Add(item);
        }

        public static bool RemoveSuppressAttribute(IBoundedGeometric item)
        {
            return RemoveSuppressAttribute(new List<IBoundedGeometric> { item });
        }

        // For a body, its edges and their end points lose the attribute too.
        public static bool RemoveSuppressAttribute(INominalBody body)
        {
            if (body == null) throw new ArgumentNullException("body");
            var items = new List<IBoundedGeometric> { body };
            foreach (INominalFace face in body.Faces)
            {
                foreach (INominalEdge edge in face.Edges)
                {
                    items.Add(edge);
                    foreach (IEdgePoint end in edge.GetEndPoints())
                        items.Add(end);
                }
            }
            return RemoveSuppressAttribute(items);
        }

        public static bool RemoveSuppressAttribute(ICollection<IBoundedGeometric> items)
        {
            if (items == null) throw new ArgumentNullException("items");
            bool removed = false;
            foreach (IBoundedGeometric item in items)
                removed |= item != null && MeshingAttributeHelper.Suppressed.Remove(item);
            return removed;
        }
    }

    // Warping by a mesh needs the mesh deformation solver, which is not part of this stand-in: the body comes back as it is.
    public static class MeshBodyHelper
    {
        public static IList<INominalBody> WarpBodyNew(INominalBody body, IMesh mesh, bool negateDeformation, double fitTolerance, out IDictionary<IFace, IFace> faceMap)
        {
            return WarpBodyNew(body, mesh, mesh, negateDeformation, fitTolerance, out faceMap);
        }

        public static IList<INominalBody> WarpBodyNew(INominalBody body, IMesh originalMesh, IMesh deformedMesh, bool negateDeformation, double fitTolerance, out IDictionary<IFace, IFace> faceMap)
        {
            if (body == null) throw new ArgumentNullException("body");
            faceMap = new Dictionary<IFace, IFace>();
            foreach (IFace face in body.Form.Body.Faces)
                faceMap[face] = face;
            return new List<INominalBody> { body };
        }
    }

    // Switches lightweight bodies to full bodies.
    public class ToggleStrideCommand : SessionCommand
    {
        readonly ICollection<INominalBody> bodies;

        public ToggleStrideCommand(OblaLio.UserInterface.IInteractionWindow window, ICollection<INominalBody> bodies)
            : base("Toggle Lightweight")
        {
            this.bodies = bodies;
        }

        public IDictionary<int, int> LightToHeavyWeightModelerIds { get; private set; }

        protected internal override bool Run()
        {
            var ids = new Dictionary<int, int>();
            foreach (INominalBody body in bodies)
            {
                var stride = body.Form.Body as IStrideBody;
                if (stride == null)
                    return false;
                Dictionary<ISolidBody, ISolidBody> bodyMap;
                Dictionary<IFace, IFace> faceMap;
                Dictionary<IEdge, IEdge> edgeMap;
                ISolidBody full = OblaLio.Commands.TranslatorPlugIns.StrideTranslator.ConvertFromFullStride(new List<ISolidBody> { stride }, out bodyMap, out faceMap, out edgeMap).GetMemberByIndex(0);
                foreach (var pair in faceMap)
                    ids[pair.Key.Key.Value] = pair.Value.Key.Value;
                foreach (var pair in edgeMap)
                    ids[pair.Key.Key.Value] = pair.Value.Key.Value;
                ((NominalBody)body).ReplaceBody(full);
            }
            LightToHeavyWeightModelerIds = ids;
            return true;
        }
    }
}

namespace OblaLio.Modeler
{
    using System.Linq;
    using OblaLio.Geometry;

    // What a ray meets: a face (with its parameters) or an edge, and the point.
    public interface ISelectedGeometry
    {
        object Target { get; }
        Point3D Point { get; }
    }

    public interface ISelectedFace : ISelectedGeometry
    {
        IFace Face { get; }
        ParamUV? UV { get; }
    }

    public interface ISelectedEdge : ISelectedGeometry
    {
        IEdge Edge { get; }
    }

    class SelectedFace : ISelectedFace
    {
        public SelectedFace(IFace face, Point3D point, ParamUV? uv, double distance)
        {
            Face = face;
            Point = point;
            UV = uv;
            Distance = distance;
        }

        public object Target { get { return Face; } }
        public IFace Face { get; private set; }
        public Point3D Point { get; private set; }
        public ParamUV? UV { get; private set; }
        public double Distance { get; private set; }
    }

    // The faces of a ray fire, for one point.
    public class RayFireResult
    {
        public RayFireResult(IList<FaceEvaluation> results)
        {
            Results = results;
        }

        public IList<FaceEvaluation> Results { get; private set; }
    }

    public static class RayFire
    {
        // The faces that the ray from the origin along the direction meets within the distance,
        // in the order of the faces. Only planar faces are met: the ray is intersected with each face's plane
        // and the point kept when it lies inside the face.
        internal static List<SelectedFace> Hits(IEnumerable<IFace> faces, Point3D origin, Direction direction, double minDistance, double maxDistance, bool withUV)
        {
            var hits = new List<SelectedFace>();
            foreach (IFace face in faces)
            {
                IPlane plane = face.GetSurface<IPlane>();
                if (plane == null)
                    continue;
                double along = Vector.Dot(direction, plane.Frame.DirZ);
                if (Math.Abs(along) < 1e-12)
                    continue;
                double t = Vector.Dot(plane.Frame.Origin - origin, plane.Frame.DirZ) / along;
                if (t < minDistance || t > maxDistance)
                    continue;
                Point3D point = origin + direction.UnitVector * t;
                ParamUV param = face.ProjectPoint(point).Param;
                if (!face.ContainsParam(param))
                    continue;
                hits.Add(new SelectedFace(face, point, withUV ? param : (ParamUV?)null, t));
            }
            return hits;
        }

        public static ICollection<ISelectedGeometry> SelectGeometry(this ISolidBody body, ILine ray, ICollection<IFace> faces, double maxDistance, bool withUV)
        {
            if (body == null) throw new ArgumentNullException("body");
            if (ray == null) throw new ArgumentNullException("ray");
            return Hits(faces ?? body.Faces, ray.Origin, ray.Direction, 0, maxDistance, true).ToList<ISelectedGeometry>();
        }

        public static IList<ICollection<ISelectedGeometry>> SelectGeometry(this ISolidBody body, Direction direction, double rayRadius, ICollection<Point3D> points, ICollection<IFace> faces, bool tightTolerance, double maxDistance, bool withUV)
        {
            if (body == null) throw new ArgumentNullException("body");
            if (points == null) throw new ArgumentNullException("points");
            return points.Select(point => (ICollection<ISelectedGeometry>)Hits(faces ?? body.Faces, point, direction, 0, maxDistance, withUV).ToList<ISelectedGeometry>()).ToList();
        }

        public static ICollection<RayFireResult> RayPickFaces(this IModeler modeler, ISolidBody body, ICollection<IFace> faces, ICollection<Point3D> points, RayFireOptions options)
        {
            if (body == null) throw new ArgumentNullException("body");
            if (options == null) throw new ArgumentNullException("options");
            var results = new List<RayFireResult>();
            foreach (Point3D point in points)
            {
                var evaluations = new List<FaceEvaluation>();
                foreach (SelectedFace hit in Hits(faces ?? body.Faces, point, options.Direction, options.MinDistance, options.MaxDistance, true).OrderBy(h => h.Distance))
                {
                    if (options.MaxHits > 0 && evaluations.Count == options.MaxHits)
                        break;
                    ISurfaceEvaluation eval = hit.Face.ProjectPoint(hit.Point);
                    Direction normal = hit.Face.IsReversed ? -eval.Normal : eval.Normal;
                    if (!options.PickBackFaces && Vector.Dot(normal, options.Direction) > 0)
                        continue;
                    evaluations.Add(new FaceEvaluation(hit.Face, eval.Param, hit.Point, normal, null));
                }
                results.Add(new RayFireResult(evaluations));
            }
            return results;
        }
    }

    public static partial class DefaultModeler
    {
        // The stand-in modeler is not the ACIS kernel.
        public static bool IsAcis
        {
            get { return false; }
        }
    }

    public enum AttributeType
    {
        ProductInstanceName,
        PartName
    }

    // Named attributes of topology, as translators set them.
    public interface IHasAttributes
    {
        string GetAttribute(AttributeType type);
        void SetAttribute(AttributeType type, string value);
    }

    internal sealed partial class Body : IHasAttributes
    {
        readonly Dictionary<AttributeType, string> attributes = new Dictionary<AttributeType, string>();

        public string GetAttribute(AttributeType type)
        {
            string value;
            return attributes.TryGetValue(type, out value) ? value : null;
        }

        public void SetAttribute(AttributeType type, string value)
        {
            attributes[type] = value;
        }
    }

    public static class BodyCollisions
    {
        public static CollisionType GetCollisionType(this ISolidBody body, ISolidBody other, Matrix transform, Matrix otherTransform)
        {
            return BodyCollision.Classify(body, transform, other, otherTransform);
        }
    }

    public enum OffsetCurveGapType
    {
        Round,
        Natural
    }

    // A lightweight body: read from a file and not yet converted to a full body.
    public interface IStrideBody : ISolidBody
    {
    }

    public class LightweightModeler
    {
        // A hybrid body keeps its full geometry; the tracker hears of the body being replaced by it.
        public void CreateHybridBody(ISolidBody body, BodyReplacementModificationAndCreationTracker tracker)
        {
            if (body == null) throw new ArgumentNullException("body");
            tracker.OnReplaceBody(body, body);
        }
    }

    public abstract class MixedModeler
    {
        public LightweightModeler LightweightModeler { get; } = new LightweightModeler();
    }

    internal partial class PlainModeler : MixedModeler
    {
    }

    public partial class BodyReplacementModificationAndCreationTracker : IDisposable
    {
        public BodyReplacementModificationAndCreationTracker(INominalBody body, ICollection<INominalBody> created)
            : this(body)
        {
            events.Add("Start");
        }

        public void Dispose()
        {
            Commit();
        }
    }

    public class EdgeModificationTracker
    {
    }

    public interface IBodyDisplay
    {
        int TessellationQuality { get; }
        CustomTessQuality CustomTessQuality { get; }
        void BuildBodyFaceting(bool rebuild, TessellationInfo info, object progress);
    }

    public partial class BodyDisplay : IBodyDisplay
    {
        public int TessellationQuality
        {
            get { return OblaLio.UserInterface.GraphicsSceneContext.GetBodyDisplayTessellationInfo(body).TessellationQuality; }
        }

        public CustomTessQuality CustomTessQuality
        {
            get
            {
                TessellationInfo info = OblaLio.UserInterface.GraphicsSceneContext.GetBodyDisplayTessellationInfo(body);
                return info.TessellationQuality == TessellationInfo.CustomTessellationQuality
                    ? new CustomTessQuality(info.SurfaceDeviation, info.AngleDeviation, info.MaximumEdgeLength)
                    : null;
            }
        }

        // The body's faceting is made again with the tolerances given (custom quality); a quality level
        // given without tolerances gets them for the body's size.
        public void BuildBodyFaceting(bool rebuild, TessellationInfo info, object progress)
        {
            if (info == null) throw new ArgumentNullException("info");
            if (info.SurfaceDeviation > 0)
                info.TessellationQuality = TessellationInfo.CustomTessellationQuality;
            else
                TessellationInfo.GetTessellationParameters(info, ModelerType.Plain, body.Form.Body.GetExactCostlyBoundingBox(Matrix.Identity).Diameter);
            OblaLio.UserInterface.GraphicsSceneContext.SetBodyTessellation(body, info);
        }
    }

    public static class ModelerQueries
    {
        // Vertices that lie within the tolerance of the frame's XY plane are moved onto it.
        public static void RepairBodyVerticesInXYPlane(this IModeler modeler, ISolidBody body, Matrix frame, double cutoffTol)
        {
            if (body == null) throw new ArgumentNullException("body");
            Matrix toFrame = frame.Inverse;
            foreach (Vertex vertex in body.Vertices.OfType<Vertex>())
            {
                Point3D local = toFrame * vertex.position;
                if (local.Z != 0 && Math.Abs(local.Z) < cutoffTol)
                    vertex.position = frame * new Point3D(local.X, local.Y, 0);
            }
        }

        // A curve has a Frenet frame where it bends: lines do not.
        public static bool IsFrenetFriendly(this IModeler modeler, IEdge edge)
        {
            if (edge == null) throw new ArgumentNullException("edge");
            return !(edge.Geometry is ILine);
        }

        // Each edge of the loop moved by the distance in the face's plane, away from the face.
        public static ICollection<ITrimmedCurve> OffsetLoops(this IModeler modeler, ICollection<IEdge> edges, double distance, OffsetCurveGapType gapType, IFace face)
        {
            if (edges == null) throw new ArgumentNullException("edges");
            if (face == null) throw new ArgumentNullException("face");
            var result = new List<ITrimmedCurve>();
            foreach (IEdge edge in edges)
            {
                Point3D mid = edge.MidPoint;
                Direction tangent = edge.Geometry.ProjectPoint(mid).Tangent;
                ISurfaceEvaluation eval = face.ProjectPoint(mid);
                Vector side = Direction.Cross(eval.Normal, tangent).UnitVector;
                if (face.ContainsParam(face.ProjectPoint(mid + side * 1e-6).Param))
                    side = -side;
                ICurve moved = edge.Geometry.CreateTransformedCopy(Matrix.CreateTranslation(side * distance));
                result.Add(new TrimmedCurve(moved, edge.Interval));
            }
            return result;
        }

        public static bool Extend(this ISolidBody body, ICollection<IEdge> edges, double distance, OblaLio.Commands.Simplification.ReplaceFace.SheetExtendOptions options, object progress, EdgeModificationTracker tracker)
        {
            if (body == null) throw new ArgumentNullException("body");
            // Extending sheets needs the solid modeler.
            return false;
        }
    }

    // Splitting open bodies needs the solid modeler; nothing is split.
    public static class SplitOpenTarget
    {
        public static bool Split(ISolidBody target, ICollection<ISolidBody> tools, ICollection<IPlane> planes, bool extendIntersections, object progress)
        {
            if (target == null) throw new ArgumentNullException("target");
            return false;
        }
    }
}

namespace OblaLio.UserInterface
{
    using OblaLio.Geometry;

    public static partial class GraphicsSceneContext
    {
        internal static void SetBodyTessellation(INominalBody body, TessellationInfo info)
        {
            tessellations.Remove(body);
            tessellations.Add(body, info);
            displays.Remove(body);
        }
    }
}

namespace OblaLio.Geometry
{
    public partial class TessellationInfo
    {
        // A quality level: the tolerances come from the body's size when it is faceted.
        public TessellationInfo(int quality, bool optimizeForMesh, bool multiThreaded)
            : this(0, 0)
        {
            TessellationQuality = quality;
        }
    }
}

namespace OblaLio.Collections
{
    public static class CollectionMembers
    {
        public static T GetMemberByIndex<T>(this ICollection<T> collection, int index)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            return System.Linq.Enumerable.ElementAt(collection, index);
        }
    }
}

namespace OblaLio.Commands.Simplification.ReplaceFace
{
    // How sheet edges are extended.
    public class SheetExtendOptions
    {
    }
}

namespace OblaLio.UserInterface
{
    public partial interface IInteractionWindow
    {
        string MelmedexSystemName { get; set; }
    }

    public partial class GraphicsWindow
    {
        public string MelmedexSystemName { get; set; }
    }
}

namespace OblaLio.Commands.TranslatorPlugIns.NonUi
{
    // A node of the structure tree; part nodes name the file they were read from.
    public interface IStructureNode
    {
        ICollection<IStructureNode> Children { get; }
    }

    public interface IStructurePartNode : IStructureNode
    {
        string FilePath { get; }
    }
}

namespace OblaLio.Commands.TranslatorPlugIns
{
    using OblaLio.Commands.TranslatorPlugIns.NonUi;
    using OblaLio.Modeler;

    // Lightweight bodies and product structures come from the lightweight file reader, which is not part of this stand-in.
    public static class StrideTranslator
    {
        public static ICollection<ISolidBody> ConvertFromFullStride(List<ISolidBody> bodies)
        {
            Dictionary<ISolidBody, ISolidBody> bodyMap;
            Dictionary<IFace, IFace> faceMap;
            Dictionary<IEdge, IEdge> edgeMap;
            return ConvertFromFullStride(bodies, out bodyMap, out faceMap, out edgeMap);
        }

        // Each body becomes a full copy; the maps lead from the old topology to the new.
        public static ICollection<ISolidBody> ConvertFromFullStride(List<ISolidBody> bodies, out Dictionary<ISolidBody, ISolidBody> bodyMap, out Dictionary<IFace, IFace> faceMap, out Dictionary<IEdge, IEdge> edgeMap)
        {
            if (bodies == null) throw new ArgumentNullException("bodies");
            bodyMap = new Dictionary<ISolidBody, ISolidBody>();
            faceMap = new Dictionary<IFace, IFace>();
            edgeMap = new Dictionary<IEdge, IEdge>();
            var result = new List<ISolidBody>();
            foreach (ISolidBody body in bodies)
            {
                var tracker = new CopyTracker(TrackerOptions.OldToNewFaces | TrackerOptions.OldToNewEdges);
                ISolidBody copy = body.Copy(tracker);
                bodyMap[body] = copy;
                foreach (IFace face in copy.Faces)
                    faceMap[tracker.GetOldFace(face)] = face;
                foreach (IEdge edge in copy.Edges)
                    edgeMap[tracker.GetOldEdge(edge)] = edge;
                result.Add(copy);
            }
            return result;
        }

        // No product reader here: no structure is read.
        public static IStructureNode LoadStructure(string path, string options)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentException("The path is empty.", "path");
            return null;
        }
    }
}

namespace OblaLio.Commands.StrongSegmentation
{
    using OblaLio.Geometry;

    // A mesh handed to segmentation: its vertices, polygons and edges as given.
    public class MelmedexMeshProxy
    {
        readonly Point3D[] vertices;
        readonly int[] polygons;
        readonly int[] edges;

        public MelmedexMeshProxy(Point3D[] vertices, int[] polygons, int[] edges, object owner)
        {
            this.vertices = vertices;
            this.polygons = polygons;
            this.edges = edges;
        }
    }
}

namespace OblaLio.Modeler
{
    // Keeps the attributes of the items while they are changed; the items are held until disposed.
    public sealed class MergeAttributeModifier<T> : IDisposable
    {
        ICollection<T> items;

        public MergeAttributeModifier(ICollection<T> items)
        {
            this.items = items;
        }

        public void Dispose()
        {
            items = null;
        }
    }
}

namespace OblaLio.Commands
{
    using OblaLio.Geometry;
    using OblaLio.Modeler;

    public static partial class PatchHelper
    {
        public static ISolidBody CreatePatchSheet(IPart part, ISolidBody target, ICollection<ITrimmedCurve> curves, double tolerance)
        {
            double deviation;
            PatchErrorInfo info;
            return CreatePatchSheet(curves, tolerance, out deviation, out info);
        }
    }
}

namespace OblaLio.Commands.Scripting
{
    // Finds an object of the active document by the id a script names it by.
    public static class SelectionHelper
    {
        public static IEvaluation GetFromId(string id)
        {
            Guid guid;
            if (!Guid.TryParse(id, out guid))
                return null;
            foreach (IDocument document in DocManager.Instance.Documents)
            {
                var context = DocManager.Instance.GetContext(document) as EvalContext;
                IEvaluation found = context == null ? null : context.Find(guid);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

namespace OblaLio
{
    public sealed partial class UserSettings
    {
        public bool MultiThreadedFaceting { get; set; }
        public bool OptimizeForMesh { get; set; }
    }
}

namespace OblaLio.Properties
{
    using System.IO;

    // Reads the user settings file again.
    public static class SettingsAPIHelper
    {
        public static string LoadedSettings { get; private set; }

        public static void Reset(bool headless)
        {
            LoadedSettings = File.ReadAllText(OblaLio.SessionCore.SessionCore.ApplicationContext.ConfigurationFilePath);
        }
    }
}

namespace OblaLio.SessionCore
{
    using System.IO;

    public sealed partial class SessionCore
    {
        public static ApplicationContext ApplicationContext { get; } = new ApplicationContext();
    }

    // The application's state: its settings file, default ribbon tab, drag-drop filter and group selection.
    public class ApplicationContext
    {
        string configurationFilePath;

        public string DefaultTabName { get; set; }

        public string DragDropFilePreSelection { get; private set; }

        public bool IsHeadless
        {
            get { return true; }
        }

        // The user settings file: OBLALIO_SETTINGS_FILE, else one in the temporary folder; made empty when missing.
        public string ConfigurationFilePath
        {
            get
            {
                if (configurationFilePath == null)
                {
                    configurationFilePath = Environment.GetEnvironmentVariable("OBLALIO_SETTINGS_FILE");
                    if (string.IsNullOrEmpty(configurationFilePath))
                        configurationFilePath = Path.Combine(Path.GetTempPath(), "OblaLio", "UserSettings.config");
                }
                if (!File.Exists(configurationFilePath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(configurationFilePath)));
                    File.WriteAllText(configurationFilePath, string.Empty);
                }
                return configurationFilePath;
            }
        }

        public event EventHandler<ICollection<IEvaluation>> SelectedGroupChanged;

        public void SetDragDropFilePreSelection(string filter)
        {
            DragDropFilePreSelection = filter;
        }

        public void OnSelectedGroupChanged(ICollection<IEvaluation> selection)
        {
            var handler = SelectedGroupChanged;
            if (handler != null) handler(this, selection);
        }
    }

    public static partial class ScriptHelper
    {
        public static bool IsScriptRunning { get; set; }

        public static T ExecuteAllOnMainThread<T>(Func<T> function)
        {
            return function();
        }

        public static void ExecuteScriptOnMainThread(Action action)
        {
            action();
        }

        public static T ExecuteScriptOnMainThread<T>(Func<T> function)
        {
            return function();
        }
    }
}

namespace OblaLio.UserInterface
{
    using OblaLio.Modeler;

    public sealed partial class Session
    {
        public bool UpdateFromUndoRedo { get; set; }

        public void StartCommand(string commandName, bool isApiCommand, bool ignoreTracking, bool a, bool b, bool c)
        {
            StartCommand(commandName);
        }

        public void EndCommand(bool succeeded, bool addToLastCommand)
        {
            EndCommand(succeeded);
        }

        // The action runs when the command in progress is complete, or now when none is.
        public void WhenCommandCompleted(Action action)
        {
            if (action == null) throw new ArgumentNullException("action");
            if (openCommands.Count == 0)
            {
                action();
                return;
            }
            EventHandler<CommandCommittedEventArgs> once = null;
            once = (sender, e) =>
            {
                CommandCompleted -= once;
                action();
            };
            CommandCompleted += once;
        }
    }

    public partial class ScriptEnvironment
    {
        public bool CanUseMetaData { get; set; }
    }

    public partial class ScriptingContext
    {
        readonly Dictionary<Guid, ICollection<IEvaluation>> pendingReplacements = new Dictionary<Guid, ICollection<IEvaluation>>();
        readonly List<KeyValuePair<ICollection<IEvaluation>, ICollection<IEvaluation>>> replacedItems = new List<KeyValuePair<ICollection<IEvaluation>, ICollection<IEvaluation>>>();
        readonly Dictionary<ObjectId, ObjectId> replacementIds = new Dictionary<ObjectId, ObjectId>();
        readonly HashSet<IDocument> workbenchDocuments = new HashSet<IDocument>();

        // The environment of the active script window, if any.
        public ScriptEnvironment ActiveEnvironment { get; set; }

        public bool HasEnvironment
        {
            get { return ActiveEnvironment != null; }
        }

        public OblaLio.UICommands.UICommand UpdateParameterCommand { get; set; }

        public ICollection<KeyValuePair<ICollection<IEvaluation>, ICollection<IEvaluation>>> ReplacedItems
        {
            get { return replacedItems; }
        }

        public ICollection<IDocument> WorkbenchDocuments
        {
            get { return workbenchDocuments; }
        }

        public event EventHandler<SubjectEventArgs<IDocument>> ScriptOpenFile;

        public Guid StartReplace(ICollection<IEvaluation> items)
        {
            if (items == null) throw new ArgumentNullException("items");
            Guid id = Guid.NewGuid();
            pendingReplacements.Add(id, items);
            return id;
        }

        public void EndReplace(Guid id, ICollection<IEvaluation> items)
        {
            ICollection<IEvaluation> originals;
            if (!pendingReplacements.TryGetValue(id, out originals))
                throw new ArgumentException("No replacement was started with this id.", "id");
            pendingReplacements.Remove(id);
            replacedItems.Add(new KeyValuePair<ICollection<IEvaluation>, ICollection<IEvaluation>>(originals, items));
        }

        public void AddReplacement(ObjectId original, ObjectId replacement)
        {
            replacementIds[original] = replacement;
        }

        public void AttachWorkbenchDocument(IDocument document)
        {
            workbenchDocuments.Add(document);
        }

        public void DetachWorkbenchDocument(IDocument document)
        {
            workbenchDocuments.Remove(document);
        }

        // No script engine runs here, so nothing breaks a replay off: it runs to its end.
        public bool RunToEnd(IDocument document)
        {
            if (document == null) throw new ArgumentNullException("document");
            return true;
        }

        internal void OnScriptOpenFile(IDocument document)
        {
            var handler = ScriptOpenFile;
            if (handler != null) handler(this, new SubjectEventArgs<IDocument>(document));
        }
    }

    public partial class ScriptRecordManager
    {
        readonly List<IScripter> recorded = new List<IScripter>();

        public IList<IScripter> Recorded
        {
            get { return recorded; }
        }

        public event EventHandler<string> ScriptGenerated;

        public void Add(IScripter scripter)
        {
            if (scripter == null) throw new ArgumentNullException("scripter");
            recorded.Add(scripter);
            var handler = ScriptGenerated;
            if (handler != null) handler(this, scripter.Script);
        }
    }

    public partial class ScriptFileManager
    {
        // The file is read into the part; with no file reader here, the ids are all new.
        public IPart AssociativeImport(IPart part, string fileName, ref byte[] table, IList<IEvaluation> forceIds, out IList<IEvaluation> heuristicIds, bool ignoreUnmodified)
        {
            if (part == null) throw new ArgumentNullException("part");
            heuristicIds = new List<IEvaluation>();
            return ApplicationManager.Application.ImportPart(fileName);
        }

        public void OpenSCDocDocument(string path, object options)
        {
            ICollection<IInteractionWindow> windows = ApplicationManager.Application.OpenDocument(path, false);
            foreach (IInteractionWindow window in windows)
            {
                context.OnScriptOpenFile(window.Document);
                break;
            }
        }

        public void InsertSCDocDocument(IList<string> paths, object options)
        {
            foreach (string path in paths)
                ApplicationManager.Application.InsertComponent(null, path, false);
        }
    }
}
