// Stand-in for the CAD application (host): a modeler edge that holds its curve, bounds, end vertices and fins, and a vertex that holds its position.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    internal sealed partial class Edge : TopologyBase, IEdge
    {
        // Corners per radian of a circle or ellipse, and points along any other curve, when an edge
        // is cut into straight pieces for facets and loop polygons.
        private const double SampleAngle = Math.PI / 180;
        private const int CurveSamples = 128;

        // The curve is null only for the boundary of a sheet that covers its whole plane.
        internal ICurve curve;
        internal Interval interval;
        internal readonly Vertex start;
        internal readonly Vertex end;
        internal readonly List<Fin> fins = new List<Fin>();
        private TrimmedCurve shape;

        public Edge(Body body, ICurve curve, Interval interval, Vertex start, Vertex end)
            : base(body)
        {
            this.curve = curve;
            this.interval = interval;
            this.start = start;
            this.end = end;
        }

        internal void SetCurve(ICurve newCurve, Interval newInterval)
        {
            curve = newCurve;
            interval = newInterval;
            shape = null;
        }

        private TrimmedCurve Shape
        {
            get
            {
                if (curve == null)
                    throw new InvalidOperationException("The edge bounds a sheet at infinity and has no curve.");
                return shape ?? (shape = new TrimmedCurve(curve, interval));
            }
        }

        public ICurve Curve { get { return curve; } }
        public Interval Interval { get { return interval; } }
        public double Length { get { return Shape.Length; } }
        public Point3D StartPoint { get { return Shape.StartPoint; } }
        public Point3D EndPoint { get { return Shape.EndPoint; } }
        public IVertex Start { get { return start; } }
        public IVertex End { get { return end; } }
        public ICollection<IFin> Fins { get { return new List<IFin>(fins); } }

        // The bounds run against the curve's own direction.
        public bool IsReversed { get { return interval.Start > interval.End; } }

        public EdgeType Type { get { return fins.Count >= 2 ? EdgeType.Manifold : EdgeType.OpenInside; } }

        public ICollection<IFace> Faces
        {
            get
            {
                var faces = new List<IFace>();
                foreach (Fin fin in fins)
                {
                    if (!faces.Contains(fin.loop.face))
                        faces.Add(fin.loop.face);
                }
                return faces;
            }
        }

        // Lines and conics are smooth; a spline is not where an inner knot inside the bounds is
        // repeated as often as its degree.
        public bool IsSmooth
        {
            get
            {
                if (curve == null)
                    return false;
                var spline = curve as ISpline;
                if (spline == null)
                    return true;
                BSplineData data = spline.GetBSplineData();
                if (data == null || data.KnotsArray == null || data.KnotMultiplicityArray == null)
                    return true;
                double min = Math.Min(interval.Start, interval.End), max = Math.Max(interval.Start, interval.End);
                for (int i = 1; i < data.KnotsArray.Length - 1; i++)
                {
                    double knot = data.KnotsArray[i];
                    if (knot > min && knot < max && data.KnotMultiplicityArray[i] >= data.Degree)
                        return false;
                }
                return true;
            }
        }

        public TCurve GetCurve<TCurve>() where TCurve : class, ICurve
        {
            return curve as TCurve;
        }

        public ICurveEvaluation ProjectPoint(Point3D point)
        {
            return Shape.ProjectPoint(point);
        }

        Point3D ISpatial.ProjectPoint(Point3D point)
        {
            return Shape.ProjectPoint(point).Point;
        }

        public bool ContainsPoint(Point3D point)
        {
            return Shape.ContainsPoint(point);
        }

        public Box GetBoundingBox(Matrix trans)
        {
            return Shape.GetBoundingBox(trans);
        }

        internal List<Point3D> Samples
        {
            get
            {
                if (curve == null)
                    throw new InvalidOperationException("The edge bounds a sheet at infinity and has no points.");
                return Sample(curve, interval);
            }
        }

        // Points from the start to the end of the bounds: the ends of a line, evenly spread points
        // of any other curve.
        internal static List<Point3D> Sample(ICurve curve, Interval bounds)
        {
            int count;
            if (curve is ILine)
                count = 1;
            else if (curve is ICircle || curve is IEllipse)
                count = Math.Max(3, (int)Math.Ceiling(Math.Abs(bounds.Span) / SampleAngle - 1e-9));
            else
                count = CurveSamples;
            var points = new List<Point3D>();
            for (int i = 0; i <= count; i++)
                points.Add(curve.Evaluate(i == count ? bounds.End : bounds.Start + bounds.Span * i / count).Point);
            return points;
        }
    }

    internal sealed class Vertex : TopologyBase, IVertex
    {
        internal Point3D position;

        public Vertex(Body body, Point3D position)
            : base(body)
        {
            this.position = position;
        }

        public Point3D Position { get { return position; } }

        // The edges that start here.
        public ICollection<IEdge> Edges
        {
            get { return new List<IEdge>(body.EdgeList.FindAll(edge => edge.start == this)); }
        }

        public ICollection<IFace> Faces
        {
            get
            {
                var faces = new List<IFace>();
                foreach (Edge edge in body.EdgeList)
                {
                    if (edge.start != this && edge.end != this)
                        continue;
                    foreach (IFace face in edge.Faces)
                    {
                        if (!faces.Contains(face))
                            faces.Add(face);
                    }
                }
                return faces;
            }
        }

        public Box GetBoundingBox(Matrix trans)
        {
            return new Box(trans == null ? position : trans * position);
        }

        public Point3D ProjectPoint(Point3D point)
        {
            return position;
        }

        public bool ContainsPoint(Point3D point)
        {
            return (point - position).Magnitude <= Accuracy.LengthAccuracy;
        }
    }
}
