// Stand-in for the CAD application (host): what the V261 body methods and modeler operations call - the modeler's interrupt and its events, trackers, option and outcome types, and the modeler requests (answered from what the bodies hold where the plain topology allows: extrusion of a planar face, mergeable edges, face copies, straight lines projected onto planar faces, volumes, sheet holes, bolt holes, gaps, missing faces; otherwise with the plain failure each reports). The solid modeler is not rebuilt.
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    public class KnitOptions
    {
    }

    public class MakeLoftedBodyOptions
    {
        MakeLoftedBodyOptions()
        {
        }

        public static MakeLoftedBodyOptions Create()
        {
            return new MakeLoftedBodyOptions();
        }

        public double GuideTolerance { get; set; }
        public int NumberOfProfiles { get; set; }
        public int NumberOfAppliedGuides { get; set; }
        public bool RepairInvalidResult { get; set; }
    }

    public class MakeLoftBodyFailureInfo : FailureInfo
    {
        public enum LoftFailure
        {
            NoFailure,
            Failure,
            InvalidResult,
            InvalidProfile,
            InvalidGuide,
            InvalidOrientation
        }

        public LoftFailure ErrorType { get; set; }
    }

    public class MakeLoftedBodyOutcome
    {
        public MakeLoftedBodyOutcome(ICollection<ISolidBody> results, FailureInfo failInfo, bool hasWarnings)
        {
            Results = results;
            FailInfo = failInfo;
            HasWarnings = hasWarnings;
        }

        public ICollection<ISolidBody> Results { get; private set; }
        public FailureInfo FailInfo { get; private set; }
        public bool HasWarnings { get; private set; }

        public bool Success
        {
            get
            {
                var loftFailure = FailInfo as MakeLoftBodyFailureInfo;
                return loftFailure == null || loftFailure.ErrorType == MakeLoftBodyFailureInfo.LoftFailure.NoFailure;
            }
        }
    }
}

namespace OblaLio.Commands
{
    using System;
    using OblaLio.Modeler;

    public static partial class PatchHelper
    {
        public class PatchErrorInfo
        {
            public enum PatchError
            {
                UnhandledError,
                CurvesAreNotClosed,
                NotPlanar,
                BadParam
            }

            public PatchErrorInfo(PatchError error)
            {
                Error = error;
            }

            public PatchError Error { get; private set; }
        }

        // The curves are checked as the patch needs them (one closed chain, in one plane within the
        // tolerance); with no solid modeler here no sheet is made, and the report says so.
        public static ISolidBody CreatePatchSheet(ICollection<ITrimmedCurve> curves, double tolerance, out double deviation, out PatchErrorInfo info)
        {
            if (curves == null)
                throw new ArgumentNullException("curves");
            deviation = -1;
            if (curves.Count == 0 || tolerance < 0)
            {
                info = new PatchErrorInfo(PatchErrorInfo.PatchError.BadParam);
                return null;
            }
            if (!IsClosedChain(curves, tolerance))
            {
                info = new PatchErrorInfo(PatchErrorInfo.PatchError.CurvesAreNotClosed);
                return null;
            }
            IPlane plane;
            if (!OblaLio.Geometry.TrimmedCurve.IsPlanarSet(curves, out plane))
            {
                info = new PatchErrorInfo(PatchErrorInfo.PatchError.NotPlanar);
                return null;
            }
            info = new PatchErrorInfo(PatchErrorInfo.PatchError.UnhandledError);
            return null;
        }

        // Every end point meets the end of another curve (or the other end of a closed curve).
        static bool IsClosedChain(ICollection<ITrimmedCurve> curves, double tolerance)
        {
            var ends = new List<Point3D>();
            foreach (ITrimmedCurve curve in curves)
            {
                ends.Add(curve.StartPoint);
                ends.Add(curve.EndPoint);
            }
            for (int i = 0; i < ends.Count; i++)
            {
                int partner = i % 2 == 0 ? i + 1 : i - 1;
                bool met = false;
                for (int j = 0; j < ends.Count && !met; j++)
                    met = j != i && (j != partner || curves.Count == 1) && (ends[i] - ends[j]).Magnitude <= tolerance;
                if (!met)
                    return false;
            }
            return true;
        }
    }
}

namespace OblaLio.Modeler
{
    using System;
    using System.Linq;
    using OblaLio.Collections;

    public interface IBody : ITopology
    {
    }

    public interface IBodyWithFaces
    {
        ICollection<IFace> Faces { get; }
    }

    public interface IModelerBase
    {
        void SignalAbort();
    }

    // What a change of topology reports to; the stand-in's trackers keep what they are given.
    public interface ITracker
    {
        void Commit();
    }

    public class BodyTracker : ITracker
    {
        public BodyTracker(INominalBody target)
            : this(target, new List<INominalBody>(), null)
        {
        }

        public BodyTracker(INominalBody target, ICollection<INominalBody> others)
            : this(target, others, null)
        {
        }

        public BodyTracker(INominalBody target, ICollection<INominalBody> others, ITracker parent)
        {
            Target = target;
            Others = others;
            Parent = parent;
        }

        public INominalBody Target { get; private set; }
        public ICollection<INominalBody> Others { get; private set; }
        public ITracker Parent { get; private set; }

        public bool IsCommitted { get; private set; }

        public void Commit()
        {
            IsCommitted = true;
        }
    }

    // Buffers the changes reported to a tracker while it is open.
    public sealed class BufferedTrackerBlock : IDisposable, ITracker
    {
        public BufferedTrackerBlock()
            : this(null)
        {
        }

        public BufferedTrackerBlock(ITracker tracker)
        {
            Tracker = tracker;
        }

