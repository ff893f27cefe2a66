// Stand-in for the CAD application (host): the facets a modeler body holds for its faces, and the plain polygon triangulation that makes them for planar faces.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    public enum FacetStripType
    {
        RightHanded,
        LeftHanded
    }

    [Serializable]
    public struct FacetVertex
    {
        private readonly Point3D position;
        private readonly Direction normal;

        public FacetVertex(Point3D position, Direction normal)
        {
            this.position = position;
            this.normal = normal;
        }

        public Point3D Position { get { return position; } }
        public Direction Normal { get { return normal; } }
    }

    // A triangle by the indices of its vertices in the face rendering.
    [Serializable]
    public struct Facet
    {
        private readonly int vertex0;
        private readonly int vertex1;
        private readonly int vertex2;

        public Facet(int vertex0, int vertex1, int vertex2)
        {
            this.vertex0 = vertex0;
            this.vertex1 = vertex1;
            this.vertex2 = vertex2;
        }

        public int Vertex0 { get { return vertex0; } }
        public int Vertex1 { get { return vertex1; } }
        public int Vertex2 { get { return vertex2; } }
    }

    public interface IFacetStrip
    {
        ICollection<Facet> GetFacets(FacetStripType type);
    }

    public interface IFaceRendering
    {
        int FacetCount { get; }
        IList<FacetVertex> Vertices { get; }
        ICollection<IFacetStrip> FacetStrips { get; }
    }

    public interface IBodyRendering
    {
        IDictionary<IFace, IFaceRendering> FaceRendering { get; }
    }

    internal class BodyRendering : IBodyRendering
    {
        private readonly IDictionary<IFace, IFaceRendering> faceRendering;

        public BodyRendering(IDictionary<IFace, IFaceRendering> faceRendering)
        {
            this.faceRendering = faceRendering;
        }

        public IDictionary<IFace, IFaceRendering> FaceRendering { get { return faceRendering; } }
    }

    // The facets of one face as one strip. Facets are kept right-handed: counter-clockwise seen
    // from the side the face normal points to.
    internal class FaceRendering : IFaceRendering, IFacetStrip
    {
        private readonly FacetVertex[] vertices;
        private readonly Facet[] facets;

        public FaceRendering(IList<FacetVertex> vertices, IList<Facet> facets)
        {
            this.vertices = new List<FacetVertex>(vertices).ToArray();
            this.facets = new List<Facet>(facets).ToArray();
        }

        public int FacetCount { get { return facets.Length; } }
        public IList<FacetVertex> Vertices { get { return Array.AsReadOnly(vertices); } }
        public ICollection<IFacetStrip> FacetStrips { get { return new IFacetStrip[] { this }; } }

        public ICollection<Facet> GetFacets(FacetStripType type)
        {
            if (type == FacetStripType.RightHanded)
                return Array.AsReadOnly(facets);
            var result = new Facet[facets.Length];
            for (int i = 0; i < facets.Length; i++)
                result[i] = new Facet(facets[i].Vertex0, facets[i].Vertex2, facets[i].Vertex1);
            return result;
        }

        public IEnumerable<Point3D[]> Triangles
        {
            get
            {
                foreach (Facet facet in facets)
                    yield return new[] { vertices[facet.Vertex0].Position, vertices[facet.Vertex1].Position, vertices[facet.Vertex2].Position };
            }
        }

        public double Area
        {
            get
            {
                double area = 0;
                foreach (Point3D[] t in Triangles)
                    area += Vector.Cross(t[1] - t[0], t[2] - t[0]).Magnitude / 2;
                return area;
            }
        }

        // The facets moved by trans; a mirroring trans keeps them right-handed by swapping two corners.
        public FaceRendering CreateTransformedCopy(Matrix trans, bool mirrors)
        {
            var moved = new FacetVertex[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                moved[i] = new FacetVertex(trans * vertices[i].Position, trans * vertices[i].Normal);
            }
            return new FaceRendering(moved, mirrors ? (IList<Facet>)GetFacets(FacetStripType.LeftHanded) : facets);
        }
    }

    // Ear clipping of a polygon with holes in the plane: the first loop is the boundary, the others
    // are holes. Each hole is joined to the boundary by a bridge, then ears are cut off one by one.
    internal static class PolygonTriangulator
    {
        // Triangles, counter-clockwise, as index triples into the points of all loops in order.
        public static List<int[]> Triangulate(IList<IList<double[]>> loops)
        {
            var points = new List<double[]>();
            var indexLoops = new List<List<int>>();
            foreach (IList<double[]> loop in loops)
            {
                var indices = new List<int>();
                foreach (double[] p in loop)
                {
                    indices.Add(points.Count);
                    points.Add(p);
                }
                indexLoops.Add(indices);
            }
            var triangles = new List<int[]>();
            if (indexLoops.Count == 0 || indexLoops[0].Count < 3)
                return triangles;

            List<int> polygon = indexLoops[0];
            if (SignedArea(points, polygon) < 0)
                polygon.Reverse();
            var holes = new List<List<int>>();
            for (int i = 1; i < indexLoops.Count; i++)
            {
                List<int> hole = indexLoops[i];
                if (hole.Count < 3)
                    continue;
                if (SignedArea(points, hole) > 0)
                    hole.Reverse();
                holes.Add(hole);
            }
            holes.Sort((a, b) => MaxX(points, b).CompareTo(MaxX(points, a)));
            for (int h = 0; h < holes.Count; h++)
                polygon = Bridge(points, polygon, holes[h], holes.GetRange(h + 1, holes.Count - h - 1));

            double scale = 0;
            foreach (int i in polygon)
                scale = Math.Max(scale, Math.Max(Math.Abs(points[i][0]), Math.Abs(points[i][1])));
            double tolerance = 1e-14 * Math.Max(scale * scale, 1e-300);

            var remaining = new List<int>(polygon);
            while (remaining.Count > 3)
            {
                int n = remaining.Count;
                int ear = -1;
                int best = -1;
                double bestCross = double.NegativeInfinity;
                for (int i = 0; i < n; i++)
                {
                    int a = remaining[(i + n - 1) % n], b = remaining[i], c = remaining[(i + 1) % n];
                    double cross = Cross(points[a], points[b], points[c]);
                    if (cross > bestCross)
                    {
                        bestCross = cross;
                        best = i;
                    }
                    if (cross <= tolerance)
                        continue;
                    if (IsEar(points, remaining, a, b, c))
                    {
                        ear = i;
                        break;
                    }
                }
                if (ear < 0)
                {
                    // No clean ear (rounding or touching bridges): cut the most convex corner, or
                    // drop a corner that encloses nothing.
                    ear = best;
                    if (bestCross <= tolerance)
                    {
                        remaining.RemoveAt(ear);
                        continue;
                    }
                }
                triangles.Add(new[] { remaining[(ear + n - 1) % n], remaining[ear], remaining[(ear + 1) % n] });
                remaining.RemoveAt(ear);
            }
            if (remaining.Count == 3 && Cross(points[remaining[0]], points[remaining[1]], points[remaining[2]]) > tolerance)
                triangles.Add(remaining.ToArray());
            return triangles;
        }

        public static double SignedArea(IList<double[]> points, IList<int> loop)
        {
            double area = 0;
            for (int i = 0; i < loop.Count; i++)
            {
                double[] p = points[loop[i]], q = points[loop[(i + 1) % loop.Count]];
                area += p[0] * q[1] - q[0] * p[1];
            }
            return area / 2;
        }

        // Even-odd test of a point against a closed polygon.
        public static bool Contains(IList<double[]> polygon, double x, double y)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                double[] p = polygon[i], q = polygon[j];
                if ((p[1] > y) != (q[1] > y) && x < (q[0] - p[0]) * (y - p[1]) / (q[1] - p[1]) + p[0])
                    inside = !inside;
            }
            return inside;
        }

        private static double MaxX(List<double[]> points, List<int> loop)
        {
            double max = double.NegativeInfinity;
            foreach (int i in loop)
                max = Math.Max(max, points[i][0]);
            return max;
        }

        private static double Cross(double[] a, double[] b, double[] c)
        {
            return (b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0]);
        }

        private static bool Same(double[] a, double[] b)
        {
            return a[0] == b[0] && a[1] == b[1];
        }

        private static bool IsEar(List<double[]> points, List<int> polygon, int a, int b, int c)
        {
            double[] pa = points[a], pb = points[b], pc = points[c];
            foreach (int i in polygon)
            {
                double[] p = points[i];
                if (i == a || i == b || i == c || Same(p, pa) || Same(p, pb) || Same(p, pc))
                    continue;
                if (Cross(pa, pb, p) >= 0 && Cross(pb, pc, p) >= 0 && Cross(pc, pa, p) >= 0)
                    return false;
            }
            return true;
        }

        // Joins the hole to the polygon at the hole's rightmost point and the nearest polygon point
        // that it sees without crossing an edge of the polygon or of the holes still to come.
        private static List<int> Bridge(List<double[]> points, List<int> polygon, List<int> hole, List<List<int>> laterHoles)
        {
            int m = 0;
            for (int i = 1; i < hole.Count; i++)
            {
                if (points[hole[i]][0] > points[hole[m]][0])
                    m = i;
            }
            double[] pm = points[hole[m]];
            var candidates = new List<int>();
            for (int i = 0; i < polygon.Count; i++)
                candidates.Add(i);
            candidates.Sort((a, b) => Distance(points[polygon[a]], pm).CompareTo(Distance(points[polygon[b]], pm)));
            int chosen = candidates[0];
            foreach (int candidate in candidates)
            {
                double[] pp = points[polygon[candidate]];
                if (!Crosses(points, polygon, pm, pp) && !Crosses(points, hole, pm, pp) && !laterHoles.Exists(other => Crosses(points, other, pm, pp)))
                {
                    chosen = candidate;
                    break;
                }
            }
            var result = new List<int>();
            for (int i = 0; i <= chosen; i++)
                result.Add(polygon[i]);
            for (int i = 0; i <= hole.Count; i++)
                result.Add(hole[(m + i) % hole.Count]);
            for (int i = chosen; i < polygon.Count; i++)
                result.Add(polygon[i]);
            return result;
        }

        private static double Distance(double[] a, double[] b)
        {
            double dx = a[0] - b[0], dy = a[1] - b[1];
            return dx * dx + dy * dy;
        }

        // Whether segment a-b properly crosses an edge of the loop that does not end at a or b.
        private static bool Crosses(List<double[]> points, List<int> loop, double[] a, double[] b)
        {
            for (int i = 0; i < loop.Count; i++)
            {
                double[] p = points[loop[i]], q = points[loop[(i + 1) % loop.Count]];
                if (Same(p, a) || Same(p, b) || Same(q, a) || Same(q, b))
                    continue;
                double d1 = Cross(a, b, p), d2 = Cross(a, b, q), d3 = Cross(p, q, a), d4 = Cross(p, q, b);
                if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
                    return true;
                if (d1 == 0 && OnSegment(a, b, p) || d2 == 0 && OnSegment(a, b, q))
                    return true;
            }
            return false;
        }

        private static bool OnSegment(double[] a, double[] b, double[] p)
        {
            return Math.Min(a[0], b[0]) <= p[0] && p[0] <= Math.Max(a[0], b[0]) && Math.Min(a[1], b[1]) <= p[1] && p[1] <= Math.Max(a[1], b[1]);
        }
    }
}
