using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V10.Geometry;
using OblaLio.Api.V10.Modeler;
using OblaLio.Api.V4;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;

namespace OblaLio.Api.V10.Geometry
{
    /// <summary>
    /// Represents a point in 3D space.
    /// </summary>
    [Serializable]
    public struct PointF
    {
        private readonly float x;
        private readonly float y;
        private readonly float z;

        /// <summary>
        /// Gets the zero point.
        /// </summary>
        public static readonly PointF Origin;

        private PointF(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Creates a point by combining the given coordinates.
        /// </summary>
        public static PointF Create(float x, float y, float z)
        {
            return new PointF(x, y, z);
        }

        /// <summary>
        /// Gets the X coordinate of the point.
        /// </summary>
        public float X
        {
            get { return x; }
        }

        /// <summary>
        /// Gets the Y coordinate of the point.
        /// </summary>
        public float Y
        {
            get { return y; }
        }

        /// <summary>
        /// Gets the Z coordinate of the point.
        /// </summary>
        public float Z
        {
            get { return z; }
        }

        /// <summary>
        /// Gets the coordinate in a particular dimension (0 = X, 1 = Y, 2 = Z).
        /// </summary>
        /// <exception cref="IndexOutOfRangeException">A value other than 0, 1, or 2.</exception>
        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Converts a <see cref="PointF" /> to a <see cref="Point" />.
        /// </summary>
        /// <param name="point">The <see cref="PointF" />.</param>
        /// <returns>The <see cref="Point" />.</returns>
        public static implicit operator Point(PointF point)
        {
            return Point.Create(point.x, point.y, point.z);
        }

        /// <summary>
        /// Converts a <see cref="Point" /> to a <see cref="PointF" />.
        /// </summary>
        /// <param name="point">The <see cref="Point" />.</param>
        /// <returns>The <see cref="PointF" />.</returns>
        public static explicit operator PointF(Point point)
        {
            return new PointF((float)point.X, (float)point.Y, (float)point.Z);
        }
    }
}

namespace OblaLio.Api.V10.Modeler
{
    using Geometry = OblaLio.Api.V4.Geometry;

#if V10_TESSELLATION_OPTIONS // repeated copy: Api/V261/Modeler/TessellationOptions.cs stands for it
    /// <summary>
    /// Specifies how to polygonize facet geometry.
    /// </summary>
    [Serializable]
    public class TessellationOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:TessellationOptions" /> class with default settings.
        /// </summary>
        /// <remarks>
        /// The surface deviation is set to 0.75mm and angle deviation to 20 degrees.
        /// </remarks>
        public TessellationOptions()
        {
            SurfaceDeviation = 7.5E-4;
            AngleDeviation = 0.3490658503988659;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TessellationOptions" /> class.
        /// </summary>
        /// <param name="surfaceDeviation">The maximum distance between the polyhedron surface and the surface.</param>
        /// <param name="angleDeviation">The maximum angle between the polyhedron normal and the surface normal.</param>
        public TessellationOptions(double surfaceDeviation, double angleDeviation)
        {
            Argument.LengthIsPositive("surfaceDeviation", surfaceDeviation);
            Argument.AngleIsPositive("angleDeviation", angleDeviation);
            
            SurfaceDeviation = surfaceDeviation;
            AngleDeviation = angleDeviation;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TessellationOptions" /> class.
        /// </summary>
        /// <param name="surfaceDeviation">The maximum distance between the polyhedron surface and the surface.</param>
        /// <param name="angleDeviation">The maximum angle between the polyhedron normal and the surface normal.</param>
        /// <param name="maxAspectRatio">The maximum aspect ratio of the facets, or zero for no limit.</param>
        /// <param name="maxEdgeLength">The maximum edge length for tessellation, or zero for no limit.</param>
        public TessellationOptions(double surfaceDeviation, double angleDeviation, double maxAspectRatio, double maxEdgeLength) : this(surfaceDeviation, angleDeviation)
        {
            if (maxAspectRatio != 0 && maxAspectRatio < 1.0)
            {
                throw new ArgumentOutOfRangeException("maxAspectRatio", "Maximum aspect ratio must be at least 1.");
            }

            if (maxEdgeLength != 0.0)
            {
                Argument.LengthIsPositive("maxEdgeLength", maxEdgeLength);
            }

            MaximumAspectRatio = maxAspectRatio;
            MaximumEdgeLength = maxEdgeLength;
        }

        /// <summary>
        /// Gets the default options.
        /// </summary>
        /// <value>The default options.</value>
        public static readonly TessellationOptions Default = new TessellationOptions();

        /// <summary>
        /// Gets the surface deviation.
        /// </summary>
        /// <value>
        /// The surface deviation, the maximum distance between the polyhedron surface and the surface.
        /// </value>
        public double SurfaceDeviation { get; private set; }

        /// <summary>
        /// Gets the angle deviation.
        /// </summary>
        /// <value>
        /// The angle deviation, the maximum angle between the polyhedron normal and the surface normal.
        /// </value>
        public double AngleDeviation { get; private set; }

        /// <summary>
        /// Gets the maximum aspect ratio.
        /// </summary>
        /// <value>
        /// The maximum aspect ratio of the facets, or zero if no upper limit is applied.
        /// </value>
        public double MaximumAspectRatio { get; private set; }

        /// <summary>
        /// Gets the maximum edge length.
        /// </summary>
        /// <value>
        /// The maximum length of each facet edge, or zero if no upper limit is applied.
        /// </value>
        public double MaximumEdgeLength { get; private set; }
    }
    
    internal static class TessellationOptionsHelper
    {
        public static OblaLio.Geometry.TessellationInfo ToInternal(this TessellationOptions options)
        {
            return new OblaLio.Geometry.TessellationInfo(options.SurfaceDeviation, OblaLio.Numeric.Angle.ToDegrees(options.AngleDeviation), options.MaximumAspectRatio, options.MaximumEdgeLength, false);
        }
    }
#endif

    /// <summary>
    /// Stores the curve of an intersection, as well as the topology it represents.
    /// </summary>
    public class BodyIntersection : RemoteObject
    {
        internal BodyIntersection(OblaLio.Modeler.IBodyIntersectionResult result)
        {
            this.result = result;
        }

        private readonly OblaLio.Modeler.IBodyIntersectionResult result;

        /// <summary>
        /// Gets the curve of the intersection.
        /// </summary>
        /// <value>The curve of the intersection.</value>
        public Geometry.ITrimmedCurve Segment
        {
            get
            {
                return Result<Geometry.ITrimmedCurve>(Access.Read, UseThread.Any, () => TrimmedCurve.Wrap(this.result.Intersection));
            }
        }

        /// <summary>
        /// Gets the topology from the target body, or <see langword="null" />.
        /// </summary>
        /// <value>The topology from the target body, or <see langword="null" />.</value>
        public Topology ContributorA
        {
            get
            {
                return Result<Topology>(Access.Read, UseThread.Any, () => Topology.Wrap(this.result.TargetContributor));
            }
        }

        /// <summary>
        /// Gets the topology from the tool body, or <see langword="null" />.
        /// </summary>
        /// <value>The topology from the tool body, or <see langword="null" />.</value>
        public Topology ContributorB
        {
            get
            {
                return Result<Topology>(Access.Read, UseThread.Any, () => Topology.Wrap(this.result.ToolContributor));
            }
        }
    }
}

namespace OblaLio.Api.V10.Modeler
{
    using Geometry = OblaLio.Api.V4.Geometry;
    using Host = OblaLio.Geometry;