        public ITracker Tracker { get; private set; }

        public bool IsDisposed { get; private set; }
        public bool IsCommitted { get; private set; }
        public bool IsCanceled { get; private set; }

        public void Commit()
        {
            IsCommitted = true;
        }

        public void Cancel()
        {
            IsCanceled = true;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public static class NominalBodyHelper
    {
        public static INominalBody GetNominalBody(ISolidBody body)
        {
            return NominalBody.GetNominalBody(body);
        }
    }

    // Raised round every abort of a modeler: interrupting, then interrupted.
    public static class ModelerEvents
    {
        public static event EventHandler ModelerInterrupting;
        public static event EventHandler ModelerInterrupted;

        internal static void RaiseAbort(object modeler)
        {
            EventHandler interrupting = ModelerInterrupting;
            if (interrupting != null)
                interrupting(modeler, EventArgs.Empty);
            EventHandler interrupted = ModelerInterrupted;
            if (interrupted != null)
                interrupted(modeler, EventArgs.Empty);
        }
    }

    // The mesh modeler: nothing runs in it here, so an abort ends at once.
    public sealed class MeshModeler : IModelerBase
    {
        public void SignalAbort()
        {
            ModelerEvents.RaiseAbort(this);
        }
    }

    public class ThickenOptions
    {
        public bool BothSides { get; set; }
        public double Tolerance { get; set; }
    }

    public class BendOptions
    {
        public double Angle { get; set; }
        public Point3D AxisStartPoint { get; set; }
        public Point3D AxisEndPoint { get; set; }
        public Direction BendDirection { get; set; }
        public double Radius { get; set; }
    }

    public class BendErrorInfo
    {
        public BendErrorInfo(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public interface ISolidBodyInternal
    {
        ISolidBody ConvertToSpline();
        ISolidBody CopyFacesIntoNewBody(ICollection<IFace> faces);
    }

    public static class SolidBodyHelper
    {
        // A copy of the body that keeps only the given faces (and the topology they need).
        public static ISolidBody CopyFaces(this ISolidBody body, ICollection<IFace> faces, CopyTracker tracker)
        {
            if (body == null) throw new ArgumentNullException("body");
            if (faces == null) throw new ArgumentNullException("faces");
            var copyTracker = tracker ?? new CopyTracker(TrackerOptions.OldToNewFaces | TrackerOptions.OldToNewEdges);
            ISolidBody copy = body.Copy(copyTracker);
            var drop = copy.Faces.Where(face => !faces.Contains(copyTracker.GetOldFace(face))).ToList();
            if (drop.Count > 0)
                copy.DeleteFaces(drop, new List<IEdge>(), new List<IEdge>());
            return copy;
        }
    }

    internal sealed partial class Body : ISolidBodyInternal
    {
        // The faces here are analytic: no spline form is made of them.
        public ISolidBody ConvertToSpline()
        {
            return null;
        }

        public ISolidBody CopyFacesIntoNewBody(ICollection<IFace> faces)
        {
            return ((ISolidBody)this).CopyFaces(faces, null);
        }
    }

    internal sealed partial class Edge
    {
        public Point3D MidPoint
        {
            get { return Shape.Curve.Evaluate(Shape.Interval.Start + Shape.Interval.Span / 2).Point; }
        }

        public ICurve Geometry
        {
            get { return Curve; }
        }
    }

    public partial interface IModel
    {
        SweepOutcome ExtrudeSketch(ICollection<ITrimmedCurve> path, ICollection<ITrimmedCurve> profile, CopyTracker tracker, SweepOptions options, ICollection<ITrimmedCurve> guides);
    }

    internal partial class PlainModel
    {
        // Curves are not made into a profile face here: the sweep reports that.
        public SweepOutcome ExtrudeSketch(ICollection<ITrimmedCurve> path, ICollection<ITrimmedCurve> profile, CopyTracker tracker, SweepOptions options, ICollection<ITrimmedCurve> guides)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (profile == null) throw new ArgumentNullException("profile");
            return PlainModeler.NotSwept("No profile face is made from curves here.");
        }
    }

    public partial interface IModeler
    {
        bool ThickenSheetBody(ISolidBody body, double distance, ThickenOptions options, out ThickenErrorInfo errorInfo, ITracker tracker);
        void KnitBodies(ICollection<ISolidBody> bodies, KnitOptions options, out ICollection<ISolidBody> results, ITracker tracker);
        void KnitBodies(ICollection<Pair<IEdge, IEdge>> edgePairs, KnitOptions options, out ICollection<ISolidBody> results, ITracker tracker);
        bool OffsetLaminarEdges(ISolidBody body, ICollection<IEdge> edges, double distance, ITracker tracker);
        SweepOutcome Sweep(ICollection<ITrimmedCurve> profile, ICollection<ITrimmedCurve> path, SweepOptions options);
        SweepOutcome Sweep(ISolidBody profile, ICollection<ITrimmedCurve> path, SweepOptions options);
        SweepOutcome Extrude(IList<ITrimmedCurve> profile, Direction direction, double distance, SweepOptions options);
        SweepOutcome Extrude(ISolidBody profile, Direction direction, double distance, SweepOptions options);
        SweepOutcome Revolve(IList<ITrimmedCurve> profile, Point3D axisOrigin, Direction axisDirection, double angle, SweepOptions options);
        SweepOutcome Revolve(ISolidBody profile, Point3D axisOrigin, Direction axisDirection, double angle, SweepOptions options);
        void SplitSheetBody(ISolidBody sheet, ICollection<ISolidBody> tools, out IList<ISolidBody> results, out BooleanFailureInfo failureInfo, ITracker tracker);
        ISolidBody AssembleBodyGrid(ICollection<ICollection<ISolidBody>> grid, double newEdgeTolerance);
        ISolidBody BendBody(ISolidBody body, BendOptions options, out BendErrorInfo errorInfo, ITracker tracker);
        bool MergeFaces(IBody body, ICollection<IFace> faces, double tolerance, ITracker tracker);
        MakeLoftedBodyOutcome MakeLoftedBody(ICollection<ICollection<ITrimmedCurve>> profiles, ICollection<Point3D> startPoints, MakeLoftedBodyOptions options);
        MakeLoftedBodyOutcome MakeLoftedBody(ICollection<ITrimmedCurve> profile, ITrimmedCurve guide, ITrimmedCurve orientationGuide, MakeLoftedBodyOptions options);
        bool SplitFaceAtParam(IFace face, double param, bool isU, bool isPercentage, ITracker tracker);
        bool DeleteMergeableEdges(ITopology topology, ITracker tracker);
        bool OptimizeEdgesPrecision(ISolidBody body, ITracker tracker = null);
        ICollection<Pair<IEdge, IFace>> ProjectLinesOnBody(ICollection<ITrimmedCurve> curves, Direction direction, double distance, ISolidBody body);
    }

    // The modeler operations the stand-in does not rebuild answer with the plain failure each one
    // reports; straight extrusion of a planar body face and the removal of mergeable edges are done.
    internal partial class PlainModeler : IModelerBase
    {
        const string NotRebuilt = "The solid modeler is not rebuilt in this stand-in.";

        public void SignalAbort()
        {
            ModelerEvents.RaiseAbort(this);
        }

        internal static SweepOutcome NotSwept(string notes)
        {
            var failure = new SweepFailureInfo { ErrorCode = SweepError.GeneralFailure, Notes = notes, Entities = new List<ITopology>(), ProblemPoints = new List<Point3D>() };
            return new SweepOutcome(null, failure, false);
        }

        public bool ThickenSheetBody(ISolidBody body, double distance, ThickenOptions options, out ThickenErrorInfo errorInfo, ITracker tracker)
        {
            if (body == null) throw new ArgumentNullException("body");
            errorInfo = new ThickenErrorInfo(ThickenErrorInfo.ErrorType.ThickenFailed, NotRebuilt, new List<Point3D>(), new List<ITopology> { body });
            return false;
        }

        public void KnitBodies(ICollection<ISolidBody> bodies, KnitOptions options, out ICollection<ISolidBody> results, ITracker tracker)
        {
            if (bodies == null) throw new ArgumentNullException("bodies");
            results = new List<ISolidBody>();
        }

        public void KnitBodies(ICollection<Pair<IEdge, IEdge>> edgePairs, KnitOptions options, out ICollection<ISolidBody> results, ITracker tracker)
        {
            if (edgePairs == null) throw new ArgumentNullException("edgePairs");
            results = new List<ISolidBody>();
        }

        public bool OffsetLaminarEdges(ISolidBody body, ICollection<IEdge> edges, double distance, ITracker tracker)
        {
            if (body == null) throw new ArgumentNullException("body");
            return false;
        }

        public SweepOutcome Sweep(ICollection<ITrimmedCurve> profile, ICollection<ITrimmedCurve> path, SweepOptions options)
        {
            return NotSwept(NotRebuilt);
        }

        public SweepOutcome Sweep(ISolidBody profile, ICollection<ITrimmedCurve> path, SweepOptions options)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            if (path == null) throw new ArgumentNullException("path");
            ISolidBody swept = new PlainModel().ExtrudeSketch(path, profile, null, options != null && options.SolidResult);
            return swept != null ? new SweepOutcome(swept, new SweepFailureInfo { ErrorCode = SweepError.NoFailure }, false) : NotSwept("Only a planar face swept along a straight path is made here.");
        }

        public SweepOutcome Extrude(IList<ITrimmedCurve> profile, Direction direction, double distance, SweepOptions options)
        {
            return NotSwept("No profile face is made from curves here.");
        }

        // The profile's planar face moved along the direction by the distance.
        public SweepOutcome Extrude(ISolidBody profile, Direction direction, double distance, SweepOptions options)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            Point3D start = profile.Faces.Count > 0 ? profile.Faces.First().Edges.First().StartPoint : Point3D.Origin;
            ITrimmedCurve path = OblaLio.Geometry.TrimmedCurve.Create(new Line(start, direction), new Interval(0, distance));
            return Sweep(profile, new List<ITrimmedCurve> { path }, options);
        }

        public SweepOutcome Revolve(IList<ITrimmedCurve> profile, Point3D axisOrigin, Direction axisDirection, double angle, SweepOptions options)
        {
            return NotSwept(NotRebuilt);
        }

        public SweepOutcome Revolve(ISolidBody profile, Point3D axisOrigin, Direction axisDirection, double angle, SweepOptions options)
        {
            return NotSwept(NotRebuilt);
        }

        public void SplitSheetBody(ISolidBody sheet, ICollection<ISolidBody> tools, out IList<ISolidBody> results, out BooleanFailureInfo failureInfo, ITracker tracker)
        {
            if (sheet == null) throw new ArgumentNullException("sheet");
            results = new List<ISolidBody>();
            failureInfo = new BooleanFailureInfo(BooleanFailure.GeneralFailure, new List<ITopology> { sheet }, tools.Cast<ITopology>().ToList(), new List<Point3D>()) { Notes = NotRebuilt };
        }

        public ISolidBody AssembleBodyGrid(ICollection<ICollection<ISolidBody>> grid, double newEdgeTolerance)
        {
            if (grid == null) throw new ArgumentNullException("grid");
            return null;
        }

        public ISolidBody BendBody(ISolidBody body, BendOptions options, out BendErrorInfo errorInfo, ITracker tracker)
        {
            errorInfo = new BendErrorInfo(NotRebuilt);
            return null;
        }

        public bool MergeFaces(IBody body, ICollection<IFace> faces, double tolerance, ITracker tracker)
        {
            return false;
        }

        public MakeLoftedBodyOutcome MakeLoftedBody(ICollection<ICollection<ITrimmedCurve>> profiles, ICollection<Point3D> startPoints, MakeLoftedBodyOptions options)
        {
            return NotLofted();
        }

        public MakeLoftedBodyOutcome MakeLoftedBody(ICollection<ITrimmedCurve> profile, ITrimmedCurve guide, ITrimmedCurve orientationGuide, MakeLoftedBodyOptions options)
        {
            return NotLofted();
        }

        static MakeLoftedBodyOutcome NotLofted()
        {
            var failure = new MakeLoftBodyFailureInfo { ErrorType = MakeLoftBodyFailureInfo.LoftFailure.Failure, Notes = NotRebuilt, Entities = new List<ITopology>(), ProblemPoints = new List<Point3D>() };
            return new MakeLoftedBodyOutcome(new List<ISolidBody>(), failure, false);
        }

        public bool SplitFaceAtParam(IFace face, double param, bool isU, bool isPercentage, ITracker tracker)
        {
            return false;
        }

        // True when the body lost edges.
        public bool DeleteMergeableEdges(ITopology topology, ITracker tracker)
        {
            if (topology == null) throw new ArgumentNullException("topology");
            ISolidBody body = topology.Body;
            int before = body.Edges.Count;
            body.DeleteMergeableTopology(null);
            return body.Edges.Count < before;
        }

        // The edges here lie exactly on their faces' geometry: nothing to make more precise.
        public bool OptimizeEdgesPrecision(ISolidBody body, ITracker tracker = null)
        {
            if (body == null) throw new ArgumentNullException("body");
            return !body.IsDeleted;
        }

        // Each straight segment moved along the direction onto the plane of each planar face, as far
        // as the distance reaches; the parts that land inside the face become edges of one new wire
        // body, which the caller disposes, each paired with its face. Faces that are not planar are not hit.
        public ICollection<Pair<IEdge, IFace>> ProjectLinesOnBody(ICollection<ITrimmedCurve> curves, Direction direction, double distance, ISolidBody body)
        {
            if (curves == null) throw new ArgumentNullException("curves");
            if (body == null) throw new ArgumentNullException("body");
            var wire = new Body();
            var result = new List<Pair<IEdge, IFace>>();
            Vector along = direction.UnitVector;
            foreach (ITrimmedCurve curve in curves)
            {
                if (!(curve.Curve is ILine))
                    continue;
                foreach (Face face in ((Body)body).FaceList)
                {
                    var plane = face.surface as IPlane;
                    double facing = plane == null ? 0 : Vector.Dot(along, plane.Frame.DirZ);
                    if (Math.Abs(facing) < 1e-12)
                        continue;
                    double ta = Vector.Dot(plane.Frame.Origin - curve.StartPoint, plane.Frame.DirZ) / facing;
                    double tb = Vector.Dot(plane.Frame.Origin - curve.EndPoint, plane.Frame.DirZ) / facing;
                    Point3D a = curve.StartPoint + along * ta, b = curve.EndPoint + along * tb;
                    // The part of the segment, from s0 to s1, whose travel lies within 0 and the distance.
                    double s0 = 0, s1 = 1;
                    if (Math.Abs(tb - ta) > 1e-15)
                    {
                        double sLow = (-Accuracy.LengthAccuracy - ta) / (tb - ta), sHigh = (distance + Accuracy.LengthAccuracy - ta) / (tb - ta);
                        s0 = Math.Max(0, Math.Min(sLow, sHigh));
                        s1 = Math.Min(1, Math.Max(sLow, sHigh));
                    }
                    else if (ta < -Accuracy.LengthAccuracy || ta > distance + Accuracy.LengthAccuracy)
                        continue;
                    if (s1 <= s0)
                        continue;
                    // Cut where the moved segment crosses the face's loops; keep the runs whose middles lie inside.
                    var cuts = new List<double> { s0, s1 };
                    ParamUV pa = plane.ProjectPoint(a).Param, pb = plane.ProjectPoint(b).Param;
                    foreach (Loop loop in face.loops)
                    {
                        if (loop.HasBoundaryAtInfinity)
                            continue;
                        List<ParamUV> polygon = face.ParamPolygon(loop);
                        for (int i = 0; i < polygon.Count; i++)
                        {
                            double s = Crossing(pa, pb, polygon[i], polygon[(i + 1) % polygon.Count]);
                            if (s > s0 && s < s1)
                                cuts.Add(s);
                        }
                    }
                    cuts.Sort();
                    double? start = null;
                    for (int i = 0; i + 1 < cuts.Count; i++)
                    {
                        bool inside = face.ContainsParam(plane.ProjectPoint(a + (b - a) * ((cuts[i] + cuts[i + 1]) / 2)).Param);
                        if (inside && start == null)
                            start = cuts[i];
                        if (start != null && (!inside || i + 2 == cuts.Count))
                        {
                            Point3D p = a + (b - a) * start.Value, q = a + (b - a) * (inside ? cuts[i + 1] : cuts[i]);
                            double length = (q - p).Magnitude;
                            if (length > Accuracy.LengthAccuracy)
                                result.Add(new Pair<IEdge, IFace>(new Edge(wire, new Line(p, (q - p).Direction), new Interval(0, length), new Vertex(wire, p), new Vertex(wire, q)), face));
                            start = null;
                        }
                    }
                }
            }
            return result;
        }

        // The parameter along p-q where it crosses the segment c-d, or -1 where it does not.
        static double Crossing(ParamUV p, ParamUV q, ParamUV c, ParamUV d)
        {
            double ru = q.U - p.U, rv = q.V - p.V, eu = d.U - c.U, ev = d.V - c.V, wu = c.U - p.U, wv = c.V - p.V;
            double denominator = ru * ev - rv * eu;
            if (Math.Abs(denominator) < 1e-15)
                return -1;
            double k = (wu * rv - wv * ru) / denominator;
            return k < 0 || k > 1 ? -1 : (wu * ev - wv * eu) / denominator;
        }
    }
}

namespace OblaLio.Modeler
{
    using System;
    using System.Linq;

