// Stand-in for the CAD application (host): plain analytic curves (line, circle, ellipse) that evaluate, project and transform with real math.
using System;

namespace OblaLio.Geometry
{
    [Serializable]
    internal class ParameterRange : IParameterization
    {
        private readonly ParameterizationType type;
        private readonly Interval range;

        public ParameterRange(ParameterizationType type, Interval range)
        {
            this.type = type;
            this.range = range;
        }

        public static readonly ParameterRange Unbounded = new ParameterRange(ParameterizationType.Unruled, new Interval(double.NegativeInfinity, double.PositiveInfinity));
        public static readonly ParameterRange FullTurn = new ParameterRange(ParameterizationType.Periodic, new Interval(0, 2 * Math.PI));

        public bool IsPeriodic { get { return type == ParameterizationType.Periodic; } }
        public ParameterizationType ParameterizationType { get { return type; } }
        public Interval Range { get { return range; } }
        public double Period { get { return range.Span; } }

        // Brings a parameter into the range: wrapped when periodic, clamped when bounded.
        public double Fit(double t)
        {
            if (type == ParameterizationType.Periodic)
                return AngleHelper.ClampMin(t, range.Start, range.Span, Accuracy.DoubleAccuracy);
            if (type == ParameterizationType.Bounded)
                return Math.Max(range.Start, Math.Min(range.End, t));
            return t;
        }
    }

    [Serializable]
    internal class CurveEval : ICurveEvaluation
    {
        private readonly double param;
        private readonly Point3D point;
        private readonly Direction tangent;

        public CurveEval(double param, Point3D point, Direction tangent)
        {
            this.param = param;
            this.point = point;
            this.tangent = tangent;
        }

        public double Param { get { return param; } }
        public Point3D Point { get { return point; } }
        public Direction Tangent { get { return tangent; } }
    }

    // Shared maths for host curves: a curve gives its point and first derivative at a parameter,
    // the rest (evaluation, length, projection, containment) follows from them.
    [Serializable]
    public abstract class CurveBase : ICurve
    {
        internal abstract Point3D PointAt(double t);
        internal abstract Vector DerivativeAt(double t);
        internal abstract ParameterRange Range { get; }

        public abstract ICurve CreateTransformedCopy(Matrix trans);

        public IParameterization Parameterization { get { return Range; } }

        public ICurveEvaluation Evaluate(double param)
        {
            return new CurveEval(param, PointAt(param), DerivativeAt(param).Direction);
        }

        // Signed: negative when the interval runs backwards.
        public virtual double GetLength(Interval interval)
        {
            return Integrate(interval.Start, interval.End);
        }

        public virtual ICurveEvaluation ProjectPoint(Point3D point)
        {
            return Evaluate(ProjectParam(point));
        }

        Point3D ISpatial.ProjectPoint(Point3D point)
        {
            return PointAt(ProjectParam(point));
        }

        public bool ContainsPoint(Point3D point)
        {
            return (PointAt(ProjectParam(point)) - point).Magnitude <= Accuracy.LengthAccuracy;
        }

        IGeometry IGeometry.CreateTransformedCopy(Matrix trans)
        {
            return CreateTransformedCopy(trans);
        }

        // Gauss-Legendre quadrature of the speed over 32 pieces.
        internal double Integrate(double a, double b)
        {
            if (a == b)
                return 0;
            double[] x = { -0.8611363115940526, -0.3399810435848563, 0.3399810435848563, 0.8611363115940526 };
            double[] w = { 0.3478548451374538, 0.6521451548625461, 0.6521451548625461, 0.3478548451374538 };
            const int pieces = 32;
            double h = (b - a) / pieces, sum = 0;
            for (int i = 0; i < pieces; i++)
            {
                double mid = a + (i + 0.5) * h;
                for (int k = 0; k < 4; k++)
                    sum += w[k] * DerivativeAt(mid + x[k] * h / 2).Magnitude;
            }
            return sum * h / 2;
        }