    /// <summary>
    /// Represents a mesh.
    /// </summary>
    public class Mesh : Base, ITrimmedSpace
    {
        internal Mesh(ConnectedMesh subject) : base(subject)
        {
            
        }

        private ConnectedMesh Subject
        {
            get { return (ConnectedMesh)RawSubject; }
        }

        /// <summary>
        /// Wraps a host mesh; a <c>null</c> subject gives a <c>null</c> wrapper.
        /// </summary>
        internal static Mesh Wrap(ConnectedMesh subject)
        {
            return (Mesh)Base.CreateWrapper(subject);
        }

        [Extension(typeof(ConnectedMesh))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Mesh((ConnectedMesh)subject);
            }
        }

        /// <summary>
        /// Gets the <see cref="MeshFace"/> instances.
        /// </summary>
        public IList<MeshFace> Faces
        {
            get
            {
                ConnectedMesh mesh = this.Subject;
                return new FaceList(mesh, mesh.Faces.Count);
            }
        }

        private class FaceList : RemoteList<MeshFace>
        {
            private readonly ConnectedMesh mesh;
            private readonly int count;

            public FaceList(ConnectedMesh mesh, int count)
            {
                this.mesh = mesh;
                this.count = count;
            }

            public override int IndexOf(MeshFace item)
            {
                return item.Index;
            }

            protected override MeshFace GetItem(int index)
            {
                return new MeshFace(this.mesh, index);
            }

            public override bool Contains(MeshFace item)
            {
                return item.InternalMesh == this.mesh;
            }

            public override int Count
            {
                get { return this.count; }
            }

            public override IEnumerator<MeshFace> GetEnumerator()
            {
                for (int i = 0; i < this.count; i++)
                {
                    yield return new MeshFace(this.mesh, i);
                }
            }
        }
        