    public static partial class IncubatorOptions
    {
        // Projected curves are handed back in the modeler's order, unchecked against the faces.
        public static bool SortProjection { get; set; }
    }

    public static class FindHelper
    {
        // Pairs of open edges (a face on one side only) that run side by side: their ends lie
        // within the distance of each other, either way round, and their chords meet within the angle.
        public static IEnumerable<ICollection<IEdge>> FindGaps(ISolidBody body, double angle, double distance, ITracker tracker = null)
        {
            if (body == null) throw new ArgumentNullException("body");
            List<IEdge> open = body.Edges.Where(edge => edge.Faces.Count == 1).ToList();
            var gaps = new List<ICollection<IEdge>>();
            var used = new HashSet<IEdge>();
            for (int i = 0; i < open.Count; i++)
            {
                for (int j = i + 1; j < open.Count && !used.Contains(open[i]); j++)
                {
                    if (used.Contains(open[j]) || !SideBySide(open[i], open[j], angle, distance))
                        continue;
                    gaps.Add(new List<IEdge> { open[i], open[j] });
                    used.Add(open[i]);
                    used.Add(open[j]);
                }
            }
            return gaps;
        }

        // Closed rings of open edges (a face on one side only): each ring bounds a face that is
        // missing. Ends meet within the distance.
        public static IEnumerable<ICollection<IEdge>> FindMissingFaces(ISolidBody body, double angle, double distance)
        {
            if (body == null) throw new ArgumentNullException("body");
            List<IEdge> open = body.Edges.Where(edge => edge.Faces.Count == 1).ToList();
            var rings = new List<ICollection<IEdge>>();
            var used = new HashSet<IEdge>();
            foreach (IEdge first in open)
            {
                if (used.Contains(first))
                    continue;
                var ring = new List<IEdge> { first };
                Point3D start = first.StartPoint;
                Point3D end = first.EndPoint;
                bool grown = true;
                while (grown && (end - start).Magnitude > distance)
                {
                    grown = false;
                    foreach (IEdge next in open)
                    {
                        if (ring.Contains(next) || used.Contains(next))
                            continue;
                        if ((next.StartPoint - end).Magnitude <= distance)
                            end = next.EndPoint;
                        else if ((next.EndPoint - end).Magnitude <= distance)
                            end = next.StartPoint;
                        else
                            continue;
                        ring.Add(next);
                        grown = true;
                        break;
                    }
                }
                if ((end - start).Magnitude <= distance)
                {
                    rings.Add(ring);
                    foreach (IEdge edge in ring)
                        used.Add(edge);
                }
            }
            return rings;
        }

