// Stand-in for the CAD application (host): plain analytic surfaces (plane, cylinder, cone, sphere, torus) that evaluate, project and transform with real math.
using System;

namespace OblaLio.Geometry
{
    [Serializable]
    internal class SurfaceEval : ISurfaceEvaluation
    {
        private readonly ParamUV param;
        private readonly Point3D point;
        private readonly Direction normal;

        public SurfaceEval(ParamUV param, Point3D point, Direction normal)
        {
            this.param = param;
            this.point = point;
            this.normal = normal;
        }

        public ParamUV Param { get { return param; } }
        public Point3D Point { get { return point; } }
        public Direction Normal { get { return normal; } }
    }

    // Shared maths for host surfaces: a surface gives its point and normal at a parameter and the
    // parameter of the closest point; evaluation, projection and containment follow.
    [Serializable]
    public abstract class SurfaceBase : ISurface
    {
        internal abstract Point3D PointAt(double u, double v);
        internal abstract Direction NormalAt(double u, double v);
        internal abstract ParamUV ProjectParam(Point3D point);
        internal abstract ParameterRange RangeU { get; }
        internal abstract ParameterRange RangeV { get; }

        public abstract ISurface CreateTransformedCopy(Matrix trans);

        public IParameterization ParameterizationU { get { return RangeU; } }
        public IParameterization ParameterizationV { get { return RangeV; } }

        public ISurfaceEvaluation Evaluate(ParamUV param)
        {
            return new SurfaceEval(param, PointAt(param.U, param.V), NormalAt(param.U, param.V));
        }

        public ISurfaceEvaluation ProjectPoint(Point3D point)
        {
            return Evaluate(ProjectParam(point));
        }

        Point3D ISpatial.ProjectPoint(Point3D point)
        {
            ParamUV param = ProjectParam(point);
            return PointAt(param.U, param.V);
        }

        public bool ContainsPoint(Point3D point)
        {
            ParamUV param = ProjectParam(point);
            return (PointAt(param.U, param.V) - point).Magnitude <= Accuracy.LengthAccuracy;
        }

        IGeometry IGeometry.CreateTransformedCopy(Matrix trans)
        {
            return CreateTransformedCopy(trans);
        }
    }

    // A surface placed by a frame; Local gives a point's coordinates in the frame.
    [Serializable]
    public abstract class FramedSurface : SurfaceBase, IHasFrame
    {
        private readonly Frame frame;

        internal FramedSurface(Point3D origin, Direction dirX, Direction dirY)
        {
            if (dirX.IsZero || dirY.IsZero || dirX.IsParallelTo(dirY))
                throw new ArgumentException("The frame directions must be non-zero and not parallel.");
            frame = new Frame(origin, dirX, dirY);
        }

        public IFrame Frame { get { return frame; } }
        public ILine Axis { get { return new Line(frame.Origin, frame.DirZ); } }

        internal Vector Local(Point3D point)
        {
            Vector d = point - frame.Origin;
            return new Vector(Vector.Dot(d, frame.DirX), Vector.Dot(d, frame.DirY), Vector.Dot(d, frame.DirZ));
        }

        internal Point3D Global(double x, double y, double z)
        {
            return frame.Origin + frame.DirX * x + frame.DirY * y + frame.DirZ * z;
        }

        internal Vector GlobalVector(double x, double y, double z)
        {
            return frame.DirX * x + frame.DirY * y + frame.DirZ * z;
        }

        internal static double AngleOf(double x, double y)
        {
            if (x == 0 && y == 0)
                return 0;
            return ParameterRange.FullTurn.Fit(Math.Atan2(y, x));
        }
    }

    // Point = Origin + u DirX + v DirY; the normal is DirZ.
    [Serializable]
    public class Plane : FramedSurface, IPlane
    {
        public Plane(Point3D origin, Direction dirX, Direction dirY)
            : base(origin, dirX, dirY)
        {
        }

        public Point3D Origin { get { return Frame.Origin; } }
        public Direction DirX { get { return Frame.DirX; } }
        public Direction DirY { get { return Frame.DirY; } }
        public Direction DirZ { get { return Frame.DirZ; } }

        internal override ParameterRange RangeU { get { return ParameterRange.Unbounded; } }
        internal override ParameterRange RangeV { get { return ParameterRange.Unbounded; } }

        internal override Point3D PointAt(double u, double v) { return Global(u, v, 0); }
        internal override Direction NormalAt(double u, double v) { return Frame.DirZ; }

        internal override ParamUV ProjectParam(Point3D point)
        {
            Vector local = Local(point);
            return new ParamUV(local.X, local.Y);
        }