        /// <summary>
        /// Gets the <see cref="MeshEdge"/> instances.
        /// </summary>
        public IList<MeshEdge> Edges
        {
            get
            {
                ConnectedMesh mesh = this.Subject;
                return new EdgeList(mesh, mesh.Edges.Count);
            }
        }

        private class EdgeList : RemoteList<MeshEdge>
        {
            private readonly ConnectedMesh mesh;
            private readonly int count;

            public EdgeList(ConnectedMesh mesh, int count)
            {
                this.mesh = mesh;
                this.count = count;
            }

            public override int IndexOf(MeshEdge item)
            {
                return item.Index;
            }

            protected override MeshEdge GetItem(int index)
            {
                return new MeshEdge(this.mesh, index);
            }

            public override bool Contains(MeshEdge item)
            {
                return item.InternalMesh == this.mesh;
            }

            public override int Count
            {
                get { return this.count; }
            }

            public override IEnumerator<MeshEdge> GetEnumerator()
            {
                for (int i = 0; i < this.count; i++)
                {
                    yield return new MeshEdge(this.mesh, i);
                }
            }
        }
        
        /// <summary>
        /// Gets the <see cref="MeshVertex"/> instances.
        /// </summary>
        public IList<MeshVertex> Vertices
        {
            get
            {
                ConnectedMesh mesh = this.Subject;
                return new VertexList(mesh, mesh.Vertices.Count);
            }
        }

        private class VertexList : RemoteList<MeshVertex>
        {
            private readonly ConnectedMesh mesh;
            private readonly int count;

            public VertexList(ConnectedMesh mesh, int count)
            {
                this.mesh = mesh;
                this.count = count;
            }

            public override int IndexOf(MeshVertex item)
            {
                return item.Index;
            }

            protected override MeshVertex GetItem(int index)
            {
                return new MeshVertex(this.mesh, index);
            }

            public override bool Contains(MeshVertex item)
            {
                return item.InternalMesh == this.mesh;
            }

            public override int Count
            {
                get { return this.count; }
            }

            public override IEnumerator<MeshVertex> GetEnumerator()
            {
                for (int i = 0; i < this.count; i++)
                {
                    yield return new MeshVertex(this.mesh, i);
                }
            }
        }
        
        /// <inheritdoc/>
        public double Volume
        {
            get
            {
                // The signed volumes of the tetrahedra from the origin to each face add up to the
                // enclosed volume.
                ConnectedMesh mesh = this.Subject;
                ConnectedMesh.VerticesPositions v = mesh.GetVerticesPositions();
                double volume = 0;
                foreach (ConnectedMeshFace f in mesh.Faces)
                {
                    volume += Host.Vector.Dot(v[f.V0] - Host.Point3D.Origin, Host.Vector.Cross(v[f.V1] - Host.Point3D.Origin, v[f.V2] - Host.Point3D.Origin));
                }
                return Math.Abs(volume) / 6;
            }
        }
        
        /// <inheritdoc/>
        public double SurfaceArea
        {
            get
            {
                ConnectedMesh mesh = this.Subject;
                ConnectedMesh.VerticesPositions v = mesh.GetVerticesPositions();
                double area = 0;
                foreach (ConnectedMeshFace f in mesh.Faces)
                {
                    area += Host.Vector.Cross(v[f.V1] - v[f.V0], v[f.V2] - v[f.V0]).Magnitude / 2;
                }
                return area;
            }
        }

        /// <inheritdoc/>
        /// <remarks>Only another mesh is supported.</remarks>
        public Collision GetCollision(ITrimmedSpace other)
        {
            Argument.ObjectIsNotNull("other", other);
            Mesh otherMesh = other as Mesh;
            if (otherMesh == null)
                throw new NotSupportedException("GetCollision is not supported for this combination of objects.");
            Host.Point3D pointA, pointB;
            if (Separate(this.Subject, otherMesh.Subject, out pointA, out pointB) <= Host.Accuracy.LengthAccuracy)
                return Collision.Intersect;
            // The boundaries are apart, so one region holds the other whole or not at all.
            if (otherMesh.ContainsPoint(Point.Wrap(pointA)))
                return Collision.AInsideB;
            if (this.ContainsPoint(Point.Wrap(pointB)))
                return Collision.BInsideA;
            return Collision.None;
        }
        
        private static Space Geometry
        {
            get { return Result<Space>(Access.Read, UseThread.Any, () => new Space(new OblaLio.Geometry.Space())); }
        }
        
        Space ISpaceShape.Geometry
        {
            get { return Geometry; }
        }