        // Closest parameter: the best of a sampling of the range, refined by Newton steps on
        // (P(t) - q) . P'(t) = 0.
        internal virtual double ProjectParam(Point3D point)
        {
            ParameterRange range = Range;
            double start = range.Range.Start, end = range.Range.End;
            if (double.IsInfinity(start) || double.IsInfinity(end))
            {
                start = -1;
                end = 1;
            }
            const int samples = 128;
            double best = start, bestDistance = double.MaxValue;
            for (int i = 0; i <= samples; i++)
            {
                double t = start + (end - start) * i / samples;
                double d = (PointAt(t) - point).Magnitude;
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = t;
                }
            }
            double step = (end - start) / samples;
            for (int iteration = 0; iteration < 50; iteration++)
            {
                Vector d1 = DerivativeAt(best);
                double h = Math.Max(Math.Abs(step) * 1e-4, 1e-9);
                Vector d2 = (DerivativeAt(best + h) - DerivativeAt(best - h)) / (2 * h);
                Vector diff = PointAt(best) - point;
                double f = Vector.Dot(diff, d1);
                double df = Vector.Dot(d1, d1) + Vector.Dot(diff, d2);
                if (df <= 0)
                    break;
                double next = range.Fit(best - f / df);
                if ((PointAt(next) - point).Magnitude > (PointAt(best) - point).Magnitude + Accuracy.DoubleAccuracy)
                    break;
                bool done = Math.Abs(next - best) < 1e-14 * Math.Max(1, Math.Abs(best));
                best = next;
                if (done)
                    break;
            }
            return range.Fit(best);
        }
    }

    [Serializable]
    public class Line : CurveBase, ILine
    {
        private readonly Point3D origin;
        private readonly Direction direction;

        public Line(Point3D origin, Direction direction)
        {
            if (direction.IsZero)
                throw new ArgumentException("The direction of a line cannot be zero.", "direction");
            this.origin = origin;
            this.direction = direction;
        }

        public Point3D Origin { get { return origin; } }
        public Direction Direction { get { return direction; } }

        internal override Point3D PointAt(double t) { return origin + direction * t; }
        internal override Vector DerivativeAt(double t) { return direction.UnitVector; }
        internal override ParameterRange Range { get { return ParameterRange.Unbounded; } }

        public override double GetLength(Interval interval) { return interval.Span; }

        internal override double ProjectParam(Point3D point)
        {
            return Vector.Dot(point - origin, direction);
        }

        // The parameter stays a distance when the matrix scales.
        public override ICurve CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }
        ILine ILine.CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }

        private Line TransformedCopy(Matrix trans)
        {
            return new Line(trans * origin, trans * direction);
        }
    }

    // A conic in the XY plane of a frame, with parameter the angle from DirX towards DirY.
    [Serializable]
    public abstract class ConicBase : CurveBase, IHasFrame, IHasAxis
    {
        private readonly Frame frame;

        internal ConicBase(Point3D origin, Direction dirX, Direction dirY)
        {
            if (dirX.IsZero || dirY.IsZero || dirX.IsParallelTo(dirY))
                throw new ArgumentException("The frame directions must be non-zero and not parallel.");
            frame = new Frame(origin, dirX, dirY);
        }

        public IFrame Frame { get { return frame; } }
        public IPlane Plane { get { return new Plane(frame.Origin, frame.DirX, frame.DirY); } }
        public ILine Axis { get { return new Line(frame.Origin, frame.DirZ); } }

        internal override ParameterRange Range { get { return ParameterRange.FullTurn; } }

        // The angle of the point about the axis, in [0, 2pi).
        internal double AngleOf(Point3D point)
        {
            Vector d = point - frame.Origin;
            double x = Vector.Dot(d, frame.DirX), y = Vector.Dot(d, frame.DirY);
            if (x == 0 && y == 0)
                return 0;
            return ParameterRange.FullTurn.Fit(Math.Atan2(y, x));
        }
    }

    [Serializable]
    public class Circle : ConicBase, ICircle
    {
        private readonly double radius;

        public Circle(Point3D origin, Direction dirX, Direction dirY, double radius)
            : base(origin, dirX, dirY)
        {
            if (!(radius > 0))
                throw new ArgumentException("The radius must be positive.", "radius");
            this.radius = radius;
        }

        // The circle about an axis direction; DirX is any direction perpendicular to it.
        public Circle(Point3D origin, Direction axis, double radius)
            : this(origin, axis.ArbitraryPerpendicular, Direction.Cross(axis, axis.ArbitraryPerpendicular), radius)
        {
        }

        public Point3D Origin { get { return Frame.Origin; } }
        public Direction DirX { get { return Frame.DirX; } }
        public Direction DirY { get { return Frame.DirY; } }
        public double Radius { get { return radius; } }

        internal override Point3D PointAt(double t)
        {
            return Frame.Origin + Frame.DirX * (radius * Math.Cos(t)) + Frame.DirY * (radius * Math.Sin(t));
        }

        internal override Vector DerivativeAt(double t)
        {
            return Frame.DirX * (-radius * Math.Sin(t)) + Frame.DirY * (radius * Math.Cos(t));
        }

        public override double GetLength(Interval interval) { return radius * interval.Span; }

        internal override double ProjectParam(Point3D point) { return AngleOf(point); }

        public override ICurve CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }
        ICircle ICircle.CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }

        private Circle TransformedCopy(Matrix trans)
        {
            return new Circle(trans * Frame.Origin, trans * Frame.DirX, trans * Frame.DirY, trans * radius);
        }
    }

    [Serializable]
    public class Ellipse : ConicBase, IEllipse
    {
        private readonly double majorRadius, minorRadius;

        public Ellipse(Point3D origin, Direction dirX, Direction dirY, double majorRadius, double minorRadius)
            : base(origin, dirX, dirY)
        {
            if (!(majorRadius > 0) || !(minorRadius > 0))
                throw new ArgumentException("The radii must be positive.");
            this.majorRadius = majorRadius;
            this.minorRadius = minorRadius;
        }

        public double MajorRadius { get { return majorRadius; } }
        public double MinorRadius { get { return minorRadius; } }

        internal override Point3D PointAt(double t)
        {
            return Frame.Origin + Frame.DirX * (majorRadius * Math.Cos(t)) + Frame.DirY * (minorRadius * Math.Sin(t));
        }

        internal override Vector DerivativeAt(double t)
        {
            return Frame.DirX * (-majorRadius * Math.Sin(t)) + Frame.DirY * (minorRadius * Math.Cos(t));
        }

        public override ICurve CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }
        IEllipse IEllipse.CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }

        private Ellipse TransformedCopy(Matrix trans)
        {
            return new Ellipse(trans * Frame.Origin, trans * Frame.DirX, trans * Frame.DirY, trans * majorRadius, trans * minorRadius);
        }
    }
}