        static bool SideBySide(IEdge a, IEdge b, double angle, double distance)
        {
            bool same = (a.StartPoint - b.StartPoint).Magnitude <= distance && (a.EndPoint - b.EndPoint).Magnitude <= distance;
            bool reversed = (a.StartPoint - b.EndPoint).Magnitude <= distance && (a.EndPoint - b.StartPoint).Magnitude <= distance;
            if (!same && !reversed)
                return false;
            Vector chordA = a.EndPoint - a.StartPoint;
            Vector chordB = reversed ? b.StartPoint - b.EndPoint : b.EndPoint - b.StartPoint;
            if (chordA.Magnitude <= Accuracy.LengthAccuracy || chordB.Magnitude <= Accuracy.LengthAccuracy)
                return true;
            double cos = (chordA.X * chordB.X + chordA.Y * chordB.Y + chordA.Z * chordB.Z) / (chordA.Magnitude * chordB.Magnitude);
            return Math.Acos(Math.Max(-1, Math.Min(1, cos))) <= angle;
        }
    }

    public static class FillHelper
    {
        // Zipping moves faces onto each other: that is the solid modeler's work, not rebuilt here.
        public static void ZipEdges(ISolidBody body, ICollection<IEdge> edges, double angle, double distance, ITracker tracker = null)
        {
            if (body == null) throw new ArgumentNullException("body");
            throw new InvalidOperationException("The solid modeler is not rebuilt in this stand-in: no edges are zipped.");
        }
    }
}

namespace OblaLio.Commands
{
    using System;