        /// <inheritdoc/>
        /// <remarks>Only another mesh is supported.</remarks>
        public Separation GetClosestSeparation(ITrimmedGeometry other)
        {
            Argument.ObjectIsNotNull("other", other);
            Mesh otherMesh = other as Mesh;
            if (otherMesh == null)
                throw new NotSupportedException("GetClosestSeparation is not supported for this combination of objects.");
            Host.Point3D pointA, pointB;
            Separate(this.Subject, otherMesh.Subject, out pointA, out pointB);
            return new Separation(Point.Wrap(pointA), Point.Wrap(pointB));
        }

        Geometry.Geometry IShape.Geometry
        {
            get { return Geometry; }
        }

        TFilter IShape.GetGeometry<TFilter>()
        {
            return Geometry as TFilter;
        }

        bool IShape.IsReversed
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public Box GetBoundingBox(Matrix trans)
        {
            return GetBoundingBox(trans, false);
        }

        /// <inheritdoc/>
        public Box GetBoundingBox(Matrix trans, bool tight)
        {
            return Result<Box>(Access.Read, UseThread.Any, () => Box.Wrap(Matrix.Unwrap("trans", trans) * Subject.BoundingBox));
        }
        
        /// <inheritdoc/>
        public Point GetExtremePoint(Direction dirA, Direction dirB, Direction dirC)
        {
            Argument.DirectionIsNotZero("dirA", dirA);
            Argument.DirectionIsNotZero("dirB", dirB);
            Argument.DirectionIsNotZero("dirC", dirC);
            Argument.DirectionsArePerpendicular("dirA", dirA, "dirB", dirB);
            Argument.DirectionsArePerpendicular("dirA", dirA, "dirC", dirC);
            Argument.DirectionsArePerpendicular("dirB", dirB, "dirC", dirC);
            // The vertex farthest along dirA; vertices level along it are told apart along dirB,
            // then dirC.
            Host.Direction[] dirs = { Direction.Unwrap("dirA", dirA), Direction.Unwrap("dirB", dirB), Direction.Unwrap("dirC", dirC) };
            ConnectedMesh.VerticesPositions v = this.Subject.GetVerticesPositions();
            if (v.Count == 0)
                throw Error.OperationFailed;
            Host.Point3D best = v[0];
            for (int i = 1; i < v.Count; i++)
            {
                foreach (Host.Direction dir in dirs)
                {
                    double along = Host.Vector.Dot(v[i] - best, dir);
                    if (Math.Abs(along) > Host.Accuracy.LengthAccuracy)
                    {
                        if (along > 0)
                            best = v[i];
                        break;
                    }
                }
            }
            return Point.Wrap(best);
        }

        /// <inheritdoc/>
        public Point ProjectPoint(Point point)
        {
            Host.Point3D p = Point.Unwrap("point", point);
            ConnectedMesh mesh = this.Subject;
            ConnectedMesh.VerticesPositions v = mesh.GetVerticesPositions();
            if (mesh.Faces.Count == 0)
                throw Error.OperationFailed;
            Host.Point3D best = p;
            double bestDistance = double.PositiveInfinity;
            foreach (ConnectedMeshFace f in mesh.Faces)
            {
                Host.Point3D closest = ClosestPointOnTriangle(p, v[f.V0], v[f.V1], v[f.V2]);
                double distance = (closest - p).Magnitude;
                if (distance < bestDistance)
                {
                    best = closest;
                    bestDistance = distance;
                }
            }
            return Point.Wrap(best);
        }

        /// <inheritdoc/>
        /// <remarks>A point on the mesh is contained; one off it is inside when the mesh winds once around it.</remarks>
        public bool ContainsPoint(Point point)
        {
            Host.Point3D p = Point.Unwrap("point", point);
            ConnectedMesh mesh = this.Subject;
            if (mesh.Faces.Count == 0)
                return false;
            if ((Point.Unwrap("point", ProjectPoint(point)) - p).Magnitude <= Host.Accuracy.LengthAccuracy)
                return true;
            // The solid angles the faces subtend at the point add up to 4 pi times the winding number.
            ConnectedMesh.VerticesPositions v = mesh.GetVerticesPositions();
            double solidAngle = 0;
            foreach (ConnectedMeshFace f in mesh.Faces)
            {
                Host.Vector a = v[f.V0] - p, b = v[f.V1] - p, c = v[f.V2] - p;
                double la = a.Magnitude, lb = b.Magnitude, lc = c.Magnitude;
                solidAngle += 2 * Math.Atan2(Host.Vector.Dot(a, Host.Vector.Cross(b, c)),
                    la * lb * lc + Host.Vector.Dot(a, b) * lc + Host.Vector.Dot(a, c) * lb + Host.Vector.Dot(b, c) * la);
            }
            return Math.Abs(solidAngle) / (4 * Math.PI) > 0.5;
        }

