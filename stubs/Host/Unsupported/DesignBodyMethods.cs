// Stand-in for the CAD application (host): what the V261 design-body methods call - offset, simplify, sweep and move commands run through the session, the display tessellation kept per body, and edge and face queries. The solid modeler is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using OblaLio.Geometry;
using OblaLio.Modeler;

namespace OblaLio.Collections
{
    // Several values under one key.
    public class MultiValueDictionary<TKey, TValue> : Dictionary<TKey, List<TValue>>
    {
        public void Add(TKey key, TValue value)
        {
            List<TValue> values;
            if (!TryGetValue(key, out values))
                base.Add(key, values = new List<TValue>());
            values.Add(value);
        }
    }

    public static class ArrayHelper
    {
        public static T[] Array<T>(params T[] items)
        {
            return items;
        }
    }
}

namespace OblaLio.SessionCore
{
    using OblaLio.Commands;

    // The session that runs commands: the user interface's session.
    public sealed partial class SessionCore
    {
        static readonly SessionCore current = new SessionCore();

        SessionCore()
        {
        }

        public static SessionCore Current
        {
            get { return current; }
        }

        public bool ExecuteCommand(SessionCommand command)
        {
            return OblaLio.UserInterface.Session.Current.ExecuteCommand(command);
        }
    }
}

namespace OblaLio.Geometry
{
    public static class DirectionComparison
    {
        public static bool IsSameAs(this Direction direction, Direction other)
        {
            return direction == other;
        }
    }

    public enum UorV
    {
        U,
        V
    }

    public partial class TessellationInfo
    {
        public const int CustomTessellationQuality = -1;

        public int TessellationQuality { get; set; }
        public double SurfaceAngleDeviationDegrees { get { return AngleDeviation * 180 / Math.PI; } }
        public double AspectRatio { get { return MaximumAspectRatio; } }
        public double BodyDiameter { get; set; }

        // The deviations a quality level gives a body of the diameter: each level halves them,
        // from a hundredth of the diameter and 20 degrees at level 0.
        public static void GetTessellationParameters(TessellationInfo info, ModelerType modeler, double diameter)
        {
            if (info == null) throw new ArgumentNullException("info");
            int level = Math.Max(0, info.TessellationQuality);
            double factor = Math.Pow(0.5, level);
            info.surfaceDeviation = diameter / 100 * factor;
            info.angleDeviation = 20 * factor * Math.PI / 180;
            info.BodyDiameter = diameter;
        }
    }
}

namespace OblaLio.Modeler
{
    using OblaLio.Collections;

    public enum ModelerType
    {
        Plain
    }

    public enum DesignBodyType
    {
        Solid
    }

    public static class EdgeQueries
    {
        public static ICurveEvaluation EvalProportion(this IEdge edge, double proportion)
        {
            if (edge == null) throw new ArgumentNullException("edge");
            return edge.Curve.Evaluate(edge.Interval.Start + edge.Interval.Span * proportion);
        }

        // Splitting a non-manifold edge changes topology: not done here.
        public static bool NonmanifoldSplit(this IEdge edge, ITracker tracker, out IEdge newEdge)
        {
            if (edge == null) throw new ArgumentNullException("edge");
            newEdge = null;
            return false;
        }

        public static bool TryMergeEdge(this IEdge edge, ITracker tracker, bool allowSmooth)
        {
            if (edge == null) throw new ArgumentNullException("edge");
            return false;
        }

        // Iso-parameter curves are cut by the modeler: none here.
        public static bool ExtractIsoParamCurve(this IFace face, UorV direction, double param, out ICollection<ITrimmedCurve> curves)
        {
            if (face == null) throw new ArgumentNullException("face");
            curves = new List<ITrimmedCurve>();
            return false;
        }

        public static INominalBody GetNominalBody(this ISolidBody body)
        {
            return NominalBody.GetNominalBody(body);
        }

        public static ISolidBody ConvertToSpline(this ISolidBody body)
        {
            ISolidBodyInternal inner = body as ISolidBodyInternal;
            return inner == null ? null : inner.ConvertToSpline();
        }
    }

    public static class EdgeHelper
    {
        // At the proportion along the edge: the direction in the face's surface, across the edge,
        // pointing out of the face (the surface normal crossed with the edge tangent, against the
        // fin's sense).
        public static Direction OutwardNormal(IFace face, IEdge edge, double proportion)
        {
            if (face == null) throw new ArgumentNullException("face");
            if (edge == null) throw new ArgumentNullException("edge");
            ICurveEvaluation point = edge.EvalProportion(proportion);
            Direction normal = face.ProjectPoint(point.Point).Normal;
            if (face.IsReversed)
                normal = -normal;
            Vector tangent = point.Tangent.UnitVector;
            IFin fin = edge.Fins.FirstOrDefault(f => f.Loop.Face == face);
            if (fin != null && fin.IsReversed != edge.IsReversed)
                tangent = -tangent;
            Vector across = Vector.Cross(tangent, normal.UnitVector);
            return across.Direction;
        }
    }

