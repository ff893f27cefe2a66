// Stand-in for the CAD application (host): triangle meshes - the mesh arrays (vertex positions, three vertex indices a triangle) and the connected view over them that numbers the edges and relates vertices, edges and faces.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio
{
    // The arrays of a mesh: its vertex positions and, three to a triangle, the indices of its
    // triangles' vertices, counterclockwise seen from outside.
    public class MeshData
    {
        readonly Point3D[] positions;
        readonly int[] triangles;

        public MeshData(IList<Point3D> positions, IList<int> triangles)
        {
            if (positions == null)
                throw new ArgumentNullException("positions");
            if (triangles == null)
                throw new ArgumentNullException("triangles");
            if (triangles.Count % 3 != 0)
                throw new ArgumentException("Triangles take three vertex indices each.", "triangles");
            foreach (int index in triangles)
            {
                if (index < 0 || index >= positions.Count)
                    throw new ArgumentOutOfRangeException("triangles", "A vertex index is out of range.");
            }
            this.positions = new List<Point3D>(positions).ToArray();
            this.triangles = new List<int>(triangles).ToArray();
        }

        public IList<Point3D> Positions
        {
            get { return Array.AsReadOnly(positions); }
        }

        public IList<int> Triangles
        {
            get { return Array.AsReadOnly(triangles); }
        }
    }

    // A triangle: its vertices counterclockwise, and its edges, Ei the one opposite Vi.
    public class ConnectedMeshFace
    {
        internal ConnectedMeshFace(int v0, int v1, int v2, int e0, int e1, int e2, Direction normal)
        {
            V0 = v0;
            V1 = v1;
            V2 = v2;
            E0 = e0;
            E1 = e1;
            E2 = e2;
            Normal = normal;
        }

        public int V0 { get; private set; }
        public int V1 { get; private set; }
        public int V2 { get; private set; }
        public int E0 { get; private set; }
        public int E1 { get; private set; }
        public int E2 { get; private set; }
        public Direction Normal { get; private set; }
    }

    // An edge from its lower numbered vertex to its higher one, and the faces that have it.
    public class ConnectedMeshEdge
    {
        readonly List<int> faces = new List<int>();

        internal ConnectedMeshEdge(int start, int end)
        {
            Start = start;
            End = end;
        }

        public int Start { get; private set; }
        public int End { get; private set; }

        public IList<int> Faces
        {
            get { return faces.AsReadOnly(); }
        }

        internal void AddFace(int face)
        {
            faces.Add(face);
        }
    }

    // A vertex and the edges that meet at it.
    public class ConnectedMeshVertex
    {
        readonly List<int> edges = new List<int>();

        public IList<int> Edges
        {
            get { return edges.AsReadOnly(); }
        }

        internal void AddEdge(int edge)
        {
            edges.Add(edge);
        }
    }

    // The connected view of a mesh: edges numbered in the order the triangles first use them.
    public class ConnectedMesh
    {
        readonly MeshData mesh;
        readonly List<ConnectedMeshFace> faces = new List<ConnectedMeshFace>();
        readonly List<ConnectedMeshEdge> edges = new List<ConnectedMeshEdge>();
        readonly List<ConnectedMeshVertex> vertices = new List<ConnectedMeshVertex>();

        public ConnectedMesh(MeshData mesh)
        {
            if (mesh == null)
                throw new ArgumentNullException("mesh");
            this.mesh = mesh;
            IList<Point3D> p = mesh.Positions;
            for (int i = 0; i < p.Count; i++)
                vertices.Add(new ConnectedMeshVertex());
            var edgeOf = new Dictionary<long, int>();
            IList<int> t = mesh.Triangles;
            for (int f = 0; f < t.Count / 3; f++)
            {
                int v0 = t[3 * f], v1 = t[3 * f + 1], v2 = t[3 * f + 2];
                int e0 = DemandEdge(edgeOf, v1, v2, f);
                int e1 = DemandEdge(edgeOf, v2, v0, f);
                int e2 = DemandEdge(edgeOf, v0, v1, f);
                Vector normal = Vector.Cross(p[v1] - p[v0], p[v2] - p[v0]);
                faces.Add(new ConnectedMeshFace(v0, v1, v2, e0, e1, e2, normal.Direction));
            }
        }

        int DemandEdge(Dictionary<long, int> edgeOf, int a, int b, int face)
        {
            int start = Math.Min(a, b), end = Math.Max(a, b);
            long key = (long)start * vertices.Count + end;
            int index;
            if (!edgeOf.TryGetValue(key, out index))
            {
                index = edges.Count;
                edgeOf.Add(key, index);
                edges.Add(new ConnectedMeshEdge(start, end));
                vertices[start].AddEdge(index);
                vertices[end].AddEdge(index);
            }
            edges[index].AddFace(face);
            return index;
        }

        // The arrays this view is made over; views over the same arrays share it.
        public MeshData MeshInternal
        {
            get { return mesh; }
        }

        public IList<ConnectedMeshFace> Faces
        {
            get { return faces.AsReadOnly(); }
        }

        public EdgeList Edges
        {
            get { return new EdgeList(edges); }
        }

        public IList<ConnectedMeshVertex> Vertices
        {
            get { return vertices.AsReadOnly(); }
        }

        public VerticesPositions GetVerticesPositions()
        {
            return new VerticesPositions(mesh.Positions);
        }

        public Box BoundingBox
        {
            get
            {
                var points = new Point3D[mesh.Positions.Count];
                mesh.Positions.CopyTo(points, 0);
                return new Box(points);
            }
        }

        public class EdgeList
        {
            readonly IList<ConnectedMeshEdge> edges;

            internal EdgeList(IList<ConnectedMeshEdge> edges)
            {
                this.edges = edges;
            }

            public int Count
            {
                get { return edges.Count; }
            }

            public ConnectedMeshEdge this[int index]
            {
                get { return edges[index]; }
            }
        }

        public class VerticesPositions
        {
            readonly IList<Point3D> positions;

            internal VerticesPositions(IList<Point3D> positions)
            {
                this.positions = positions;
            }

            public int Count
            {
                get { return positions.Count; }
            }

            public Point3D this[int index]
            {
                get { return positions[index]; }
            }
        }
    }
}