        /// <summary>
        /// The closest points of two meshes, face against face; returns their distance.
        /// </summary>
        private static double Separate(ConnectedMesh meshA, ConnectedMesh meshB, out Host.Point3D pointA, out Host.Point3D pointB)
        {
            ConnectedMesh.VerticesPositions va = meshA.GetVerticesPositions(), vb = meshB.GetVerticesPositions();
            if (meshA.Faces.Count == 0 || meshB.Faces.Count == 0)
                throw Error.OperationFailed;
            double best = double.PositiveInfinity;
            pointA = pointB = Host.Point3D.Origin;
            foreach (ConnectedMeshFace fa in meshA.Faces)
            {
                Host.Point3D[] s = { va[fa.V0], va[fa.V1], va[fa.V2] };
                foreach (ConnectedMeshFace fb in meshB.Faces)
                {
                    Host.Point3D[] t = { vb[fb.V0], vb[fb.V1], vb[fb.V2] };
                    Host.Point3D ps, pt;
                    double distance = SeparateTriangles(s, t, out ps, out pt);
                    if (distance < best)
                    {
                        best = distance;
                        pointA = ps;
                        pointB = pt;
                    }
                }
            }
            return best;
        }

        /// <summary>
        /// The closest points of two triangles: where an edge of one pierces the other they meet;
        /// otherwise the closest pair is a vertex and its projection on the other triangle, or the
        /// closest points of two edges.
        /// </summary>
        private static double SeparateTriangles(Host.Point3D[] s, Host.Point3D[] t, out Host.Point3D ps, out Host.Point3D pt)
        {
            for (int i = 0; i < 3; i++)
            {
                Host.Point3D hit;
                if (SegmentPiercesTriangle(s[i], s[(i + 1) % 3], t[0], t[1], t[2], out hit) ||
                    SegmentPiercesTriangle(t[i], t[(i + 1) % 3], s[0], s[1], s[2], out hit))
                {
                    ps = pt = hit;
                    return 0;
                }
            }
            double best = double.PositiveInfinity;
            ps = pt = s[0];
            for (int i = 0; i < 3; i++)
            {
                Host.Point3D onT = ClosestPointOnTriangle(s[i], t[0], t[1], t[2]);
                Host.Point3D onS = ClosestPointOnTriangle(t[i], s[0], s[1], s[2]);
                Keep(s[i], onT, ref best, ref ps, ref pt);
                Keep(onS, t[i], ref best, ref ps, ref pt);
                for (int j = 0; j < 3; j++)
                {
                    Host.Point3D c1, c2;
                    ClosestPointsOfSegments(s[i], s[(i + 1) % 3], t[j], t[(j + 1) % 3], out c1, out c2);
                    Keep(c1, c2, ref best, ref ps, ref pt);
                }
            }
            return best;
        }

        private static void Keep(Host.Point3D a, Host.Point3D b, ref double best, ref Host.Point3D ps, ref Host.Point3D pt)
        {
            double distance = (b - a).Magnitude;
            if (distance < best)
            {
                best = distance;
                ps = a;
                pt = b;
            }
        }

        /// <summary>
        /// Where the segment from p to q passes through the inside of triangle abc; a segment in
        /// the triangle's plane does not pierce it.
        /// </summary>
        private static bool SegmentPiercesTriangle(Host.Point3D p, Host.Point3D q, Host.Point3D a, Host.Point3D b, Host.Point3D c, out Host.Point3D hit)
        {
            hit = p;
            Host.Vector dir = q - p, e1 = b - a, e2 = c - a;
            Host.Vector h = Host.Vector.Cross(dir, e2);
            double det = Host.Vector.Dot(e1, h);
            if (Math.Abs(det) <= Host.Accuracy.DoubleAccuracy * dir.Magnitude * e1.Magnitude * e2.Magnitude)
                return false;
            Host.Vector sa = p - a;
            double u = Host.Vector.Dot(sa, h) / det;
            if (u < 0 || u > 1)
                return false;
            Host.Vector qv = Host.Vector.Cross(sa, e1);
            double w = Host.Vector.Dot(dir, qv) / det;
            if (w < 0 || u + w > 1)
                return false;
            double along = Host.Vector.Dot(e2, qv) / det;
            if (along < 0 || along > 1)
                return false;
            hit = p + dir * along;
            return true;
        }