    public static class FaceSimplifyHelper
    {
        // Simplifying a face replaces its surface by a simpler one: none is found here, so no
        // face changes.
        public static IEnumerable<INominalFace> Simplify(ICollection<INominalFace> faces, bool allowTopologyChanges)
        {
            if (faces == null) throw new ArgumentNullException("faces");
            return new List<INominalFace>();
        }
    }

    public partial interface IModeler
    {
        bool SimplifyEdges(ICollection<IEdge> edges, ref ICollection<IEdge> newEdges, double tolerance);
    }

    internal partial class PlainModeler
    {
        public bool SimplifyEdges(ICollection<IEdge> edges, ref ICollection<IEdge> newEdges, double tolerance)
        {
            if (edges == null) throw new ArgumentNullException("edges");
            return false;
        }
    }

    // Reports, to the design body, the faces and edges a replacement of its modeler body made.
    public partial class BodyReplacementModificationAndCreationTracker : ITracker
    {
        readonly List<string> events = new List<string>();

        public BodyReplacementModificationAndCreationTracker(INominalBody body)
        {
            Body = body;
        }

        public INominalBody Body { get; private set; }
        public ICollection<string> Events { get { return events; } }

        public void Start(IModeler modeler) { events.Add("Start"); }
        public void Stop(IModeler modeler) { events.Add("Stop"); }
        public void OnSplitFace(IFace face, ICollection<IFace> faces) { events.Add("SplitFace"); }
        public void OnDeleteFace(IFace face) { events.Add("DeleteFace"); }
        public void OnSplitEdge(IEdge edge, ICollection<IEdge> edges) { events.Add("SplitEdge"); }
        public void OnDeleteEdge(IEdge edge) { events.Add("DeleteEdge"); }
        public void OnReplaceBody(ISolidBody oldBody, ISolidBody newBody) { events.Add("ReplaceBody"); }
        public void Commit() { events.Add("Commit"); }
    }

    public class SetBodyTessellationQualityInfo
    {
        public int Quality { get; set; }
        public double SurfaceTol { get; set; }
        public double NormalTol { get; set; }
        public double MaxEdgeLength { get; set; }
    }

    // What is shown of a body: its facets, per face.
    public partial class BodyDisplay
    {
        readonly INominalBody body;
        Dictionary<IFace, IFaceInfo> perFaceInfo;

        internal BodyDisplay(INominalBody body)
        {
            this.body = body;
        }

        public Dictionary<IFace, IFaceInfo> PerFaceInfo
        {
            get { return perFaceInfo; }
        }

        public void EnsureBodyFaceting()
        {
            if (perFaceInfo != null)
                return;
            ISolidBody modelerBody = body.Form.Body;
            IBodyRendering rendering = modelerBody.GetFacetRendering(modelerBody.Faces, OblaLio.UserInterface.GraphicsSceneContext.GetBodyDisplayTessellationInfo(body));
            perFaceInfo = rendering.FaceRendering.ToDictionary(pair => pair.Key, pair => (IFaceInfo)new FaceInfo(pair.Value));
        }

        class FaceInfo : IFaceInfo
        {
            public FaceInfo(IFaceRendering rendering)
            {
                Rendering = rendering;
            }

            public IFaceRendering Rendering { get; private set; }
        }
    }

    public static class BodyVisibility
    {
        // Shown unless hidden by an override in the window's context.
        public static bool IsVisible(this INominalBody body, OblaLio.IHasVisualOverride overrides)
        {
            if (body == null) throw new ArgumentNullException("body");
            bool? visible = overrides == null ? null : overrides.GetVisibilityOverride(body);
            return visible ?? true;
        }
    }
}

namespace OblaLio.UserInterface
{
    public static partial class GraphicsSceneContext
    {
        static readonly ConditionalWeakTable<INominalBody, TessellationInfo> tessellations = new ConditionalWeakTable<INominalBody, TessellationInfo>();
        static readonly ConditionalWeakTable<INominalBody, BodyDisplay> displays = new ConditionalWeakTable<INominalBody, BodyDisplay>();

        // The body's own settings, else the standard quality (level 0) for its size.
        public static TessellationInfo GetBodyDisplayTessellationInfo(INominalBody body)
        {
            if (body == null) throw new ArgumentNullException("body");
            TessellationInfo info;
            if (tessellations.TryGetValue(body, out info))
                return info;
            double diameter = body.Form.Body.GetExactCostlyBoundingBox(Matrix.Identity).Diameter;
            info = new TessellationInfo(diameter / 100, 20 * Math.PI / 180);
            info.BodyDiameter = diameter;
            return info;
        }

