// Stand-in for the CAD application (host): a curve bounded by a parameter interval (line segments and arcs included).
using System;
using System.Collections.Generic;

namespace OblaLio.Geometry
{
    [Serializable]
    public partial class TrimmedCurve : ITrimmedCurve
    {
        private readonly ICurve curve;
        private readonly Interval interval;

        public TrimmedCurve(ICurve curve, Interval interval)
        {
            if (curve == null)
                throw new ArgumentNullException("curve");
            this.curve = curve;
            this.interval = interval;
        }

        // The same kind of trimmed curve as the curve gives: a line segment, an arc or a plain one.
        internal static TrimmedCurve Make(ICurve curve, Interval interval)
        {
            if (curve is ILine)
                return new LineSegment((ILine)curve, interval);
            if (curve is ICircle)
                return new Arc((ICircle)curve, interval);
            return new TrimmedCurve(curve, interval);
        }

        // other moved by trans. A scaled line keeps distance as its parameter, so its bounds scale too.
        public static ITrimmedCurve Create(ITrimmedCurve other, Matrix trans)
        {
            if (other == null)
                throw new ArgumentNullException("other");
            ICurve moved = other.Curve.CreateTransformedCopy(trans);
            Interval bounds = other.Interval;
            if (moved is ILine)
                bounds = new Interval(trans * bounds.Start, trans * bounds.End);
            return Make(moved, bounds);
        }

        // The curve over its whole parameter range, or over the interval.
        public static ITrimmedCurve Create(ICurve curve)
        {
            if (curve == null)
                throw new ArgumentNullException("curve");
            return Make(curve, curve.Parameterization.Range);
        }

        public static ITrimmedCurve Create(ICurve curve, Interval interval)
        {
            if (curve == null)
                throw new ArgumentNullException("curve");
            return Make(curve, interval);
        }

        public static ITrimmedCurve Copy(ITrimmedCurve other)
        {
            if (other == null)
                throw new ArgumentNullException("other");
            return Make(other.Curve, other.Interval);
        }

        public ICurve Curve { get { return curve; } }
        public Interval Interval { get { return interval; } }
        public double Length { get { return Math.Abs(curve.GetLength(interval)); } }
        public Point3D StartPoint { get { return curve.Evaluate(interval.Start).Point; } }
        public Point3D EndPoint { get { return curve.Evaluate(interval.End).Point; } }

        public TCurve GetCurve<TCurve>() where TCurve : class, ICurve
        {
            return curve as TCurve;
        }

        // The closest point of the curve when its parameter lies in the bounds, else the nearer end.
        public ICurveEvaluation ProjectPoint(Point3D point)
        {
            double min = Math.Min(interval.Start, interval.End), max = Math.Max(interval.Start, interval.End);
            double t = curve.ProjectPoint(point).Param;
            IParameterization parameterization = curve.Parameterization;
            if (parameterization.IsPeriodic)
                t = AngleHelper.ClampMin(t, min, parameterization.Range.Span, Accuracy.DoubleAccuracy);
            if (!interval.Contains(t))
            {
                double toStart = (curve.Evaluate(min).Point - point).Magnitude;
                double toEnd = (curve.Evaluate(max).Point - point).Magnitude;
                t = toStart <= toEnd ? min : max;
            }
            return curve.Evaluate(t);
        }

        Point3D ISpatial.ProjectPoint(Point3D point)
        {
            return ProjectPoint(point).Point;
        }

        public bool ContainsPoint(Point3D point)
        {
            return (ProjectPoint(point).Point - point).Magnitude <= Accuracy.LengthAccuracy;
        }

        // The box of the moved curve: exact for lines and conics, sampled for other curves.
        public Box GetBoundingBox(Matrix trans)
        {
            if (trans == null)
                trans = Matrix.Identity;
            double min = Math.Min(interval.Start, interval.End), max = Math.Max(interval.Start, interval.End);
            var parameters = new List<double> { min, max };
            var conic = curve as ConicBase;
            if (conic != null)
            {
                Point3D origin = conic.Frame.Origin;
                Vector a = trans * (conic.PointAt(0) - origin);
                Vector b = trans * (conic.PointAt(Math.PI / 2) - origin);
                for (int i = 0; i < 3; i++)
                {
                    double critical = Math.Atan2(b[i], a[i]);
                    foreach (double t in new[] { critical, critical + Math.PI })
                    {
                        double inRange = AngleHelper.ClampMin(t, min, 2 * Math.PI, 0);
                        if (inRange <= max)
                            parameters.Add(inRange);
                    }
                }
            }
            else if (!(curve is ILine))
            {
                const int samples = 256;
                for (int i = 1; i < samples; i++)
                    parameters.Add(min + (max - min) * i / samples);
            }
            var points = new Point3D[parameters.Count];
            for (int i = 0; i < points.Length; i++)
                points[i] = trans * curve.Evaluate(parameters[i]).Point;
            return new Box(points);
        }
    }

    [Serializable]
    public class LineSegment : TrimmedCurve
    {
        // The segment from start to end; the parameter is the distance from start.
        public LineSegment(Point3D start, Point3D end)
            : this(new Line(start, (end - start).Direction), new Interval(0, (end - start).Magnitude))
        {
        }

        internal LineSegment(ILine line, Interval interval)
            : base(line, interval)
        {
        }
    }

    [Serializable]
    public class Arc : TrimmedCurve
    {
        internal Arc(ICircle circle, Interval interval)
            : base(circle, interval)
        {
        }
    }
}