        /// <summary>
        /// The closest point of triangle abc to p, found by the region of the triangle p projects into.
        /// </summary>
        private static Host.Point3D ClosestPointOnTriangle(Host.Point3D p, Host.Point3D a, Host.Point3D b, Host.Point3D c)
        {
            Host.Vector ab = b - a, ac = c - a, ap = p - a;
            double d1 = Host.Vector.Dot(ab, ap), d2 = Host.Vector.Dot(ac, ap);
            if (d1 <= 0 && d2 <= 0)
                return a;
            Host.Vector bp = p - b;
            double d3 = Host.Vector.Dot(ab, bp), d4 = Host.Vector.Dot(ac, bp);
            if (d3 >= 0 && d4 <= d3)
                return b;
            double vc = d1 * d4 - d3 * d2;
            if (vc <= 0 && d1 >= 0 && d3 <= 0)
                return a + ab * (d1 / (d1 - d3));
            Host.Vector cp = p - c;
            double d5 = Host.Vector.Dot(ab, cp), d6 = Host.Vector.Dot(ac, cp);
            if (d6 >= 0 && d5 <= d6)
                return c;
            double vb = d5 * d2 - d1 * d6;
            if (vb <= 0 && d2 >= 0 && d6 <= 0)
                return a + ac * (d2 / (d2 - d6));
            double va = d3 * d6 - d5 * d4;
            if (va <= 0 && d4 - d3 >= 0 && d5 - d6 >= 0)
                return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));
            double denom = va + vb + vc;
            return a + ab * (vb / denom) + ac * (vc / denom);
        }

        /// <summary>
        /// The closest points of the segments p1q1 and p2q2.
        /// </summary>
        private static void ClosestPointsOfSegments(Host.Point3D p1, Host.Point3D q1, Host.Point3D p2, Host.Point3D q2, out Host.Point3D c1, out Host.Point3D c2)
        {
            Host.Vector d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            double a = Host.Vector.Dot(d1, d1), e = Host.Vector.Dot(d2, d2), f = Host.Vector.Dot(d2, r);
            double s, t;
            if (a == 0 && e == 0)
            {
                s = t = 0;
            }
            else if (a == 0)
            {
                s = 0;
                t = Clamp(f / e);
            }
            else
            {
                double c = Host.Vector.Dot(d1, r);
                if (e == 0)
                {
                    t = 0;
                    s = Clamp(-c / a);
                }
                else
                {
                    double b = Host.Vector.Dot(d1, d2), denom = a * e - b * b;
                    s = denom != 0 ? Clamp((b * f - c * e) / denom) : 0;
                    t = (b * s + f) / e;
                    if (t < 0)
                    {
                        t = 0;
                        s = Clamp(-c / a);
                    }
                    else if (t > 1)
                    {
                        t = 1;
                        s = Clamp((b - c) / a);
                    }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
        }

        private static double Clamp(double value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }
    }
}

namespace OblaLio.Api.V10.Modeler
{
    /// <summary>
    /// Represents an edge of a <see cref="Mesh"/>.
    /// </summary>
    public class MeshEdge : MeshTopology
    {
        internal MeshEdge(ConnectedMesh mesh, int index) : base(mesh, index)
        {
        }
        
        /// <summary>
        /// Represents the direction of the edge.
        /// </summary>
        public Direction Direction
        {
            get
            {
                ConnectedMesh mesh = this.InternalMesh;
                ConnectedMeshEdge edge = mesh.Edges[this.Index];
                int start = edge.Start;
                int end = edge.End;
                ConnectedMesh.VerticesPositions v = mesh.GetVerticesPositions();
                return Direction.Wrap((v[end] - v[start]).Direction);
            }
        }

        /// <summary>
        /// Gets the vertices of the edge.
        /// </summary>
        public IList<MeshVertex> Vertices
        {
            get
            {
                ConnectedMesh mesh = this.InternalMesh;
                ConnectedMeshEdge edge = mesh.Edges[this.Index];
                return new MeshVertex[] { new MeshVertex(mesh, edge.Start), new MeshVertex(mesh, edge.End) };
            }
        }
        
        /// <summary>
        /// Gets the faces who have this edge as a common edge.
        /// </summary>
        /// <remarks>
        /// Manifold edges have exactly 2 faces.
        /// Boundary edges have exactly 1 face.
        /// </remarks>
        public ICollection<MeshFace> Faces
        {
            get
            {
                ConnectedMesh mesh = this.InternalMesh;
                return mesh.Edges[this.Index].Faces.Select(face => new MeshFace(mesh, face)).ToArray();
            }
        }
    }
}

namespace OblaLio.Api.V10.Modeler
{
    /// <summary>
    /// Represents a face of a <see cref="Mesh"/>.
    /// </summary>
    public class MeshFace : MeshTopology
    {
        internal MeshFace(ConnectedMesh mesh, int index) : base(mesh, index)
        {
        }
        
        /// <summary>
        /// Gets the normal direction of the face.
        /// </summary>
        public Direction Normal
        {
            get { return Direction.Wrap(this.InternalMesh.Faces[this.Index].Normal); }
        }

