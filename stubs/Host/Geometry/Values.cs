// Stand-in for the CAD application (host): plain geometry value types (points, vectors, directions, intervals, boxes, tolerances) that the API calls.
using System;
using System.Collections.Generic;

namespace OblaLio.Geometry
{
    public static class Accuracy
    {
        public const double LengthAccuracy = 1e-8;
        // How far a fitted curve or surface may stray from what it fits.
        public const double FitTolerance = 100 * LengthAccuracy;
        public const double AngleAccuracy = 1e-6;
        public const double DoubleAccuracy = 1e-12;
        public const double LengthAccuracySquared = LengthAccuracy * LengthAccuracy;

        public static bool EqualDoubles(double a, double b) { return Math.Abs(a - b) <= DoubleAccuracy; }
        public static bool EqualLengths(double lengthA, double lengthB) { return Math.Abs(lengthA - lengthB) <= LengthAccuracy; }
        public static bool EqualAreas(double areaA, double areaB) { return Math.Abs(areaA - areaB) <= LengthAccuracy * LengthAccuracy; }
        public static bool EqualVolumes(double volumeA, double volumeB) { return Math.Abs(volumeA - volumeB) <= LengthAccuracy * LengthAccuracy * LengthAccuracy; }
        public static bool EqualAngles(double angleA, double angleB) { return Math.Abs(angleA - angleB) <= AngleAccuracy; }
        public static bool LengthIsNegative(double length) { return length < -LengthAccuracy; }
        public static bool LengthIsPositive(double length) { return length > LengthAccuracy; }
        public static bool LengthIsZero(double length) { return Math.Abs(length) <= LengthAccuracy; }
        public static bool AngleIsNegative(double angle) { return angle < -AngleAccuracy; }
        public static bool AngleIsPositive(double angle) { return angle > AngleAccuracy; }
        public static bool AngleIsZero(double angle) { return Math.Abs(angle) <= AngleAccuracy; }

        // -1, 0 or 1 as a is less than, equal to (within the tolerance) or greater than b.
        public static int CompareLength(double lengthA, double lengthB) { return EqualLengths(lengthA, lengthB) ? 0 : lengthA.CompareTo(lengthB); }
        public static int CompareAngle(double angleA, double angleB) { return EqualAngles(angleA, angleB) ? 0 : angleA.CompareTo(angleB); }

        // A hash of values rounded to a tolerance (adding 0.0 turns -0 into 0).
        internal static int Hash(double x, double y, double z, double tolerance)
        {
            return (Math.Round(x / tolerance) + 0.0).GetHashCode()
                ^ ((Math.Round(y / tolerance) + 0.0).GetHashCode() * 397)
                ^ ((Math.Round(z / tolerance) + 0.0).GetHashCode() * 7919);
        }
    }

    public static class AngleHelper
    {
        public static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        // Brings an angle into [min, min + 2pi).
        public static double ClampMin(double value, double min)
        {
            return ClampMin(value, min, 2 * Math.PI, Accuracy.AngleAccuracy);
        }

        // Brings value into [min, min + period); a value within tolerance of the upper end becomes min.
        public static double ClampMin(double value, double min, double period, double tolerance)
        {
            double result = value - Math.Floor((value - min) / period) * period;
            if (result >= min + period - tolerance)
                result -= period;
            if (result < min)
                result = min;
            return result;
        }
    }

    public static class TypeHelper
    {
        public static bool IsType<T>(Type type)
        {
            return type != null && typeof(T).IsAssignableFrom(type);
        }
    }

    public enum GeometryComparison
    {
        Different,
        Equal
    }

    [Serializable]
    public struct Point3D : IEquatable<Point3D>
    {
        private readonly double x, y, z;

        public static double GetDistanceSquaredOfTwoPoints(Point3D a, Point3D b)
        {
            double dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz;
        }

        public Point3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static readonly Point3D Origin = new Point3D(0, 0, 0);

