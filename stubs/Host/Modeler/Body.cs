// Stand-in for the CAD application (host): a plain modeler body that holds its shells, faces, loops, fins, edges and vertices and gives them back.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    internal abstract class TopologyBase : ITopology
    {
        internal readonly Body body;
        internal bool deleted;

        protected TopologyBase(Body body)
        {
            this.body = body;
        }

        public bool IsDeleted { get { return deleted || body.IsDeleted; } }
        public ISolidBody Body { get { return body; } }
        public TopologyKey Key { get; } = TopologyKey.Next();
    }

    internal sealed partial class Body : ISolidBody, IBoundedSpatialWithExtremePointsAndSpan
    {
        public bool TryGetExtremePoint(Direction dirA, Direction dirB, Direction dirC, out Point3D point)
        {
            return ExtremePoints.TryGetExtremePoint(ExtremePoints.GetFacetPoints(this), dirA, dirB, dirC, out point);
        }

        internal readonly List<Shell> shells = new List<Shell>();
        private bool disposed;

        public bool IsDeleted { get { return disposed; } }
        ISolidBody ITopology.Body { get { return this; } }
        public TopologyKey Key { get; } = TopologyKey.Next();

        public ICollection<IShell> Shells { get { return new List<IShell>(shells); } }
        public ICollection<IFace> Faces { get { return new List<IFace>(FaceList); } }
        public ICollection<IEdge> Edges { get { return new List<IEdge>(EdgeList); } }

        internal List<Face> FaceList
        {
            get
            {
                var faces = new List<Face>();
                foreach (Shell shell in shells)
                    faces.AddRange(shell.faces);
                return faces;
            }
        }

        // Each edge once, in the order the loops of the faces reach them.
        internal List<Edge> EdgeList
        {
            get
            {
                var edges = new List<Edge>();
                var seen = new HashSet<Edge>();
                foreach (Face face in FaceList)
                {
                    foreach (Edge edge in face.EdgeList)
                    {
                        if (seen.Add(edge))
                            edges.Add(edge);
                    }
                }
                return edges;
            }
        }

        internal List<Vertex> VertexList
        {
            get
            {
                var vertices = new List<Vertex>();
                var seen = new HashSet<Vertex>();
                foreach (Edge edge in EdgeList)
                {
                    foreach (Vertex vertex in new[] { edge.start, edge.end })
                    {
                        if (vertex != null && seen.Add(vertex))
                            vertices.Add(vertex);
                    }
                }
                return vertices;
            }
        }

        // Closed when there are faces and every edge has a face on each side.
        public bool IsClosedBody
        {
            get
            {
                if (FaceList.Count == 0)
                    return false;
                foreach (Edge edge in EdgeList)
                {
                    if (edge.fins.Count != 2)
                        return false;
                }
                return true;
            }
        }

        public ISolidBody Copy(CopyTracker tracker)
        {
            var copy = new Body();
            var vertices = new Dictionary<Vertex, Vertex>();
            var edges = new Dictionary<Edge, Edge>();
            Func<Vertex, Vertex> copyVertex = vertex =>
            {
                Vertex result;
                if (vertex == null)
                    return null;
                if (!vertices.TryGetValue(vertex, out result))
                    vertices.Add(vertex, result = new Vertex(copy, vertex.position));
                return result;
            };
            foreach (Shell shell in shells)
            {
                var newShell = new Shell(copy, shell.type);
                copy.shells.Add(newShell);
                foreach (Face face in shell.faces)
                {
                    var newFace = new Face(newShell, face.surface, face.reversed);
                    newFace.rendering = face.rendering;
                    newFace.pending.AddRange(face.pending);
                    newShell.faces.Add(newFace);
                    if (tracker != null)
                        tracker.RecordFace(newFace, face);
                    foreach (Loop loop in face.loops)
                    {
                        var newLoop = new Loop(newFace, loop.outer);
                        newFace.loops.Add(newLoop);
                        foreach (Fin fin in loop.fins)
                        {
                            Edge newEdge;
                            if (!edges.TryGetValue(fin.edge, out newEdge))
                            {
                                newEdge = new Edge(copy, fin.edge.curve, fin.edge.interval, copyVertex(fin.edge.start), copyVertex(fin.edge.end));
                                edges.Add(fin.edge, newEdge);
                                if (tracker != null)
                                    tracker.RecordEdge(newEdge, fin.edge);
                            }
                            newLoop.AddFin(newEdge, fin.reversed);
                        }
                    }
                }
            }
            return copy;
        }

        // The facets each face holds; all faces when faces is null. The facets were made once for
        // the face, so the tolerances asked for do not change them.
        public IBodyRendering GetFacetRendering(ICollection<IFace> faces, TessellationInfo tessellation)
        {
            var result = new Dictionary<IFace, IFaceRendering>();
            foreach (Face face in FaceList)
            {
                if (faces == null || faces.Contains(face))
                    result[face] = face.Rendering;
            }
            return new BodyRendering(result);
        }

        public Box GetBoundingBox(Matrix trans)
        {
            Box box = Box.Empty;
            foreach (Face face in FaceList)
                box = Box.Unite(box, face.GetBoundingBox(trans));
            return box;
        }

        // The box of the faces is already exact: it unites the exact boxes of their edges.
        public Box GetExactCostlyBoundingBox(Matrix trans)
        {
            return GetBoundingBox(trans);
        }

        public Point3D ProjectPoint(Point3D point)
        {
            Point3D best = point;
            double bestDistance = double.MaxValue;
            foreach (Face face in FaceList)
            {
                Point3D candidate = ((ISpatial)face).ProjectPoint(point);
                double distance = (candidate - point).Magnitude;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = candidate;
                }
            }
            return best;
        }

        // On a face, or, for a closed body, inside it: the winding number of the facets around the
        // point is one inside and zero outside.
        public bool ContainsPoint(Point3D point)
        {
            foreach (Face face in FaceList)
            {
                if (face.ContainsPoint(point))
                    return true;
            }
            if (!IsClosedBody)
                return false;
            double solidAngle = 0;
            foreach (Face face in FaceList)
            {
                foreach (Point3D[] t in face.Rendering.Triangles)
                {
                    Vector a = t[0] - point, b = t[1] - point, c = t[2] - point;
                    double la = a.Magnitude, lb = b.Magnitude, lc = c.Magnitude;
                    double numerator = Vector.Dot(a, Vector.Cross(b, c));
                    double denominator = la * lb * lc + Vector.Dot(a, b) * lc + Vector.Dot(b, c) * la + Vector.Dot(c, a) * lb;
                    solidAngle += 2 * Math.Atan2(numerator, denominator);
                }
            }
            return solidAngle / (4 * Math.PI) > 0.5;
        }

        public void Transform(Matrix trans)
        {
            if (trans == null)
                throw new ArgumentNullException("trans");
            double determinant = 0;
            for (int c = 0; c < 3; c++)
                determinant += trans[0, c] * (trans[1, (c + 1) % 3] * trans[2, (c + 2) % 3] - trans[1, (c + 2) % 3] * trans[2, (c + 1) % 3]);
            bool mirrors = determinant < 0;

            foreach (Face face in FaceList)
                face.Transform(trans, mirrors);
            foreach (Edge edge in EdgeList)
            {
                if (edge.curve != null)
                {
                    ITrimmedCurve moved = TrimmedCurve.Create(edge, trans);
                    edge.SetCurve(moved.Curve, moved.Interval);
                }
            }
            foreach (Vertex vertex in VertexList)
                vertex.position = trans * vertex.position;
        }

        // Only a scale that is the same in all three directions keeps lines, circles, planes and
        // cylinders what they are, so only such a scale is applied.
        public void Scale(NonUniformScale scale)
        {
            if (scale == null)
                throw new ArgumentNullException("scale");
            Vector factors = scale.Scales;
            double factor = factors.X;
            if (Math.Abs(factors.Y - factor) > Accuracy.DoubleAccuracy * Math.Abs(factor) || Math.Abs(factors.Z - factor) > Accuracy.DoubleAccuracy * Math.Abs(factor))
                throw new InvalidOperationException("The modeler scales a body by the same factor in all directions only.");
            Transform(Matrix.CreateScaleAboutPoint(factor, scale.Frame.Origin));
        }

        // Removes the faces; an edge left with no face goes too, and so does a vertex left with no
        // edge. Edges that keep a face on one side only are added to openedEdges, removed edges to
        // deletedEdges, when these are given.
        public void DeleteFaces(ICollection<IFace> faces, ICollection<IEdge> openedEdges, ICollection<IEdge> deletedEdges)
        {
            if (faces == null)
                throw new ArgumentNullException("faces");
            var opened = new List<Edge>();
            var removed = new List<Edge>();
            foreach (IFace item in new List<IFace>(faces))
            {
                var face = item as Face;
                if (face == null || face.body != this || face.deleted)
                    continue;
                face.shell.faces.Remove(face);
                face.deleted = true;
                foreach (Loop loop in face.loops)
                {
                    loop.deleted = true;
                    foreach (Fin fin in loop.fins)
                    {
                        fin.deleted = true;
                        Edge edge = fin.edge;
                        edge.fins.Remove(fin);
                        if (edge.fins.Count == 0)
                        {
                            edge.deleted = true;
                            removed.Add(edge);
                        }
                        else if (!opened.Contains(edge))
                        {
                            opened.Add(edge);
                        }
                    }
                }
            }
            foreach (Shell shell in shells.FindAll(s => s.faces.Count == 0))
            {
                shell.deleted = true;
                shells.Remove(shell);
            }
            var kept = new HashSet<Vertex>(VertexList);
            foreach (Edge edge in removed)
            {
                foreach (Vertex vertex in new[] { edge.start, edge.end })
                {
                    if (vertex != null && !kept.Contains(vertex))
                        vertex.deleted = true;
                }
            }
            if (openedEdges != null)
            {
                foreach (Edge edge in opened)
                {
                    if (!edge.deleted)
                        openedEdges.Add(edge);
                }
            }
            if (deletedEdges != null)
            {
                foreach (Edge edge in removed)
                    deletedEdges.Add(edge);
            }
        }

        // Joins two line edges that meet at a vertex of no other edge, lie on one line and bound
        // the same loops, until no such pair is left.
        public void DeleteMergeableTopology(CopyTracker tracker)
        {
            bool merged = true;
            while (merged)
            {
                merged = false;
                List<Edge> edges = EdgeList;
                foreach (Vertex vertex in VertexList)
                {
                    List<Edge> meeting = edges.FindAll(e => e.start == vertex || e.end == vertex);
                    if (meeting.Count == 2 && TryMerge(meeting[0], meeting[1], vertex, tracker))
                    {
                        merged = true;
                        break;
                    }
                }
            }
        }

        private bool TryMerge(Edge first, Edge second, Vertex vertex, CopyTracker tracker)
        {
            var line = first.curve as ILine;
            if (line == null || !(second.curve is ILine) || first.fins.Count != second.fins.Count)
                return false;
            Vertex from = first.start == vertex ? first.end : first.start;
            Vertex to = second.start == vertex ? second.end : second.start;
            if (from == null || to == null || from == to || from == vertex || to == vertex)
                return false;
            if (!((ILine)second.curve).Direction.IsParallelTo(line.Direction) || !line.ContainsPoint(to.position))
                return false;
            var pairs = new List<Fin[]>();
            foreach (Fin fin in first.fins)
            {
                List<Fin> fins = fin.loop.fins;
                int index = fins.IndexOf(fin);
                Fin before = fins[(index + fins.Count - 1) % fins.Count], after = fins[(index + 1) % fins.Count];
                Fin partner = after.edge == second ? after : before.edge == second ? before : null;
                if (partner == null)
                    return false;
                pairs.Add(new[] { fin, partner });
            }

            var segment = new LineSegment(from.position, to.position);
            var joined = new Edge(this, segment.Curve, segment.Interval, from, to);
            foreach (Fin[] pair in pairs)
            {
                Loop loop = pair[0].loop;
                Vertex finStart = pair[0].reversed ? first.end : first.start;
                int a = loop.fins.IndexOf(pair[0]), b = loop.fins.IndexOf(pair[1]);
                loop.fins.RemoveAt(Math.Max(a, b));
                loop.fins.RemoveAt(Math.Min(a, b));
                var fin = new Fin(loop, joined, finStart != from);
                loop.fins.Insert(Math.Min(a, b), fin);
                joined.fins.Add(fin);
                pair[0].deleted = pair[1].deleted = true;
            }
            first.fins.Clear();
            second.fins.Clear();
            first.deleted = second.deleted = vertex.deleted = true;
            if (tracker != null)
                tracker.RecordEdge(joined, first);
            return true;
        }

        public void Dispose()
        {
            disposed = true;
        }
    }

    internal sealed class Shell : TopologyBase, IShell
    {
        internal readonly List<Face> faces = new List<Face>();
        internal readonly ShellType type;

        public Shell(Body body, ShellType type)
            : base(body)
        {
            this.type = type;
        }

        public ICollection<IFace> Faces { get { return new List<IFace>(faces); } }
        public ShellType Type { get { return type; } }
    }
}