        /// <summary>
        /// Gets the vertices of the face.
        /// </summary>
        public IList<MeshVertex> Vertices
        {
            get
            {
                ConnectedMesh mesh = this.InternalMesh;
                ConnectedMeshFace face = mesh.Faces[this.Index];
                return new MeshVertex[] { new MeshVertex(mesh, face.V0), new MeshVertex(mesh, face.V1), new MeshVertex(mesh, face.V2) };
            }
        }
        
        /// <summary>
        /// Gets the edges of the face.
        /// </summary>
        public IList<MeshEdge> Edges
        {
            get
            {
                ConnectedMesh mesh = this.InternalMesh;
                ConnectedMeshFace face = mesh.Faces[this.Index];
                return new MeshEdge[] { new MeshEdge(mesh, face.E1), new MeshEdge(mesh, face.E2), new MeshEdge(mesh, face.E0) };
            }
        }
        
        /// <summary>
        /// Gets the adjacent faces of the face.
        /// </summary>
        public IList<MeshFace> AdjacentFaces
        {
            get
            {
                ConnectedMesh mesh = this.InternalMesh;
                int face = this.Index;
                ConnectedMeshFace f = mesh.Faces[face];
                ConnectedMesh.EdgeList edges = mesh.Edges;
                return (new[] { f.E0, f.E1, f.E2 }.SelectMany(e => edges[e].Faces).Where(x => x != face)).Distinct().Select(f2 => new MeshFace(mesh, f2)).ToArray();
            }
        }
    }
}

namespace OblaLio.Api.V10.Modeler
{
    /// <summary>
    /// Represents a base class for <see cref="MeshVertex"/>, <see cref="MeshEdge"/>, and <see cref="MeshFace"/>.
    /// </summary>
    public abstract class MeshTopology : RemoteObject, IEquatable<MeshTopology>
    {
        private readonly ConnectedMesh mesh;
        private readonly int index;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MeshTopology"/> class.
        /// </summary>
        protected MeshTopology(ConnectedMesh mesh, int index)
        {
            this.mesh = mesh;
            this.index = index;
        }

        internal ConnectedMesh InternalMesh
        {
            get { return this.mesh; }
        }

        /// <summary>
        /// Gets the mesh.
        /// </summary>
        public Mesh Mesh
        {
            get { return new Mesh(this.InternalMesh); }
        }
        
        /// <summary>
        /// Gets the index.
        /// </summary>
        public int Index
        {
            get { return this.index; }
        }
        
        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="a">The first object.</param>
        /// <param name="b">The second object.</param>
        /// <returns>A value indicating whether the specified objects are equal.</returns>
        public static bool operator ==(MeshTopology a, MeshTopology b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            else if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            else
            {
                return a.Equals(b);
            }
        }

        /// <summary>
        /// Determines whether the specified objects are not equal.
        /// </summary>
        /// <param name="a">The first object.</param>
        /// <param name="b">The second object.</param>
        /// <returns>A value indicating whether the specified objects are not equal.</returns>
        public static bool operator !=(MeshTopology a, MeshTopology b)
        {
            return !(a == b);
        }
        
        /// <inheritdoc/>
        public bool Equals(MeshTopology other)
        {
            return other != null && this.InternalMesh.MeshInternal == other.InternalMesh.MeshInternal && this.Index == other.Index && this.GetType() == other.GetType();
        }

        public override bool Equals(object other)
        {
            return this.Equals(other as MeshTopology);
        }

        public override int GetHashCode()
        {
            return this.InternalMesh.MeshInternal.GetHashCode();
        }
    }
}

namespace OblaLio.Api.V10.Modeler
{
    /// <summary>
    /// Represents the vertex of a <see cref="Mesh"/>.
    /// </summary>
    public class MeshVertex : MeshTopology
    {
        internal MeshVertex(ConnectedMesh mesh, int index) : base(mesh, index)
        {
        }
        
        /// <summary>
        /// Gets the position of the vertex.
        /// </summary>
        public Point Position
        {
            get { return Point.Wrap(this.InternalMesh.GetVerticesPositions()[this.Index]); }
        }
        
        /// <summary>
        /// Gets all the edges incident to the vertex.
        /// </summary>
        public ICollection<MeshEdge> Edges
        {
            get
            {
                ConnectedMesh mesh = this.InternalMesh;
                return mesh.Vertices[this.Index].Edges.Select(edge => new MeshEdge(mesh, edge)).ToArray();
            }
        }