        // A line by its ends, a circle or ellipse by its centre and axis, any other curve by samples.
        public bool ContainsCurve(ITrimmedCurve curve)
        {
            if (curve == null)
                throw new ArgumentNullException("curve");
            ICurve geometry = curve.Curve;
            var conic = geometry as ConicBase;
            if (conic != null)
                return ContainsPoint(conic.Frame.Origin) && conic.Frame.DirZ.IsParallelTo(DirZ);
            if (geometry is ILine)
                return ContainsPoint(curve.StartPoint) && ContainsPoint(curve.EndPoint);
            Interval bounds = curve.Interval;
            const int samples = 32;
            for (int i = 0; i <= samples; i++)
            {
                if (!ContainsPoint(geometry.Evaluate(bounds.Start + bounds.Span * i / samples).Point))
                    return false;
            }
            return true;
        }

        public override ISurface CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }
        IPlane IPlane.CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }

        private Plane TransformedCopy(Matrix trans)
        {
            return new Plane(trans * Origin, trans * DirX, trans * DirY);
        }
    }

    // Point = Origin + r (cos u DirX + sin u DirY) + v DirZ; the normal points away from the axis.
    [Serializable]
    public class Cylinder : FramedSurface, ICylinder
    {
        private readonly double radius;

        public Cylinder(Point3D origin, Direction dirX, Direction dirY, double radius)
            : base(origin, dirX, dirY)
        {
            if (!(radius > 0))
                throw new ArgumentException("The radius must be positive.", "radius");
            this.radius = radius;
        }

        public double Radius { get { return radius; } }

        internal override ParameterRange RangeU { get { return ParameterRange.FullTurn; } }
        internal override ParameterRange RangeV { get { return ParameterRange.Unbounded; } }

        internal override Point3D PointAt(double u, double v)
        {
            return Global(radius * Math.Cos(u), radius * Math.Sin(u), v);
        }

        internal override Direction NormalAt(double u, double v)
        {
            return GlobalVector(Math.Cos(u), Math.Sin(u), 0).Direction;
        }

        internal override ParamUV ProjectParam(Point3D point)
        {
            Vector local = Local(point);
            return new ParamUV(AngleOf(local.X, local.Y), local.Z);
        }

        public override ISurface CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }
        ICylinder ICylinder.CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }

        private Cylinder TransformedCopy(Matrix trans)
        {
            return new Cylinder(trans * Frame.Origin, trans * Frame.DirX, trans * Frame.DirY, trans * radius);
        }
    }

    // Point = Origin + (r + v tan a) (cos u DirX + sin u DirY) + v DirZ, with r the radius at
    // v = 0 and a the half angle; the normal points away from the axis.
    [Serializable]
    public class Cone : FramedSurface, ICone
    {
        private readonly double radius, halfAngle;

        public Cone(Point3D origin, Direction dirX, Direction dirY, double radius, double halfAngle)
            : base(origin, dirX, dirY)
        {
            if (!(radius > 0))
                throw new ArgumentException("The radius must be positive.", "radius");
            if (!(halfAngle > 0) || !(halfAngle < Math.PI / 2))
                throw new ArgumentException("The half angle must be between 0 and pi/2.", "halfAngle");
            this.radius = radius;
            this.halfAngle = halfAngle;
        }

        public double Radius { get { return radius; } }
        public double HalfAngle { get { return halfAngle; } }

        // Where the radius shrinks to nothing along the axis.
        public Point3D Apex { get { return Frame.Origin - Frame.DirZ * (radius / Math.Tan(halfAngle)); } }

        internal override ParameterRange RangeU { get { return ParameterRange.FullTurn; } }
        internal override ParameterRange RangeV { get { return ParameterRange.Unbounded; } }

        internal override Point3D PointAt(double u, double v)
        {
            double r = radius + v * Math.Tan(halfAngle);
            return Global(r * Math.Cos(u), r * Math.Sin(u), v);
        }

        internal override Direction NormalAt(double u, double v)
        {
            // Beyond the apex the radius changes sign and so does the normal.
            double sign = radius + v * Math.Tan(halfAngle) < 0 ? -1 : 1;
            double cos = Math.Cos(halfAngle), sin = Math.Sin(halfAngle);
            return (sign * GlobalVector(cos * Math.Cos(u), cos * Math.Sin(u), -sin)).Direction;
        }

        // The closest point on the generator line in the half plane through the point.
        internal override ParamUV ProjectParam(Point3D point)
        {
            Vector local = Local(point);
            double rho = Math.Sqrt(local.X * local.X + local.Y * local.Y);
            double tan = Math.Tan(halfAngle);
            double v = ((rho - radius) * tan + local.Z) / (1 + tan * tan);
            return new ParamUV(AngleOf(local.X, local.Y), v);
        }

        public override ISurface CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }
        ICone ICone.CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }

        // A mirroring matrix would turn DirX x DirY against the moved axis; DirY is then reversed
        // so that the cone still widens along the moved axis.
        private Cone TransformedCopy(Matrix trans)
        {
            Direction x = trans * Frame.DirX, y = trans * Frame.DirY, z = trans * Frame.DirZ;
            if (Vector.Dot(Vector.Cross(x.UnitVector, y.UnitVector), z.UnitVector) < 0)
                y = -y;
            return new Cone(trans * Frame.Origin, x, y, trans * radius, halfAngle);
        }
    }

    // Point = Origin + r cos v (cos u DirX + sin u DirY) + r sin v DirZ, v in [-pi/2, pi/2].
    [Serializable]
    public class Sphere : FramedSurface, ISphere
    {
        private readonly double radius;

        public Sphere(Point3D origin, Direction dirX, Direction dirY, double radius)
            : base(origin, dirX, dirY)
        {
            if (!(radius > 0))
                throw new ArgumentException("The radius must be positive.", "radius");
            this.radius = radius;
        }

        public double Radius { get { return radius; } }

        internal override ParameterRange RangeU { get { return ParameterRange.FullTurn; } }

        internal override ParameterRange RangeV
        {
            get { return new ParameterRange(ParameterizationType.Bounded, new Interval(-Math.PI / 2, Math.PI / 2)); }
        }

        internal override Point3D PointAt(double u, double v)
        {
            return Global(radius * Math.Cos(v) * Math.Cos(u), radius * Math.Cos(v) * Math.Sin(u), radius * Math.Sin(v));
        }

        internal override Direction NormalAt(double u, double v)
        {
            return GlobalVector(Math.Cos(v) * Math.Cos(u), Math.Cos(v) * Math.Sin(u), Math.Sin(v)).Direction;
        }

        internal override ParamUV ProjectParam(Point3D point)
        {
            Vector local = Local(point);
            double rho = Math.Sqrt(local.X * local.X + local.Y * local.Y);
            double v = rho == 0 && local.Z == 0 ? 0 : Math.Atan2(local.Z, rho);
            return new ParamUV(AngleOf(local.X, local.Y), v);
        }

        public override ISurface CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }
        ISphere ISphere.CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }

        private Sphere TransformedCopy(Matrix trans)
        {
            return new Sphere(trans * Frame.Origin, trans * Frame.DirX, trans * Frame.DirY, trans * radius);
        }
    }

    // Point = Origin + (R + r cos v) (cos u DirX + sin u DirY) + r sin v DirZ.
    [Serializable]
    public class Torus : FramedSurface, ITorus
    {
        private readonly double majorRadius, minorRadius;

        public Torus(Point3D origin, Direction dirX, Direction dirY, double majorRadius, double minorRadius)
            : base(origin, dirX, dirY)
        {
            if (!(majorRadius > 0) || !(minorRadius > 0))
                throw new ArgumentException("The radii must be positive.");
            this.majorRadius = majorRadius;
            this.minorRadius = minorRadius;
        }

        public double MajorRadius { get { return majorRadius; } }
        public double MinorRadius { get { return minorRadius; } }

        // The circle through the centres of the tube.
        public ICircle Circle { get { return new Circle(Frame.Origin, Frame.DirX, Frame.DirY, majorRadius); } }
        public IPlane Plane { get { return new Plane(Frame.Origin, Frame.DirX, Frame.DirY); } }

        internal override ParameterRange RangeU { get { return ParameterRange.FullTurn; } }
        internal override ParameterRange RangeV { get { return ParameterRange.FullTurn; } }

        internal override Point3D PointAt(double u, double v)
        {
            double r = majorRadius + minorRadius * Math.Cos(v);
            return Global(r * Math.Cos(u), r * Math.Sin(u), minorRadius * Math.Sin(v));
        }

        internal override Direction NormalAt(double u, double v)
        {
            return GlobalVector(Math.Cos(v) * Math.Cos(u), Math.Cos(v) * Math.Sin(u), Math.Sin(v)).Direction;
        }

        internal override ParamUV ProjectParam(Point3D point)
        {
            Vector local = Local(point);
            double u = AngleOf(local.X, local.Y);
            double rho = Math.Sqrt(local.X * local.X + local.Y * local.Y);
            return new ParamUV(u, AngleOf(rho - majorRadius, local.Z));
        }

        public override ISurface CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }
        ITorus ITorus.CreateTransformedCopy(Matrix trans) { return TransformedCopy(trans); }

        private Torus TransformedCopy(Matrix trans)
        {
            return new Torus(trans * Frame.Origin, trans * Frame.DirX, trans * Frame.DirY, trans * majorRadius, trans * minorRadius);
        }
    }
}