    public static class ProjectToSolidHelper
    {
        // The curves here are single curves, not polygons: each stands as its own sub-curve.
        public static ICollection<ITrimmedCurve> SeparatePolygonSubCurves(ICollection<ITrimmedCurve> curves)
        {
            if (curves == null) throw new ArgumentNullException("curves");
            return new List<ITrimmedCurve>(curves);
        }
    }
}

namespace OblaLio.Geometry
{
    public partial class TrimmedCurve
    {
        public ICurve Geometry
        {
            get { return Curve; }
        }

        public static bool IsPlanarSet(ICollection<ITrimmedCurve> curves, out IPlane plane)
        {
            return IsPlanarSet(new List<ITrimmedCurve>(curves), out plane);
        }
    }
}

namespace OblaLio
{
    // What the inspector looks for, and what it found.
    public class InspectOptions
    {
    }

    public class InspectResult
    {
        public InspectResult(ICollection<OblaLio.Modeler.ITopology> entities)
        {
            Entities = entities;
        }

        public ICollection<OblaLio.Modeler.ITopology> Entities { get; private set; }
    }
}

namespace OblaLio.Modeler
{
    // The tessellation kept for one face of a displayed body.
    public interface IFaceInfo
    {
    }
}

namespace OblaLio.Geometry
{
    // A helix the modeler recognized, over its own parameter range.
    public interface IModelerHelixCurve : ICurve
    {
        Interval GetInterval();
    }
}

namespace OblaLio
{
    public enum ExportDataType
    {
        Standard
    }