        public static void SetBodyTessellationQuality(ICollection<INominalBody> bodies, SetBodyTessellationQualityInfo quality)
        {
            if (bodies == null) throw new ArgumentNullException("bodies");
            foreach (INominalBody body in bodies)
            {
                TessellationInfo info = quality.Quality == TessellationInfo.CustomTessellationQuality
                    ? new TessellationInfo(quality.SurfaceTol, quality.NormalTol, 0, quality.MaxEdgeLength, false)
                    : GetBodyDisplayTessellationInfo(body);
                info.TessellationQuality = quality.Quality;
                if (quality.Quality != TessellationInfo.CustomTessellationQuality)
                    TessellationInfo.GetTessellationParameters(info, ModelerType.Plain, info.BodyDiameter);
                SetBodyTessellation(body, info);
            }
        }

        public static BodyDisplay GetBodyDisplay(INominalBody body)
        {
            if (body == null) throw new ArgumentNullException("body");
            return displays.GetValue(body, b => new BodyDisplay(b));
        }
    }
}

namespace OblaLio.Commands
{
    using OblaLio.Collections;
    using OblaLio.Sketch;
    using OblaLio.UserInterface;

    public enum ExtrudeType
    {
        Add
    }

    public class GeometryCommandOptions
    {
    }

    public interface IRootContext
    {
    }

    // What a pull or sweep made.
    public class PullResults
    {
        readonly List<INominalBody> bodies = new List<INominalBody>();

        public ICollection<INominalBody> Bodies { get { return bodies; } }

        public INominalBody FirstNominalBody { get { return bodies.FirstOrDefault(); } }
    }

    public class CommandContext
    {
        internal CommandContext(IRootContext root)
        {
            Root = root;
        }

        public IRootContext Root { get; private set; }
    }

    public static class CommandContextFactory
    {
        public static CommandContext Create(IRootContext root)
        {
            return new CommandContext(root);
        }
    }

    public static class OffsetEdgesCommand
    {
        // Offsetting edges moves faces: the solid modeler's work, not rebuilt here.
        public static void ApplyOffsetIndependently(ICollection<INominalEdge> edges, double distance, bool naturalExtension, out ICollection<INominalEdge> newEdges)
        {
            if (edges == null) throw new ArgumentNullException("edges");
            newEdges = new List<INominalEdge>();
            throw new InvalidOperationException("The solid modeler is not rebuilt in this stand-in: no edges are offset.");
        }

        public static bool DoOffsetEdges(ISolidBody body, DesignBodyType type, MultiValueDictionary<IFace, IEdge> edgesByFaces, double distance, bool naturalExtension, object first, object second)
        {
            if (body == null) throw new ArgumentNullException("body");
            return false;
        }
    }

    // A sweep of profiles along paths; run in the session it reports what it made in the results.
    public class SweepFacesCommand : SessionCommand
    {
        readonly PullResults results;

        public SweepFacesCommand(CommandContext context, Set<INominalFace> faces, ICollection<ISketchCurve> profiles, Set<IEvaluation> capFaces, ICollection<ISketchCurve> paths, double pathLength,
            object directionHint, ExtrudeType type, bool solid, double fitTolerance, GeometryCommandOptions options, PullResults results, bool merge, ISketchCurve guide)
            : base("Sweep")
        {
            Context = context;
            Profiles = profiles;
            Paths = paths;
            Guide = guide;
            this.results = results;
        }

        public CommandContext Context { get; private set; }
        public ICollection<ISketchCurve> Profiles { get; private set; }
        public ICollection<ISketchCurve> Paths { get; private set; }
        public ISketchCurve Guide { get; private set; }

        // No sweep is made here: the results stay empty.
        protected internal override bool Run()
        {
            return false;
        }

        public static ISolidBody Sweep(ICollection<ITrimmedCurve> profile, ICollection<ITrimmedCurve> paths, double pathLength, SweepOptions options, ICollection<ITrimmedCurve> guides, ref SweepOutcome outcome)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            outcome = DefaultModeler.Modeler.Sweep(profile, paths, options);
            return outcome.SweptBody;
        }
    }

    // Moves (or copies) objects into another part; moving design objects between parts is not
    // done here, so the command reports failure.
    public class MoveOrCopyObjectCommand : SessionCommand
    {
        public MoveOrCopyObjectCommand(IEvaluation[] objects, IPart target, bool copy)
            : base(copy ? "Copy" : "Move")
        {
            Objects = objects;
            Target = target;
            Copy = copy;
        }

        public IEvaluation[] Objects { get; private set; }
        public IPart Target { get; private set; }
        public bool Copy { get; private set; }

        protected internal override bool Run()
        {
            return false;
        }
    }
}