        public double X { get { return x; } }
        public double Y { get { return y; } }
        public double Z { get { return z; } }

        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException("Index should be 0, 1 or 2.");
                }
            }
        }

        public static Vector operator -(Point3D a, Point3D b) { return new Vector(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Point3D operator +(Point3D p, Vector v) { return new Point3D(p.x + v.X, p.y + v.Y, p.z + v.Z); }
        public static Point3D operator -(Point3D p, Vector v) { return new Point3D(p.x - v.X, p.y - v.Y, p.z - v.Z); }
        public static Point3D operator *(Point3D p, double s) { return new Point3D(p.x * s, p.y * s, p.z * s); }
        public static Point3D operator *(double s, Point3D p) { return p * s; }

        // Points within the length tolerance are equal. The hash rounds to the tolerance, so two
        // equal points near a rounding boundary may still hash apart.
        public static bool operator ==(Point3D a, Point3D b) { return (a - b).Magnitude <= Accuracy.LengthAccuracy; }
        public static bool operator !=(Point3D a, Point3D b) { return !(a == b); }
        public bool Equals(Point3D other) { return this == other; }
        public override bool Equals(object obj) { return obj is Point3D && this == (Point3D)obj; }
        public override int GetHashCode() { return Accuracy.Hash(x, y, z, Accuracy.LengthAccuracy); }
    }

    [Serializable]
    public struct Vector : IEquatable<Vector>
    {
        private readonly double x, y, z;

        public Vector(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static readonly Vector Zero = new Vector(0, 0, 0);

        public double X { get { return x; } }
        public double Y { get { return y; } }
        public double Z { get { return z; } }

        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException("Index should be 0, 1 or 2.");
                }
            }
        }

        public double Magnitude { get { return Math.Sqrt(x * x + y * y + z * z); } }

        // A zero vector gives the zero direction.
        public Direction Direction { get { return new Direction(x, y, z); } }

        // The part of this vector along dir.
        public Vector GetComponent(Direction dir)
        {
            Vector unit = dir.UnitVector;
            return Dot(this, unit) * unit;
        }

        public static Vector operator -(Vector v) { return new Vector(-v.x, -v.y, -v.z); }
        public static Vector operator +(Vector a, Vector b) { return new Vector(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector operator -(Vector a, Vector b) { return new Vector(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector operator *(Vector v, double s) { return new Vector(v.x * s, v.y * s, v.z * s); }
        public static Vector operator *(double s, Vector v) { return v * s; }
        public static Vector operator /(Vector v, double s) { return new Vector(v.x / s, v.y / s, v.z / s); }

        public static double Dot(Vector a, Vector b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static double Dot(Direction a, Direction b) { return Dot(a.UnitVector, b.UnitVector); }
        public static double Dot(Vector a, Direction b) { return Dot(a, b.UnitVector); }

        public static Vector Cross(Vector a, Vector b)
        {
            return new Vector(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        // Vectors within the length tolerance are equal; the hash rounds to the tolerance.
        public static bool operator ==(Vector a, Vector b) { return (a - b).Magnitude <= Accuracy.LengthAccuracy; }
        public static bool operator !=(Vector a, Vector b) { return !(a == b); }
        public bool Equals(Vector other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector && this == (Vector)obj; }
        public override int GetHashCode() { return Accuracy.Hash(x, y, z, Accuracy.LengthAccuracy); }
    }

    // A unit direction; the default value (and any zero input) is the zero direction.
    [Serializable]
    public struct Direction : IEquatable<Direction>
    {
        private readonly double x, y, z;

        public Direction(double x, double y, double z)
        {
            double length = Math.Sqrt(x * x + y * y + z * z);
            if (length > Accuracy.DoubleAccuracy && !double.IsInfinity(length) && !double.IsNaN(length))
            {
                this.x = x / length;
                this.y = y / length;
                this.z = z / length;
            }
            else
            {
                this.x = 0;
                this.y = 0;
                this.z = 0;
            }
        }

        public static readonly Direction DirX = new Direction(1, 0, 0);
        public static readonly Direction DirY = new Direction(0, 1, 0);
        public static readonly Direction DirZ = new Direction(0, 0, 1);

        public double X { get { return x; } }
        public double Y { get { return y; } }
        public double Z { get { return z; } }

        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException("Index should be 0, 1 or 2.");
                }
            }
        }

        public bool IsZero { get { return x == 0 && y == 0 && z == 0; } }

        public Vector UnitVector { get { return new Vector(x, y, z); } }

        public Direction ArbitraryPerpendicular
        {
            get
            {
                if (IsZero)
                    return this;
                // Cross with the world axis least aligned with this direction.
                double ax = Math.Abs(x), ay = Math.Abs(y), az = Math.Abs(z);
                Vector axis = ax <= ay && ax <= az ? new Vector(1, 0, 0) : (ay <= az ? new Vector(0, 1, 0) : new Vector(0, 0, 1));
                return Vector.Cross(UnitVector, axis).Direction;
            }
        }

        public static Direction operator -(Direction d) { return new Direction(-d.x, -d.y, -d.z); }
        public static Vector operator *(Direction d, double s) { return d.UnitVector * s; }
        public static Vector operator *(double s, Direction d) { return d.UnitVector * s; }
        public static double operator *(Direction a, Direction b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        public bool IsParallelTo(Direction other)
        {
            if (IsZero || other.IsZero)
                return false;
            return Vector.Cross(UnitVector, other.UnitVector).Magnitude <= Accuracy.AngleAccuracy;
        }

        public bool IsPerpendicularTo(Direction other)
        {
            if (IsZero || other.IsZero)
                return false;
            return Math.Abs(Vector.Dot(UnitVector, other.UnitVector)) <= Accuracy.AngleAccuracy;
        }

        public static Direction Cross(Direction a, Direction b)
        {
            return Vector.Cross(a.UnitVector, b.UnitVector).Direction;
        }

        // Rotates vec about this direction (right-handed) by angle radians.
        public Vector RotateVector(Vector vec, double angle)
        {
            Vector k = UnitVector;
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            return vec * cos + Vector.Cross(k, vec) * sin + k * (Vector.Dot(k, vec) * (1 - cos));
        }

        // Directions within the angle tolerance are equal; the hash rounds to the tolerance.
        public static bool operator ==(Direction a, Direction b) { return (a.UnitVector - b.UnitVector).Magnitude <= Accuracy.AngleAccuracy; }
        public static bool operator !=(Direction a, Direction b) { return !(a == b); }
        public bool Equals(Direction other) { return this == other; }
        public override bool Equals(object obj) { return obj is Direction && this == (Direction)obj; }
        public override int GetHashCode() { return Accuracy.Hash(x, y, z, Accuracy.AngleAccuracy); }
    }

    [Serializable]
    public struct ParamUV
    {
        private readonly double u, v;

        public ParamUV(double u, double v)
        {
            this.u = u;
            this.v = v;
        }

        public double U { get { return u; } }
        public double V { get { return v; } }
    }

    [Serializable]
    public struct Interval : IEquatable<Interval>
    {
        private readonly double start, end;

        public Interval(double start, double end)
        {
            this.start = start;
            this.end = end;
        }

        public double Start { get { return start; } }
        public double End { get { return end; } }
        public double Span { get { return end - start; } }
        public double Low { get { return start; } }
        public double High { get { return end; } }

        public bool Contains(double t)
        {
            double min = Math.Min(start, end), max = Math.Max(start, end);
            return t >= min - Accuracy.LengthAccuracy && t <= max + Accuracy.LengthAccuracy;
        }

        public static bool operator ==(Interval a, Interval b) { return a.start == b.start && a.end == b.end; }
        public static bool operator !=(Interval a, Interval b) { return !(a == b); }
        public bool Equals(Interval other) { return this == other; }
        public override bool Equals(object obj) { return obj is Interval && this == (Interval)obj; }
        public override int GetHashCode() { return start.GetHashCode() ^ (end.GetHashCode() * 397); }
    }

    [Serializable]
    public struct BoxUV : IEquatable<BoxUV>
    {
        private readonly Interval intervalU, intervalV;

        public BoxUV(Interval intervalU, Interval intervalV)
        {
            this.intervalU = intervalU;
            this.intervalV = intervalV;
        }

        public Interval IntervalU { get { return intervalU; } }
        public Interval IntervalV { get { return intervalV; } }

        public ParamUV Center
        {
            get { return new ParamUV((intervalU.Start + intervalU.End) / 2, (intervalV.Start + intervalV.End) / 2); }
        }

        public bool Contains(ParamUV param)
        {
            return intervalU.Contains(param.U) && intervalV.Contains(param.V);
        }

        public static bool operator ==(BoxUV a, BoxUV b) { return a.intervalU == b.intervalU && a.intervalV == b.intervalV; }
        public static bool operator !=(BoxUV a, BoxUV b) { return !(a == b); }
        public bool Equals(BoxUV other) { return this == other; }
        public override bool Equals(object obj) { return obj is BoxUV && this == (BoxUV)obj; }
        public override int GetHashCode() { return intervalU.GetHashCode() ^ (intervalV.GetHashCode() * 397); }
    }

    // An axis-aligned box; the default value is the empty box.
    [Serializable]
    public struct Box : IEquatable<Box>
    {
        private readonly bool notEmpty;
        private readonly Point3D min, max;

        // The length of the diagonal; zero for an empty box.
        public double Diameter { get { return notEmpty ? (max - min).Magnitude : 0; } }

        private Box(Point3D min, Point3D max, bool notEmpty)
        {
            this.min = min;
            this.max = max;
            this.notEmpty = notEmpty;
        }

        public Box(Point3D point) : this(point, point, true)
        {
        }

        public Box(params Point3D[] points)
        {
            if (points == null || points.Length == 0)
            {
                notEmpty = false;
                min = max = Point3D.Origin;
                return;
            }
            double x0 = double.MaxValue, y0 = double.MaxValue, z0 = double.MaxValue;
            double x1 = double.MinValue, y1 = double.MinValue, z1 = double.MinValue;
            foreach (Point3D p in points)
            {
                x0 = Math.Min(x0, p.X); y0 = Math.Min(y0, p.Y); z0 = Math.Min(z0, p.Z);
                x1 = Math.Max(x1, p.X); y1 = Math.Max(y1, p.Y); z1 = Math.Max(z1, p.Z);
            }
            notEmpty = true;
            min = new Point3D(x0, y0, z0);
            max = new Point3D(x1, y1, z1);
        }

        public static readonly Box Empty = new Box();

        public bool IsEmpty { get { return !notEmpty; } }
        public Point3D Minimum { get { return min; } }
        public Point3D Maximum { get { return max; } }
        public Vector Size { get { return max - min; } }
        public Point3D Center { get { return min + (max - min) * 0.5; } }

        public ICollection<Point3D> Corners
        {
            get
            {
                var corners = new List<Point3D>();
                if (IsEmpty)
                    return corners;
                for (int i = 0; i < 8; i++)
                    corners.Add(new Point3D((i & 1) == 0 ? min.X : max.X, (i & 2) == 0 ? min.Y : max.Y, (i & 4) == 0 ? min.Z : max.Z));
                return corners;
            }
        }

        public bool Contains(Point3D point)
        {
            if (IsEmpty)
                return false;
            double tol = Accuracy.LengthAccuracy;
            return point.X >= min.X - tol && point.X <= max.X + tol
                && point.Y >= min.Y - tol && point.Y <= max.Y + tol
                && point.Z >= min.Z - tol && point.Z <= max.Z + tol;
        }

        // True when the corners do not all lie strictly on one side of the plane.
        public bool IntersectsPlane(IPlane plane)
        {
            if (IsEmpty || plane == null)
                return false;
            IFrame frame = plane.Frame;
            bool above = false, below = false;
            foreach (Point3D corner in Corners)
            {
                double d = Vector.Dot(corner - frame.Origin, frame.DirZ);
                if (d > Accuracy.LengthAccuracy) above = true;
                else if (d < -Accuracy.LengthAccuracy) below = true;
                else return true;
            }
            return above && below;
        }

        public Box Inflate(double extent)
        {
            if (IsEmpty)
                return this;
            var d = new Vector(extent, extent, extent);
            Point3D newMin = min - d, newMax = max + d;
            if (newMin.X > newMax.X || newMin.Y > newMax.Y || newMin.Z > newMax.Z)
                return Empty;
            return new Box(newMin, newMax, true);
        }

        public static Box Unite(Box a, Box b)
        {
            if (a.IsEmpty) return b;
            if (b.IsEmpty) return a;
            return new Box(a.min, a.max, b.min, b.max);
        }

        public static Box Intersect(Box a, Box b)
        {
            if (a.IsEmpty || b.IsEmpty)
                return Empty;
            var newMin = new Point3D(Math.Max(a.min.X, b.min.X), Math.Max(a.min.Y, b.min.Y), Math.Max(a.min.Z, b.min.Z));
            var newMax = new Point3D(Math.Min(a.max.X, b.max.X), Math.Min(a.max.Y, b.max.Y), Math.Min(a.max.Z, b.max.Z));
            if (newMin.X > newMax.X || newMin.Y > newMax.Y || newMin.Z > newMax.Z)
                return Empty;
            return new Box(newMin, newMax, true);
        }

        public static bool operator ==(Box a, Box b)
        {
            if (a.IsEmpty || b.IsEmpty)
                return a.IsEmpty == b.IsEmpty;
            return a.min == b.min && a.max == b.max;
        }

        public static bool operator !=(Box a, Box b) { return !(a == b); }
        public bool Equals(Box other) { return this == other; }
        public override bool Equals(object obj) { return obj is Box && this == (Box)obj; }
        public override int GetHashCode() { return IsEmpty ? 0 : min.GetHashCode() ^ (max.GetHashCode() * 397); }
    }
}