    // Seconds on a steady clock, for timing work.
    public static class SwissClock
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static double SecondsTick
        {
            get { return clock.Elapsed.TotalSeconds; }
        }
    }
}

namespace OblaLio.Collections
{
    // A list whose items are found by value quickly.
    public class FastIndexList<T> : List<T>
    {
    }
}

namespace OblaLio.UserInterface
{
    // Keeps the appearance of a design body while the modeler changes it.
    public class BodyAppearanceHelper
    {
        public BodyAppearanceHelper(INominalBody body)
        {
            Body = body;
        }

        public INominalBody Body { get; private set; }
    }
}

namespace OblaLio.Commands
{
    using System;

    public static class FindFixHelper
    {
        // Faces the modeler's checker reports as bad: the faces of a design body made here are
        // built consistent, so none are found.
        public static void FindBadFaces(INominalBody body, out ICollection<INominalFace> faces, out ICollection<INominalEdge> edges, OblaLio.Modeler.ITracker tracker)
        {
            if (body == null) throw new ArgumentNullException("body");
            faces = new List<INominalFace>();
            edges = new List<INominalEdge>();
        }
    }
}

namespace OblaLio.Modeler
{
    using System;
    using System.Linq;
    using OblaLio.Collections;

    public interface IModelerInternal
    {
        TopologyKey Key { get; }
    }

    public enum EdgeConvexity
    {
        None
    }

    public class ModelerSettings
    {
        public bool CheckContinuity { get; set; }
        public bool CheckSelfIntersection { get; set; }
    }

    public class RepairOptions
    {
        public double Tolerance { get; set; }
        public bool AllowNonManifold { get; set; }
        public bool AllowTopologyChanges { get; set; }
        public bool CheckRemoteFaceFaceIntersections { get; set; }
        public bool RepairSelfIntersections { get; set; }
        public bool AllowLoopChanges { get; set; }
        public bool ProjectModifiedSheetBoundaryEdges { get; set; }
        public bool MergeWithAdjacentFaces { get; set; }
        public bool ModifyAdjacentFaces { get; set; }
    }

    public class OffsetBodyFacesOptions
    {
        public double Tolerance { get; set; }
    }

    public class ModelerStatus
    {
        public ModelerStatus(bool ok)
        {
            Ok = ok;
        }

        public bool Ok { get; set; }
    }

    public class ModelerFileSaveOptions
    {
        public ModelerFileSaveOptions(bool binary)
        {
            Binary = binary;
        }

        public bool Binary { get; private set; }
    }

    public interface IFaceGeometry
    {
        IFace Face { get; }
        ISurface Surface { get; }
        bool IsReversed { get; }
    }

    public class FaceGeometry : IFaceGeometry
    {
        public FaceGeometry(IFace face, ISurface surface, bool isReversed)
        {
            Face = face;
            Surface = surface;
            IsReversed = isReversed;
        }

        public IFace Face { get; private set; }
        public ISurface Surface { get; private set; }
        public bool IsReversed { get; private set; }
    }

    // A defect the checker reports: the topology, its kind and the checker's text.
    public class CheckMessage
    {
        public CheckMessage(ICollection<ITopology> entities, OblaLio.CheckMessageType type, OblaLio.CheckMessageID id, string message)
        {
            Entities = entities;
            Type = type;
            Id = id;
            Message = message;
        }

        public ICollection<ITopology> Entities { get; private set; }
        public OblaLio.CheckMessageType Type { get; private set; }
        public OblaLio.CheckMessageID Id { get; private set; }
        public string Message { get; private set; }
        public double ScalarValue { get; set; }
    }

    public static class CombineMultipleBodies
    {
        // With no tool there is nothing to combine; merging bodies is the solid modeler's work.
        public static bool ManifoldCombine(ISolidBody target, ICollection<ISolidBody> tools, MergeBodiesOptions options, ITracker tracker, ModelerStatus status, out BooleanFailureInfo failureInfo)
        {
            if (target == null) throw new ArgumentNullException("target");
            if (tools == null) throw new ArgumentNullException("tools");
            if (tools.Count == 0)
            {
                failureInfo = new BooleanFailureInfo();
                return true;
            }
            failureInfo = new BooleanFailureInfo(BooleanFailure.GeneralFailure, new List<ITopology> { target }, tools.Cast<ITopology>().ToList(), new List<Point3D>()) { Notes = "The solid modeler is not rebuilt in this stand-in." };
            status.Ok = false;
            return false;
        }
    }

    public static partial class SolidBodyTopology
    {
        // Edges that can go (a smooth join of two faces of one surface) go with the rest of the
        // body's mergeable topology.
        public static void DeleteMergeableEdges(this ISolidBody body, ICollection<IEdge> edges, ITracker tracker)
        {
            if (body == null) throw new ArgumentNullException("body");
            if (edges != null && edges.Count > 0)
                body.DeleteMergeableTopology(null);
        }

