// Stand-in for the CAD application (host): a modeler face that holds its surface, its loops of fins and its facets, and the imprinting that splits a face along closed curves.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    internal sealed class Face : TopologyBase, IFace
    {
        internal Shell shell;
        internal ISurface surface;
        internal bool reversed;
        internal readonly List<Loop> loops = new List<Loop>();
        // Imprinted curves that do not yet close a loop.
        internal readonly List<ITrimmedCurve> pending = new List<ITrimmedCurve>();
        internal FaceRendering rendering;

        public Face(Shell shell, ISurface surface, bool reversed)
            : base(shell.body)
        {
            this.shell = shell;
            this.surface = surface;
            this.reversed = reversed;
        }

        public ISurface Surface { get { return surface; } }
        public bool IsReversed { get { return reversed; } }
        public IList<ILoop> Loops { get { return new List<ILoop>(loops); } }
        public ICollection<IEdge> Edges { get { return new List<IEdge>(EdgeList); } }

        internal List<Edge> EdgeList
        {
            get
            {
                var edges = new List<Edge>();
                foreach (Loop loop in loops)
                {
                    foreach (Fin fin in loop.fins)
                    {
                        if (!edges.Contains(fin.edge))
                            edges.Add(fin.edge);
                    }
                }
                return edges;
            }
        }

        public ICollection<IFace> AdjacentFaces
        {
            get
            {
                var faces = new List<IFace>();
                foreach (Edge edge in EdgeList)
                {
                    foreach (Fin fin in edge.fins)
                    {
                        Face other = fin.loop.face;
                        if (other != this && !faces.Contains(other))
                            faces.Add(other);
                    }
                }
                return faces;
            }
        }

        public IFace GetAdjacentFace(IEdge edge)
        {
            var modelerEdge = edge as Edge;
            if (modelerEdge == null || !EdgeList.Contains(modelerEdge))
                return null;
            foreach (Fin fin in modelerEdge.fins)
            {
                if (fin.loop.face != this)
                    return fin.loop.face;
            }
            return null;
        }

        // The facets the face holds: those it was made with, or for a planar face the
        // triangulation of its loops, made once.
        internal FaceRendering Rendering
        {
            get
            {
                if (rendering == null)
                    rendering = Triangulate();
                return rendering;
            }
        }

        public double Area { get { return Rendering.Area; } }

        public BoxUV BoxUV
        {
            get
            {
                if (HasBoundaryAtInfinity)
                {
                    var all = new Interval(double.NegativeInfinity, double.PositiveInfinity);
                    return new BoxUV(all, all);
                }
                var plane = surface as IPlane;
                if (plane != null)
                {
                    // The exact box of the edges in the plane's own frame, whose x and y are u and v.
                    Matrix toPlane = Matrix.CreateTransformToFrame(plane).Inverse;
                    Box box = Box.Empty;
                    foreach (Edge edge in EdgeList)
                        box = Box.Unite(box, edge.GetBoundingBox(toPlane));
                    return new BoxUV(new Interval(box.Minimum.X, box.Maximum.X), new Interval(box.Minimum.Y, box.Maximum.Y));
                }
                return new BoxUV(ParamBounds(true), ParamBounds(false));
            }
        }

        // The range of one parameter over the loops. A loop that goes once round a periodic
        // parameter makes the face cover one whole period.
        private Interval ParamBounds(bool alongU)
        {
            IParameterization parameterization = alongU ? surface.ParameterizationU : surface.ParameterizationV;
            double period = parameterization.Range.Span;
            double min = double.MaxValue, max = double.MinValue;
            double? reference = null;
            foreach (Loop loop in loops)
            {
                List<ParamUV> polygon = ParamPolygon(loop);
                polygon.Add(polygon[0]);
                double loopMin = double.MaxValue, loopMax = double.MinValue, previous = 0, first = 0;
                for (int i = 0; i < polygon.Count; i++)
                {
                    double value = alongU ? polygon[i].U : polygon[i].V;
                    if (parameterization.IsPeriodic)
                    {
                        double near = i == 0 ? (reference ?? value) : previous;
                        value = AngleHelper.ClampMin(value, near - period / 2, period, 0);
                    }
                    if (i == 0)
                    {
                        first = value;
                        reference = reference ?? value;
                    }
                    previous = value;
                    loopMin = Math.Min(loopMin, value);
                    loopMax = Math.Max(loopMax, value);
                }
                if (parameterization.IsPeriodic && Math.Abs(previous - first) > period / 2)
                {
                    double start = AngleHelper.ClampMin(loopMin, parameterization.Range.Start, period, Accuracy.AngleAccuracy);
                    return new Interval(start, start + period);
                }
                min = Math.Min(min, loopMin);
                max = Math.Max(max, loopMax);
            }
            return new Interval(min, max);
        }

        // Inside the outer loops and outside the inner ones; on a surface other than a plane, the
        // faces made here cover their whole parameter box.
        public bool ContainsParam(ParamUV param)
        {
            if (!(surface is IPlane))
            {
                BoxUV box = BoxUV;
                double u = param.U, v = param.V;
                if (surface.ParameterizationU.IsPeriodic)
                    u = AngleHelper.ClampMin(u, box.IntervalU.Start, surface.ParameterizationU.Range.Span, 0);
                if (surface.ParameterizationV.IsPeriodic)
                    v = AngleHelper.ClampMin(v, box.IntervalV.Start, surface.ParameterizationV.Range.Span, 0);
                return box.Contains(new ParamUV(u, v));
            }
            bool inOuter = false, hasOuter = false;
            foreach (Loop loop in loops)
            {
                if (loop.HasBoundaryAtInfinity)
                    continue;
                bool inside = PolygonTriangulator.Contains(ToPolygon(ParamPolygon(loop)), param.U, param.V);
                if (loop.outer)
                {
                    hasOuter = true;
                    inOuter |= inside;
                }
                else if (inside)
                {
                    return false;
                }
            }
            return inOuter || !hasOuter;
        }

        public ISurfaceEvaluation ProjectPoint(Point3D point)
        {
            return surface.ProjectPoint(point);
        }

        // The closest point of the surface when it lies in the face, else the closest point of the edges.
        Point3D ISpatial.ProjectPoint(Point3D point)
        {
            ISurfaceEvaluation evaluation = surface.ProjectPoint(point);
            if (ContainsParam(evaluation.Param))
                return evaluation.Point;
            Point3D best = evaluation.Point;
            double bestDistance = double.MaxValue;
            foreach (Edge edge in EdgeList)
            {
                if (edge.curve == null)
                    continue;
                Point3D candidate = edge.ProjectPoint(point).Point;
                double distance = (candidate - point).Magnitude;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = candidate;
                }
            }
            return best;
        }

        public bool ContainsPoint(Point3D point)
        {
            return (((ISpatial)this).ProjectPoint(point) - point).Magnitude <= Accuracy.LengthAccuracy;
        }

        public Box GetBoundingBox(Matrix trans)
        {
            Box box = Box.Empty;
            foreach (Edge edge in EdgeList)
                box = Box.Unite(box, edge.GetBoundingBox(trans));
            return box;
        }

        public TSurface GetSurface<TSurface>() where TSurface : class, ISurface
        {
            return surface as TSurface;
        }

        // Keeps the curve when it lies on the surface inside the face. Once the kept curves close a
        // loop, the face is split: the region inside the loop becomes a new face.
        public void ImprintCurve(ITrimmedCurve curve, CopyTracker tracker)
        {
            if (curve == null)
                throw new ArgumentNullException("curve");
            if (!LiesOnSurface(curve) || !ContainsParam(surface.ProjectPoint(MidPoint(curve)).Param))
                return;
            pending.Add(curve);
            List<KeyValuePair<ITrimmedCurve, bool>> chain = FindClosedChain();
            if (chain != null)
                Split(chain, tracker);
        }

        internal bool HasBoundaryAtInfinity
        {
            get { return loops.Exists(loop => loop.HasBoundaryAtInfinity); }
        }

        internal Direction NormalAt(Point3D point)
        {
            Direction normal = surface.ProjectPoint(point).Normal;
            return reversed ? -normal : normal;
        }

        internal void Transform(Matrix trans, bool mirrors)
        {
            Point3D sample = SamplePoint;
            Direction outward = trans * NormalAt(sample);
            surface = surface.CreateTransformedCopy(trans);
            reversed = Vector.Dot(surface.ProjectPoint(trans * sample).Normal.UnitVector, outward.UnitVector) < 0;
            if (rendering != null)
                rendering = rendering.CreateTransformedCopy(trans, mirrors);
            for (int i = 0; i < pending.Count; i++)
                pending[i] = TrimmedCurve.Create(pending[i], trans);
            if (mirrors)
            {
                foreach (Loop loop in loops)
                    loop.Reverse();
            }
        }

        private Point3D SamplePoint
        {
            get
            {
                foreach (Edge edge in EdgeList)
                {
                    if (edge.curve != null)
                        return MidPoint(edge);
                }
                return surface.Evaluate(new ParamUV(0, 0)).Point;
            }
        }

        private static Point3D MidPoint(ITrimmedCurve curve)
        {
            return curve.Curve.Evaluate((curve.Interval.Start + curve.Interval.End) / 2).Point;
        }

        private bool LiesOnSurface(ITrimmedCurve curve)
        {
            var plane = surface as IPlane;
            if (plane != null)
                return plane.ContainsCurve(curve);
            foreach (Point3D point in Edge.Sample(curve.Curve, curve.Interval))
            {
                if (!surface.ContainsPoint(point))
                    return false;
            }
            return true;
        }

        // The points of a loop in the surface's parameters.
        internal List<ParamUV> ParamPolygon(Loop loop)
        {
            return loop.Polygon.ConvertAll(point => surface.ProjectPoint(point).Param);
        }

        // Parameters turned so that counter-clockwise means counter-clockwise seen against the face normal.
        private List<double[]> ToFacePlane(List<ParamUV> polygon)
        {
            var result = new List<double[]>();
            foreach (ParamUV param in polygon)
                result.Add(new[] { param.U, reversed ? -param.V : param.V });
            return result;
        }

        private static List<double[]> ToPolygon(List<ParamUV> polygon)
        {
            return polygon.ConvertAll(param => new[] { param.U, param.V });
        }

        private FaceRendering Triangulate()
        {
            if (!(surface is IPlane))
                throw new InvalidOperationException("The face was made without facets and lies on a surface that is not planar.");
            if (HasBoundaryAtInfinity)
                throw new InvalidOperationException("The face reaches to infinity and has no facets.");
            var ordered = new List<Loop>(loops.FindAll(loop => loop.outer));
            ordered.AddRange(loops.FindAll(loop => !loop.outer));
            var points = new List<Point3D>();
            var polygons = new List<IList<double[]>>();
            foreach (Loop loop in ordered)
            {
                points.AddRange(loop.Polygon);
                polygons.Add(ToFacePlane(ParamPolygon(loop)));
            }
            var vertices = new List<FacetVertex>();
            foreach (Point3D point in points)
                vertices.Add(new FacetVertex(point, NormalAt(point)));
            var facets = new List<Facet>();
            foreach (int[] triangle in PolygonTriangulator.Triangulate(polygons))
                facets.Add(new Facet(triangle[0], triangle[1], triangle[2]));
            return new FaceRendering(vertices, facets);
        }

        // A single closed curve, or curves that join end to start (either way round) back to the
        // first one; true marks a curve used in its own direction.
        private List<KeyValuePair<ITrimmedCurve, bool>> FindClosedChain()
        {
            foreach (ITrimmedCurve curve in pending)
            {
                if (Close(curve.StartPoint, curve.EndPoint))
                    return new List<KeyValuePair<ITrimmedCurve, bool>> { new KeyValuePair<ITrimmedCurve, bool>(curve, true) };
            }
            foreach (ITrimmedCurve first in pending)
            {
                var chain = new List<KeyValuePair<ITrimmedCurve, bool>> { new KeyValuePair<ITrimmedCurve, bool>(first, true) };
                var used = new HashSet<ITrimmedCurve> { first };
                Point3D end = first.EndPoint;
                while (!Close(end, first.StartPoint))
                {
                    ITrimmedCurve next = null;
                    bool forward = true;
                    foreach (ITrimmedCurve candidate in pending)
                    {
                        if (used.Contains(candidate))
                            continue;
                        if (Close(candidate.StartPoint, end) || Close(candidate.EndPoint, end))
                        {
                            next = candidate;
                            forward = Close(candidate.StartPoint, end);
                            break;
                        }
                    }
                    if (next == null)
                        break;
                    chain.Add(new KeyValuePair<ITrimmedCurve, bool>(next, forward));
                    used.Add(next);
                    end = forward ? next.EndPoint : next.StartPoint;
                }
                if (Close(end, first.StartPoint))
                    return chain;
            }
            return null;
        }

        private static bool Close(Point3D a, Point3D b)
        {
            return (a - b).Magnitude <= Accuracy.LengthAccuracy;
        }

        private void Split(List<KeyValuePair<ITrimmedCurve, bool>> chain, CopyTracker tracker)
        {
            int count = chain.Count;
            var vertices = new Vertex[count];
            for (int i = 0; i < count; i++)
                vertices[i] = new Vertex(body, chain[i].Value ? chain[i].Key.StartPoint : chain[i].Key.EndPoint);
            var edges = new List<KeyValuePair<Edge, bool>>();
            for (int i = 0; i < count; i++)
            {
                ITrimmedCurve curve = chain[i].Key;
                bool forward = chain[i].Value;
                Vertex a = vertices[i], b = vertices[(i + 1) % count];
                var edge = new Edge(body, curve.Curve, curve.Interval, forward ? a : b, forward ? b : a);
                edges.Add(new KeyValuePair<Edge, bool>(edge, !forward));
                pending.Remove(curve);
            }

            var inside = new Face(shell, surface, reversed);
            shell.faces.Insert(shell.faces.IndexOf(this) + 1, inside);
            var outer = new Loop(inside, true);
            inside.loops.Add(outer);
            foreach (KeyValuePair<Edge, bool> pair in edges)
                outer.AddFin(pair.Key, pair.Value);
            // The new face's boundary runs counter-clockwise around the face normal.
            if (PolygonTriangulator.SignedArea(ToFacePlane(ParamPolygon(outer)), Indices(outer.Polygon.Count)) < 0)
                outer.Reverse();
            var hole = new Loop(this, false);
            for (int i = outer.fins.Count - 1; i >= 0; i--)
                hole.AddFin(outer.fins[i].edge, !outer.fins[i].reversed);

            List<double[]> region = ToPolygon(ParamPolygon(outer));
            foreach (Loop loop in loops.FindAll(l => !l.outer && !l.HasBoundaryAtInfinity))
            {
                ParamUV param = ParamPolygon(loop)[0];
                if (PolygonTriangulator.Contains(region, param.U, param.V))
                {
                    loops.Remove(loop);
                    loop.face = inside;
                    inside.loops.Add(loop);
                }
            }
            loops.Add(hole);
            foreach (ITrimmedCurve curve in new List<ITrimmedCurve>(pending))
            {
                ParamUV param = surface.ProjectPoint(MidPoint(curve)).Param;
                if (PolygonTriangulator.Contains(region, param.U, param.V))
                {
                    pending.Remove(curve);
                    inside.pending.Add(curve);
                }
            }
            rendering = null;
            if (tracker != null)
                tracker.RecordFace(inside, this);
        }

        private static List<int> Indices(int count)
        {
            var indices = new List<int>();
            for (int i = 0; i < count; i++)
                indices.Add(i);
            return indices;
        }
    }

    internal sealed class Loop : TopologyBase, ILoop
    {
        internal Face face;
        internal readonly bool outer;
        internal readonly List<Fin> fins = new List<Fin>();

        public Loop(Face face, bool outer)
            : base(face.body)
        {
            this.face = face;
            this.outer = outer;
        }

        public IFace Face { get { return face; } }
        public bool IsOuter { get { return outer; } }
        public IList<IFin> Fins { get { return new List<IFin>(fins); } }
        public IList<IEdge> Edges { get { return fins.ConvertAll<IEdge>(fin => fin.edge); } }

        internal Fin AddFin(Edge edge, bool reversed)
        {
            var fin = new Fin(this, edge, reversed);
            fins.Add(fin);
            edge.fins.Add(fin);
            return fin;
        }

        // The loop run the other way round.
        internal void Reverse()
        {
            fins.Reverse();
            foreach (Fin fin in fins)
                fin.reversed = !fin.reversed;
        }

        internal bool HasBoundaryAtInfinity
        {
            get { return fins.Exists(fin => fin.edge.curve == null); }
        }

        // The points along the fins in loop order, each corner once.
        internal List<Point3D> Polygon
        {
            get
            {
                var points = new List<Point3D>();
                foreach (Fin fin in fins)
                {
                    List<Point3D> samples = fin.Samples;
                    samples.RemoveAt(samples.Count - 1);
                    points.AddRange(samples);
                }
                return points;
            }
        }
    }

    internal sealed class Fin : TopologyBase, IFin
    {
        internal readonly Loop loop;
        internal readonly Edge edge;
        internal bool reversed;

        public Fin(Loop loop, Edge edge, bool reversed)
            : base(loop.body)
        {
            this.loop = loop;
            this.edge = edge;
            this.reversed = reversed;
        }

        public ILoop Loop { get { return loop; } }
        public IEdge Edge { get { return edge; } }
        public bool IsReversed { get { return reversed; } }

        internal Vertex StartVertex { get { return reversed ? edge.end : edge.start; } }
        internal Vertex EndVertex { get { return reversed ? edge.start : edge.end; } }

        // The edge's sample points in the direction the fin runs.
        internal List<Point3D> Samples
        {
            get
            {
                List<Point3D> samples = edge.Samples;
                if (reversed)
                    samples.Reverse();
                return samples;
            }
        }
    }
}