        /// <summary>
        /// Gets all faces incident to the vertex.
        /// </summary>
        public ICollection<MeshFace> Faces
        {
            get
            {
                return this.Edges.SelectMany(edge => edge.Faces).Distinct().ToArray();
            }
        }
    }
}

namespace OblaLio.Api.V10.Modeler
{
    using Geometry = OblaLio.Api.V4.Geometry;

    /// <summary>
    /// Stores tessellation for a body.
    /// </summary>
    [Serializable]
    public class BodyRendering
    {
        private readonly IDictionary<Edge, ICollection<EdgeRendering>> edgeTable;
        private readonly IDictionary<Face, ICollection<FaceRendering>> faceTable;

        internal BodyRendering(Dictionary<OblaLio.Modeler.IEdge, List<EdgeRendering>> edgeTable, Dictionary<OblaLio.Modeler.IFace, List<FaceRendering>> faceTable)
        {
            if (edgeTable.Count == 0)
            {
                this.edgeTable = OblaLio.Collections.EmptyDictionary<Edge, ICollection<EdgeRendering>>.Default;
            }
            else
            {
                Dictionary<Edge, ICollection<EdgeRendering>> edgeDictionary = new Dictionary<Edge, ICollection<EdgeRendering>>(edgeTable.Count);
                foreach (KeyValuePair<OblaLio.Modeler.IEdge, List<EdgeRendering>> pair in edgeTable)
                {
                    edgeDictionary[Edge.Wrap(pair.Key)] = pair.Value.ToArray();
                }
                this.edgeTable = edgeDictionary;
            }

            int count = faceTable.Count;
            if (count == 0)
            {
                this.faceTable = OblaLio.Collections.EmptyDictionary<Face, ICollection<FaceRendering>>.Default;
            }
            else
            {
                Dictionary<Face, ICollection<FaceRendering>> faceDictionary = new Dictionary<Face, ICollection<FaceRendering>>(count);
                foreach (KeyValuePair<OblaLio.Modeler.IFace, List<FaceRendering>> pair in faceTable)
                {
                    faceDictionary[Face.Wrap(pair.Key)] = pair.Value.ToArray();
                }
                this.faceTable = faceDictionary;
            }
        }

        /// <summary>
        /// Gets a dictionary relating edges to its renderings.
        /// </summary>
        public IDictionary<Edge, ICollection<EdgeRendering>> EdgeRenderings
        {
            get { return this.edgeTable; }
        }

        /// <summary>
        /// Gets a dictionary relating faces to its renderings.
        /// </summary>
        public IDictionary<Face, ICollection<FaceRendering>> FaceRenderings
        {
            get { return this.faceTable; }
        }
    }
    
    /// <summary>
    /// Represents the rendering for a body edge.
    /// </summary>
    [Serializable]
    public struct EdgeRendering
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EdgeRendering"/> struct.
        /// </summary>
        public EdgeRendering(bool hidden, Geometry.Interval interval) : this()
        {
            this.IsHidden = hidden;
            this.Interval = interval;
        }

        /// <summary>
        /// Gets a value indicating whether the edge is hidden from view.
        /// </summary>
        public bool IsHidden { get; private set; }
        
        /// <summary>
        /// Gets the interval of the edge.
        /// </summary>
        public Geometry.Interval Interval { get; private set; }
    }
    
    /// <summary>
    /// Represents the rendering for a body face.
    /// </summary>
    [Serializable]
    public struct FaceRendering
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FaceRendering"/> struct.
        /// </summary>
        public FaceRendering(bool hidden, Geometry.ITrimmedCurve segment, Geometry.Point[] polyline) : this()
        {
            this.IsHidden = hidden;
            this.Segment = segment;
            this.Polyline = polyline;
        }

        /// <summary>
        /// Gets a value indicating whether the face is hidden from view.
        /// </summary>
        public bool IsHidden { get; private set; }

        /// <summary>
        /// Gets the curve segment of the rendering.
        /// </summary>
        public Geometry.ITrimmedCurve Segment { get; private set; }
        
        /// <summary>
        /// Gets the polyline points of the rendering.
        /// </summary>
        public Geometry.Point[] Polyline { get; private set; }
    }

    /// <summary>
    /// Represents a body along with a transform.
    /// </summary>
    [Serializable]
    public class TransformedBody
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TransformedBody"/> class.
        /// </summary>
        /// <param name="body">The body.</param>
        /// <param name="transform">The transform.</param>
        public TransformedBody(Body body, Matrix transform)
        {
            Argument.ObjectIsNotNull("body", body);

            this.Body = body;
            this.Transform = transform;
        }

        /// <summary>
        /// Gets the body.
        /// </summary>
        public Body Body { get; private set; }

        /// <summary>
        /// Gets the transform.
        /// </summary>
        public Matrix Transform { get; private set; }
    }
}