        // The vertices left between merged edges went with them.
        public static void DeleteMergeableVertices(this ISolidBody body, ICollection<IVertex> vertices, ITracker tracker)
        {
            if (body == null) throw new ArgumentNullException("body");
        }

        // A blend is a new rolling-ball surface: not made here.
        public static ICollection<IFace> BlendFaces(this ISolidBody body, ICollection<IFace> left, ICollection<IFace> right, double radius, EdgeConvexity convexity, Point3D? helpPoint, ITracker tracker = null)
        {
            if (body == null) throw new ArgumentNullException("body");
            return new List<IFace>();
        }

        public static bool ReplaceFaceGeometry(this ISolidBody body, ICollection<IFaceGeometry> faces, object first, object second, object third, RepairOptions options, ITracker tracker, object fourth)
        {
            if (body == null) throw new ArgumentNullException("body");
            return false;
        }
    }

    internal sealed partial class Body
    {
        public ICollection<IVertex> Vertices
        {
            get { return new List<IVertex>(VertexList); }
        }

        // No edge has more than two faces.
        public bool IsManifold
        {
            get { return EdgeList.All(edge => edge.Faces.Count <= 2); }
        }
    }

    public partial interface IModel
    {
        bool SaveBody(string path, ICollection<ISolidBody> bodies, ModelerFileSaveOptions options);
        ISolidBody CreateCurve(ITrimmedCurve curve);
    }

    internal partial class PlainModel
    {
        // No translator writes the modeler's files here.
        public bool SaveBody(string path, ICollection<ISolidBody> bodies, ModelerFileSaveOptions options)
        {
            if (path == null) throw new ArgumentNullException("path");
            return false;
        }

        // Wire bodies are not made here.
        public ISolidBody CreateCurve(ITrimmedCurve curve)
        {
            if (curve == null) throw new ArgumentNullException("curve");
            return null;
        }
    }

    public partial interface IModeler
    {
        ModelerSettings Settings { get; }
        ICollection<ISolidBody> CreateSolidFromFacets(Point3D[] vertices, double scale, bool closed, ITracker tracker, out IBodyRendering[] renderings);
        bool OffsetBodyFaces(ISolidBody body, ICollection<KeyValuePair<IFace, double>> faces, OffsetBodyFacesOptions options, out OffsetErrorInfo errorInfo, ITracker tracker = null);
        void StitchBodies(ICollection<ISolidBody> bodies, out ICollection<ISolidBody> results, double tolerance, ITracker tracker);
        void GetIntersectionCurves(ISolidBody target, ISolidBody blank, out ICollection<ITrimmedCurve> curves);
        void GetBodiesTessellation(ICollection<Tuple<ISolidBody, TessellationInfo, ICollection<KeyValuePair<IFace, TessellationInfo>>>> bodies, out ICollection<IBodyRendering> renderings);
        void FindSheetHoles(ISolidBody body, double fitError, ICollection<ICollection<IEdge>> holes);
        void FindBoltHoles(ISolidBody body, double maxRadius, double fitError, ICollection<ICollection<IFace>> bolts);
        void FindLogos(ISolidBody body, double minHeight, double maxHeight, double maxFilletRadius, double fitError, ICollection<ICollection<IFace>> logos);
        void FindLogos(ICollection<IFace> faces, double minHeight, double maxHeight, double maxFilletRadius, double fitError, ICollection<ICollection<IFace>> logos);
        void FindLogos(IDictionary<IFace, IFaceInfo> tessellation, double minHeight, double maxHeight, double maxFilletRadius, double fitError, ICollection<ICollection<IFace>> logos);
        void FindHelixes(ICollection<IEdge> edges, double minRadius, double maxRadius, double fitError, ICollection<Pair<IModelerHelixCurve, ICollection<IEdge>>> helixes);
        bool ImprintPlaneOnBody(ISolidBody body, IPlane plane, out IList<IEdge> edges, ITracker tracker);
        void SplitOpenBody(ISolidBody sheet, ICollection<ISolidBody> tools, ref IList<ISolidBody> results, ref BooleanFailureInfo failureInfo, ITracker tracker);
        bool ComputeVolume(ISolidBody body, double precision, ref double volume, ref Point3D center);
        ISolidBody RevolveProfileCurves(ICollection<ITrimmedCurve> profile, Point3D axisOrigin, Direction axisDirection, double angleInDegrees);
        void Inspect(ICollection<ITopology> entities, OblaLio.InspectOptions options, out OblaLio.InspectResult result);
        void RepairBody(ICollection<CheckMessage> defects, RepairOptions options, ITracker tracker = null);
    }

    internal partial class PlainModeler
    {
        readonly ModelerSettings settings = new ModelerSettings { CheckContinuity = true, CheckSelfIntersection = true };

        public ModelerSettings Settings
        {
            get { return settings; }
        }

        public ICollection<ISolidBody> CreateSolidFromFacets(Point3D[] vertices, double scale, bool closed, ITracker tracker, out IBodyRendering[] renderings)
        {
            if (vertices == null) throw new ArgumentNullException("vertices");
            renderings = new IBodyRendering[0];
            return new List<ISolidBody>();
        }

        public bool OffsetBodyFaces(ISolidBody body, ICollection<KeyValuePair<IFace, double>> faces, OffsetBodyFacesOptions options, out OffsetErrorInfo errorInfo, ITracker tracker = null)
        {
            if (body == null) throw new ArgumentNullException("body");
            errorInfo = new OffsetErrorInfo(OffsetErrorInfo.ErrorType.CannotOffset, NotRebuilt, new List<Point3D>(), faces.Select(pair => (ITopology)pair.Key).ToList());
            return false;
        }

