// Stand-in for the CAD application (host): the plain modeler the API reaches - sheets on a plane, straight extrusion of a planar face, spline makers, copy tracking and mass properties from facets.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    public partial interface IModeler
    {
        IModel CreateModel();
        ISurface CreateBSplineSurface(int orderU, int orderV, int countU, int countV, bool closedU, bool closedV, bool periodicU, bool periodicV,
            IList<double> knotsU, IList<double> knotsV, IList<double> controls, IList<double> weights);
    }

    public partial interface IModel
    {
        ISolidBody CreateSheet(IPlane plane);
        ISolidBody ExtrudeSketch(ICollection<ITrimmedCurve> path, ISolidBody profile, CopyTracker tracker, bool capped);
    }

    public static partial class DefaultModeler
    {
        private static readonly IModeler modeler = new PlainModeler();

        public static IModeler Modeler { get { return modeler; } }

        public static MeshModeler MeshModeler { get; } = new MeshModeler();

        public static ModelerType Type { get { return ModelerType.Plain; } }
    }

    public static class SplineCurve
    {
        public static ISpline Create(BSplineData data)
        {
            return new BSplineCurve(data);
        }
    }

    internal partial class PlainModeler : IModeler
    {
        public IModel CreateModel()
        {
            return new PlainModel();
        }

        public ISurface CreateBSplineSurface(int orderU, int orderV, int countU, int countV, bool closedU, bool closedV, bool periodicU, bool periodicV,
            IList<double> knotsU, IList<double> knotsV, IList<double> controls, IList<double> weights)
        {
            return new BSplineSurface(orderU, orderV, countU, countV, closedU, closedV, periodicU, periodicV, knotsU, knotsV, controls, weights);
        }
    }

    internal partial class PlainModel : IModel
    {
        // A sheet covering the whole plane; its one edge is its boundary at infinity.
        public ISolidBody CreateSheet(IPlane plane)
        {
            if (plane == null)
                throw new ArgumentNullException("plane");
            var body = new Body();
            var shell = new Shell(body, ShellType.Outer);
            body.shells.Add(shell);
            var face = new Face(shell, plane, false);
            shell.faces.Add(face);
            var loop = new Loop(face, true);
            face.loops.Add(loop);
            loop.AddFin(new Edge(body, null, new Interval(), null, null), false);
            return body;
        }

        // Sweeps the one planar face of profile along a straight path: the path's line segments must
        // join end to start in one direction. The side of a line edge is a plane, the side of a
        // circle edge a cylinder when the path runs along the circle's axis. capped adds the profile
        // at both ends, making a closed body. Any other path or edge gives no body (null).
        public ISolidBody ExtrudeSketch(ICollection<ITrimmedCurve> path, ISolidBody profile, CopyTracker tracker, bool capped)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            if (profile == null)
                throw new ArgumentNullException("profile");
            Vector sweep;
            var section = profile as Body;
            if (section == null || !TryGetStraightPath(path, out sweep))
                return null;
            List<Face> faces = section.FaceList;
            if (faces.Count != 1 || !(faces[0].surface is IPlane) || faces[0].HasBoundaryAtInfinity)
                return null;
            return new Extrusion(faces[0], sweep, tracker).Build(capped);
        }

        private static bool TryGetStraightPath(ICollection<ITrimmedCurve> path, out Vector sweep)
        {
            sweep = Vector.Zero;
            Point3D? previousEnd = null;
            foreach (ITrimmedCurve segment in path)
            {
                if (segment == null || !(segment.Curve is ILine))
                    return false;
                if (previousEnd.HasValue && (segment.StartPoint - previousEnd.Value).Magnitude > Accuracy.LengthAccuracy)
                    return false;
                previousEnd = segment.EndPoint;
                sweep = sweep + (segment.EndPoint - segment.StartPoint);
            }
            if (!Accuracy.LengthIsPositive(sweep.Magnitude))
                return false;
            foreach (ITrimmedCurve segment in path)
            {
                Vector step = segment.EndPoint - segment.StartPoint;
                if (Vector.Dot(step, sweep) < 0 || Vector.Cross(step, sweep.Direction.UnitVector).Magnitude > Accuracy.LengthAccuracy)
                    return false;
            }
            return true;
        }
    }

    // The body swept by one planar face moved along a vector: the face at the start (turned to face
    // backwards), the face at the end, and a side face for each fin of the face's loops.
    internal class Extrusion
    {
        private readonly Face profile;
        private readonly Vector sweep;
        private readonly CopyTracker tracker;
        private readonly Matrix move;
        // Whether the sweep goes the way the profile's normal points.
        private readonly bool forward;
        private readonly Body body = new Body();
        private readonly Shell shell;
        private readonly Dictionary<Vertex, Vertex> bottomVertices = new Dictionary<Vertex, Vertex>();
        private readonly Dictionary<Vertex, Vertex> topVertices = new Dictionary<Vertex, Vertex>();
        private readonly Dictionary<Edge, Edge> bottomEdges = new Dictionary<Edge, Edge>();
        private readonly Dictionary<Edge, Edge> topEdges = new Dictionary<Edge, Edge>();
        private readonly Dictionary<Vertex, Edge> sideEdges = new Dictionary<Vertex, Edge>();

        public Extrusion(Face profile, Vector sweep, CopyTracker tracker)
        {
            this.profile = profile;
            this.sweep = sweep;
            this.tracker = tracker;
            move = Matrix.CreateTranslation(sweep);
            forward = Vector.Dot(sweep, profile.NormalAt(((IPlane)profile.surface).Origin).UnitVector) > 0;
            shell = new Shell(body, ShellType.Outer);
            body.shells.Add(shell);
        }

        public Body Build(bool capped)
        {
            Direction normal = profile.NormalAt(((IPlane)profile.surface).Origin);
            if (Accuracy.LengthIsZero(Vector.Dot(sweep, normal.UnitVector)))
                return null;
            foreach (Loop loop in profile.loops)
            {
                foreach (Fin fin in loop.fins)
                {
                    if (SideSurface(fin) == null)
                        return null;
                }
            }
            if (capped)
            {
                Face bottom = Cap(profile.surface, !forward, Bottom, profile.reversed ^ forward);
                Face top = Cap(profile.surface.CreateTransformedCopy(move), forward, Top, profile.reversed ^ !forward);
                if (tracker != null)
                {
                    tracker.RecordFace(bottom, profile);
                    tracker.RecordFace(top, profile);
                }
            }
            foreach (Loop loop in profile.loops)
            {
                foreach (Fin fin in loop.fins)
                    Side(fin, loop.fins.Count > 1);
            }
            return body;
        }

        private Face Cap(ISurface surface, bool sameWay, Func<Edge, Edge> edgeOf, bool reversed)
        {
            var face = new Face(shell, surface, reversed);
            shell.faces.Add(face);
            foreach (Loop loop in profile.loops)
            {
                var newLoop = new Loop(face, loop.outer);
                face.loops.Add(newLoop);
                foreach (Fin fin in loop.fins)
                    newLoop.AddFin(edgeOf(fin.edge), fin.reversed);
                if (!sameWay)
                    newLoop.Reverse();
            }
            return face;
        }

        private static Vertex Get(Dictionary<Vertex, Vertex> map, Vertex vertex, Func<Vertex> make)
        {
            Vertex result;
            if (!map.TryGetValue(vertex, out result))
                map.Add(vertex, result = make());
            return result;
        }

        private Vertex BottomVertex(Vertex vertex)
        {
            return Get(bottomVertices, vertex, () => new Vertex(body, vertex.position));
        }

        private Vertex TopVertex(Vertex vertex)
        {
            return Get(topVertices, vertex, () => new Vertex(body, vertex.position + sweep));
        }

        private Edge Bottom(Edge edge)
        {
            Edge result;
            if (!bottomEdges.TryGetValue(edge, out result))
            {
                result = new Edge(body, edge.curve, edge.interval, BottomVertex(edge.start), BottomVertex(edge.end));
                bottomEdges.Add(edge, result);
                if (tracker != null)
                    tracker.RecordEdge(result, edge);
            }
            return result;
        }

        private Edge Top(Edge edge)
        {
            Edge result;
            if (!topEdges.TryGetValue(edge, out result))
            {
                ITrimmedCurve moved = TrimmedCurve.Create(edge, move);
                result = new Edge(body, moved.Curve, moved.Interval, TopVertex(edge.start), TopVertex(edge.end));
                topEdges.Add(edge, result);
                if (tracker != null)
                    tracker.RecordEdge(result, edge);
            }
            return result;
        }

        // The straight edge a vertex of the profile sweeps out, from the start to the end.
        private Edge Along(Vertex vertex)
        {
            Edge result;
            if (!sideEdges.TryGetValue(vertex, out result))
            {
                result = new Edge(body, new Line(vertex.position, sweep.Direction), new Interval(0, sweep.Magnitude), BottomVertex(vertex), TopVertex(vertex));
                sideEdges.Add(vertex, result);
            }
            return result;
        }

        private ISurface SideSurface(Fin fin)
        {
            var line = fin.edge.curve as ILine;
            if (line != null)
            {
                Direction along = fin.reversed ? -line.Direction : line.Direction;
                Vector across = sweep - along.UnitVector * Vector.Dot(sweep, along.UnitVector);
                if (!Accuracy.LengthIsPositive(across.Magnitude))
                    return null;
                return new Plane(fin.Samples[0], along, across.Direction);
            }
            var circle = fin.edge.curve as ICircle;
            if (circle != null && circle.Frame.DirZ.IsParallelTo(sweep.Direction))
                return new Cylinder(circle.Frame.Origin, circle.Frame.DirX, circle.Frame.DirY, circle.Radius);
            return null;
        }

        // The side swept by a fin, bounded by the fin's edge at both ends and, when the loop has
        // more than one fin, by the straight edges its end vertices sweep out. Its facets are strips
        // between the edge's points at the start and at the end.
        private void Side(Fin fin, bool hasCorners)
        {
            ISurface surface = SideSurface(fin);
            List<Point3D> points = fin.Samples;
            int mid = points.Count / 2;
            Point3D middle = points[mid];
            Vector tangent = points[Math.Min(points.Count - 1, mid + 1)] - points[mid - 1];
            Vector outward = Vector.Cross(tangent, sweep) * (forward ? 1 : -1);
            bool reversed = Vector.Dot(surface.ProjectPoint(middle).Normal.UnitVector, outward) < 0;
            var face = new Face(shell, surface, reversed);
            shell.faces.Add(face);

            if (hasCorners)
            {
                var loop = new Loop(face, true);
                face.loops.Add(loop);
                loop.AddFin(Bottom(fin.edge), fin.reversed);
                loop.AddFin(Along(fin.EndVertex), false);
                loop.AddFin(Top(fin.edge), !fin.reversed);
                loop.AddFin(Along(fin.StartVertex), true);
                if (!forward)
                    loop.Reverse();
            }
            else
            {
                var bottom = new Loop(face, true);
                face.loops.Add(bottom);
                bottom.AddFin(Bottom(fin.edge), fin.reversed ^ !forward);
                var top = new Loop(face, false);
                face.loops.Add(top);
                top.AddFin(Top(fin.edge), !fin.reversed ^ !forward);
            }

            var vertices = new List<FacetVertex>();
            foreach (Point3D point in points)
            {
                vertices.Add(new FacetVertex(point, face.NormalAt(point)));
                vertices.Add(new FacetVertex(point + sweep, face.NormalAt(point + sweep)));
            }
            var facets = new List<Facet>();
            for (int i = 0; i + 1 < points.Count; i++)
            {
                int p0 = 2 * i, q0 = 2 * i + 1, p1 = 2 * i + 2, q1 = 2 * i + 3;
                if (forward)
                {
                    facets.Add(new Facet(p0, p1, q1));
                    facets.Add(new Facet(p0, q1, q0));
                }
                else
                {
                    facets.Add(new Facet(p0, q1, p1));
                    facets.Add(new Facet(p0, q0, q1));
                }
            }
            face.rendering = new FaceRendering(vertices, facets);
        }
    }

    [Flags]
    public enum TrackerOptions
    {
        None = 0,
        OldToNewFaces = 1,
        OldToNewEdges = 2
    }

    // Remembers, for the faces and edges an operation makes, the faces and edges they came from.
    public class CopyTracker
    {
        private readonly TrackerOptions options;
        private readonly Dictionary<IFace, IFace> oldFaces = new Dictionary<IFace, IFace>();
        private readonly Dictionary<IEdge, IEdge> oldEdges = new Dictionary<IEdge, IEdge>();

        public CopyTracker(TrackerOptions options)
        {
            this.options = options;
        }

        public IFace GetOldFace(IFace newFace)
        {
            IFace oldFace;
            return newFace != null && oldFaces.TryGetValue(newFace, out oldFace) ? oldFace : null;
        }

        public IEdge GetOldEdge(IEdge newEdge)
        {
            IEdge oldEdge;
            return newEdge != null && oldEdges.TryGetValue(newEdge, out oldEdge) ? oldEdge : null;
        }

        internal void RecordFace(IFace newFace, IFace oldFace)
        {
            if ((options & TrackerOptions.OldToNewFaces) != 0)
                oldFaces[newFace] = oldFace;
        }

        internal void RecordEdge(IEdge newEdge, IEdge oldEdge)
        {
            if ((options & TrackerOptions.OldToNewEdges) != 0)
                oldEdges[newEdge] = oldEdge;
        }
    }

    public static class MassProperties
    {
        // From the facets of a closed body: the signed volumes of the tetrahedra each facet makes
        // with a fixed point add up to the volume, and their centroids, weighted, to the centre.
        public static bool TryGetVolumeAndCenterOfMass(ISolidBody body, out double volume, out Point3D centerOfMass)
        {
            volume = 0;
            centerOfMass = Point3D.Origin;
            if (body == null)
                throw new ArgumentNullException("body");
            if (!body.IsClosedBody)
                return false;
            Point3D? reference = null;
            double total = 0;
            Vector moment = Vector.Zero;
            foreach (IFaceRendering rendering in body.GetFacetRendering(null, null).FaceRendering.Values)
            {
                IList<FacetVertex> vertices = rendering.Vertices;
                foreach (IFacetStrip strip in rendering.FacetStrips)
                {
                    foreach (Facet facet in strip.GetFacets(FacetStripType.RightHanded))
                    {
                        if (!reference.HasValue)
                            reference = vertices[facet.Vertex0].Position;
                        Vector a = vertices[facet.Vertex0].Position - reference.Value;
                        Vector b = vertices[facet.Vertex1].Position - reference.Value;
                        Vector c = vertices[facet.Vertex2].Position - reference.Value;
                        double part = Vector.Dot(a, Vector.Cross(b, c)) / 6;
                        total += part;
                        moment = moment + (a + b + c) * (part / 4);
                    }
                }
            }
            if (!reference.HasValue || !(total > 0))
                return false;
            volume = total;
            centerOfMass = reference.Value + moment / total;
            return true;
        }
    }
}