        // Nothing is sewn here: the bodies come back as they were given.
        public void StitchBodies(ICollection<ISolidBody> bodies, out ICollection<ISolidBody> results, double tolerance, ITracker tracker)
        {
            if (bodies == null) throw new ArgumentNullException("bodies");
            results = new List<ISolidBody>(bodies);
        }

        public void GetIntersectionCurves(ISolidBody target, ISolidBody blank, out ICollection<ITrimmedCurve> curves)
        {
            if (target == null) throw new ArgumentNullException("target");
            if (blank == null) throw new ArgumentNullException("blank");
            curves = new List<ITrimmedCurve>();
        }

        // Each body's facets, for the faces given their own settings (or all its faces by the
        // body's settings).
        public void GetBodiesTessellation(ICollection<Tuple<ISolidBody, TessellationInfo, ICollection<KeyValuePair<IFace, TessellationInfo>>>> bodies, out ICollection<IBodyRendering> renderings)
        {
            if (bodies == null) throw new ArgumentNullException("bodies");
            var result = new List<IBodyRendering>();
            foreach (var item in bodies)
            {
                ICollection<IFace> faces = item.Item3 != null && item.Item3.Count > 0 ? item.Item3.Select(pair => pair.Key).ToList() : item.Item1.Faces;
                TessellationInfo info = item.Item2 ?? (item.Item3 != null && item.Item3.Count > 0 ? item.Item3.First().Value : null);
                result.Add(item.Item1.GetFacetRendering(faces, info));
            }
            renderings = result;
        }

        // A hole in a sheet is an inner loop of one of its faces.
        public void FindSheetHoles(ISolidBody body, double fitError, ICollection<ICollection<IEdge>> holes)
        {
            if (body == null) throw new ArgumentNullException("body");
            foreach (IFace face in body.Faces)
            {
                foreach (ILoop loop in face.Loops)
                {
                    if (!loop.IsOuter)
                        holes.Add(new List<IEdge>(loop.Edges));
                }
            }
        }

        // A bolt hole here is a cylindrical face turned inward, no wider than the cutoff.
        public void FindBoltHoles(ISolidBody body, double maxRadius, double fitError, ICollection<ICollection<IFace>> bolts)
        {
            if (body == null) throw new ArgumentNullException("body");
            foreach (IFace face in body.Faces)
            {
                ICylinder cylinder = face.GetGeometry<ICylinder>();
                if (cylinder != null && face.IsReversed && cylinder.Radius <= maxRadius + fitError)
                    bolts.Add(new List<IFace> { face });
            }
        }

        // Recognising logos takes the modeler's feature finder: none are found here.
        public void FindLogos(ISolidBody body, double minHeight, double maxHeight, double maxFilletRadius, double fitError, ICollection<ICollection<IFace>> logos)
        {
            if (body == null) throw new ArgumentNullException("body");
        }

        public void FindLogos(ICollection<IFace> faces, double minHeight, double maxHeight, double maxFilletRadius, double fitError, ICollection<ICollection<IFace>> logos)
        {
            if (faces == null) throw new ArgumentNullException("faces");
        }

        public void FindLogos(IDictionary<IFace, IFaceInfo> tessellation, double minHeight, double maxHeight, double maxFilletRadius, double fitError, ICollection<ICollection<IFace>> logos)
        {
            if (tessellation == null) throw new ArgumentNullException("tessellation");
        }

        // The stand-in makes no helical curves, so no edge is found to be one.
        public void FindHelixes(ICollection<IEdge> edges, double minRadius, double maxRadius, double fitError, ICollection<Pair<IModelerHelixCurve, ICollection<IEdge>>> helixes)
        {
            if (edges == null) throw new ArgumentNullException("edges");
        }

        public bool ImprintPlaneOnBody(ISolidBody body, IPlane plane, out IList<IEdge> edges, ITracker tracker)
        {
            if (body == null) throw new ArgumentNullException("body");
            edges = new List<IEdge>();
            return false;
        }

        public void SplitOpenBody(ISolidBody sheet, ICollection<ISolidBody> tools, ref IList<ISolidBody> results, ref BooleanFailureInfo failureInfo, ITracker tracker)
        {
            IList<ISolidBody> split;
            SplitSheetBody(sheet, tools, out split, out failureInfo, tracker);
            results = split;
        }

        // From the body's facets (closed bodies only).
        public bool ComputeVolume(ISolidBody body, double precision, ref double volume, ref Point3D center)
        {
            if (body == null) throw new ArgumentNullException("body");
            double found;
            Point3D centerOfMass;
            if (!MassProperties.TryGetVolumeAndCenterOfMass(body, out found, out centerOfMass))
                return false;
            volume = found;
            center = centerOfMass;
            return true;
        }

        public ISolidBody RevolveProfileCurves(ICollection<ITrimmedCurve> profile, Point3D axisOrigin, Direction axisDirection, double angleInDegrees)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            return null;
        }

        // The checker's report: deleted topology is the one defect told apart here.
        public void Inspect(ICollection<ITopology> entities, OblaLio.InspectOptions options, out OblaLio.InspectResult result)
        {
            if (entities == null) throw new ArgumentNullException("entities");
            result = new OblaLio.InspectResult(entities.Where(entity => entity.IsDeleted).ToList());
        }

        // Repairs change topology, which is the solid modeler's work: nothing is changed here.
        public void RepairBody(ICollection<CheckMessage> defects, RepairOptions options, ITracker tracker = null)
        {
            if (defects == null) throw new ArgumentNullException("defects");
        }
    }
}
