// Stand-in for the CAD application (host): the affine matrix, frames and scales that the API calls.
using System;

namespace OblaLio.Geometry
{
    // An immutable 4x4 affine matrix acting on column vectors; row 3 is always (0, 0, 0, 1).
    // Matrices whose entries agree within the length tolerance are equal.
    // Its linear part is a uniform scale times a rotation (possibly a reflection), so it reads as
    // p -> Scale * (Rotation * p + Translation).
    [Serializable]
    public class Matrix : IEquatable<Matrix>
    {
        private readonly double[,] m = new double[3, 4];

        private Matrix(double[,] values)
        {
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 4; c++)
                    m[r, c] = values[r, c];
        }

        private Matrix(Vector col0, Vector col1, Vector col2, Vector translation)
        {
            for (int r = 0; r < 3; r++)
            {
                m[r, 0] = col0[r];
                m[r, 1] = col1[r];
                m[r, 2] = col2[r];
                m[r, 3] = translation[r];
            }
        }

        public static readonly Matrix Identity = new Matrix(new Vector(1, 0, 0), new Vector(0, 1, 0), new Vector(0, 0, 1), Vector.Zero);

        public static Matrix CreateTranslation(Vector translation)
        {
            return new Matrix(new Vector(1, 0, 0), new Vector(0, 1, 0), new Vector(0, 0, 1), translation);
        }

        public static Matrix CreateScale(double scale)
        {
            return new Matrix(new Vector(scale, 0, 0), new Vector(0, scale, 0), new Vector(0, 0, scale), Vector.Zero);
        }

        public static Matrix CreateScaleAboutPoint(double scale, Point3D point)
        {
            // p -> point + scale * (p - point)
            Vector t = (point - Point3D.Origin) * (1 - scale);
            return new Matrix(new Vector(scale, 0, 0), new Vector(0, scale, 0), new Vector(0, 0, scale), t);
        }

        public static Matrix CreateRotationAboutAxis(ILine axis, double angle)
        {
            if (axis == null)
                throw new ArgumentNullException("axis");
            Direction k = axis.Direction;
            Vector c0 = k.RotateVector(new Vector(1, 0, 0), angle);
            Vector c1 = k.RotateVector(new Vector(0, 1, 0), angle);
            Vector c2 = k.RotateVector(new Vector(0, 0, 1), angle);
            Vector o = axis.Origin - Point3D.Origin;
            // p -> o + R (p - o)
            Vector rotatedOrigin = c0 * o.X + c1 * o.Y + c2 * o.Z;
            return new Matrix(c0, c1, c2, o - rotatedOrigin);
        }

        // Maps the world frame onto frame: world axes go to the frame's axes, the world origin to its origin.
        public static Matrix CreateTransformToFrame(IFrame frame)
        {
            if (frame == null)
                throw new ArgumentNullException("frame");
            return new Matrix(frame.DirX.UnitVector, frame.DirY.UnitVector, frame.DirZ.UnitVector, frame.Origin - Point3D.Origin);
        }

        public double this[int row, int column]
        {
            get
            {
                if (row < 0 || row > 3 || column < 0 || column > 3)
                    throw new IndexOutOfRangeException("Row and column should be 0 to 3.");
                if (row == 3)
                    return column == 3 ? 1 : 0;
                return m[row, column];
            }
        }

        private Vector Column(int c) { return new Vector(m[0, c], m[1, c], m[2, c]); }

        private double Determinant
        {
            get
            {
                return m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
                     - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
                     + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
            }
        }

        public bool IsIdentity
        {
            get
            {
                for (int r = 0; r < 3; r++)
                    for (int c = 0; c < 4; c++)
                        if (Math.Abs(m[r, c] - (r == c ? 1 : 0)) > Accuracy.LengthAccuracy)
                            return false;
                return true;
            }
        }

        // The uniform scale factor: the cube root of the absolute determinant of the linear part.
        public double Scale
        {
            get { return Math.Pow(Math.Abs(Determinant), 1.0 / 3.0); }
        }

        // The translation before scaling: the translation column divided by Scale.
        public Vector Translation
        {
            get
            {
                double s = Scale;
                return s == 0 ? Column(3) : Column(3) / s;
            }
        }

        public Matrix RotationElement
        {
            get
            {
                double s = Scale;
                if (s == 0)
                    return Identity;
                return new Matrix(Column(0) / s, Column(1) / s, Column(2) / s, Vector.Zero);
            }
        }

        public Matrix TranslationElement
        {
            get { return CreateTranslation(Translation); }
        }

        public Matrix ScaleElement
        {
            get { return CreateScale(Scale); }
        }

        public Matrix Inverse
        {
            get
            {
                double det = Determinant;
                if (det == 0)
                    throw new InvalidOperationException("The matrix is singular.");
                var inv = new double[3, 4];
                inv[0, 0] = (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) / det;
                inv[0, 1] = (m[0, 2] * m[2, 1] - m[0, 1] * m[2, 2]) / det;
                inv[0, 2] = (m[0, 1] * m[1, 2] - m[0, 2] * m[1, 1]) / det;
                inv[1, 0] = (m[1, 2] * m[2, 0] - m[1, 0] * m[2, 2]) / det;
                inv[1, 1] = (m[0, 0] * m[2, 2] - m[0, 2] * m[2, 0]) / det;
                inv[1, 2] = (m[0, 2] * m[1, 0] - m[0, 0] * m[1, 2]) / det;
                inv[2, 0] = (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]) / det;
                inv[2, 1] = (m[0, 1] * m[2, 0] - m[0, 0] * m[2, 1]) / det;
                inv[2, 2] = (m[0, 0] * m[1, 1] - m[0, 1] * m[1, 0]) / det;
                for (int r = 0; r < 3; r++)
                    inv[r, 3] = -(inv[r, 0] * m[0, 3] + inv[r, 1] * m[1, 3] + inv[r, 2] * m[2, 3]);
                return new Matrix(inv);
            }
        }

        // Succeeds for a rigid rotation (scale 1, no reflection, not the identity) whose
        // translation has no part along the rotation axis.
        public bool TryGetRotation(out ILine axis, out double angle)
        {
            axis = null;
            angle = 0;
            double det = Determinant;
            if (Math.Abs(det - 1) > 1e-9)
                return false;
            double trace = m[0, 0] + m[1, 1] + m[2, 2];
            double cos = Math.Max(-1, Math.Min(1, (trace - 1) / 2));
            double theta = Math.Acos(cos);
            if (theta <= Accuracy.AngleAccuracy)
                return false;

            Vector k;
            if (Math.PI - theta > 1e-6)
            {
                k = new Vector(m[2, 1] - m[1, 2], m[0, 2] - m[2, 0], m[1, 0] - m[0, 1]);
            }
            else
            {
                // Half turn: R = 2kk^T - I, so take the largest column of R + I.
                Vector c0 = new Vector(m[0, 0] + 1, m[1, 0], m[2, 0]);
                Vector c1 = new Vector(m[0, 1], m[1, 1] + 1, m[2, 1]);
                Vector c2 = new Vector(m[0, 2], m[1, 2], m[2, 2] + 1);
                k = c0;
                if (c1.Magnitude > k.Magnitude) k = c1;
                if (c2.Magnitude > k.Magnitude) k = c2;
            }
            Direction dir = k.Direction;
            if (dir.IsZero)
                return false;

            Vector t = Column(3);
            if (Math.Abs(Vector.Dot(t, dir.UnitVector)) > Accuracy.LengthAccuracy)
                return false;

            // A point on the axis solves (I - R) p = t in the plane through the origin normal to the axis.
            Vector u = dir.ArbitraryPerpendicular.UnitVector;
            Vector w = Vector.Cross(dir.UnitVector, u);
            Vector ru = this * u, rw = this * w;
            Vector a = u - ru, b = w - rw;
            double a11 = Vector.Dot(a, u), a12 = Vector.Dot(b, u), a21 = Vector.Dot(a, w), a22 = Vector.Dot(b, w);
            double t1 = Vector.Dot(t, u), t2 = Vector.Dot(t, w);
            double d = a11 * a22 - a12 * a21;
            double x = (t1 * a22 - a12 * t2) / d, y = (a11 * t2 - a21 * t1) / d;
            Point3D origin = Point3D.Origin + u * x + w * y;

            axis = new Line(origin, dir);
            angle = theta;
            return true;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            var r = new double[3, 4];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < 3; k++)
                        sum += a.m[i, k] * b.m[k, j];
                    if (j == 3)
                        sum += a.m[i, 3];
                    r[i, j] = sum;
                }
            }
            return new Matrix(r);
        }

        public static Point3D operator *(Matrix a, Point3D p)
        {
            return new Point3D(
                a.m[0, 0] * p.X + a.m[0, 1] * p.Y + a.m[0, 2] * p.Z + a.m[0, 3],
                a.m[1, 0] * p.X + a.m[1, 1] * p.Y + a.m[1, 2] * p.Z + a.m[1, 3],
                a.m[2, 0] * p.X + a.m[2, 1] * p.Y + a.m[2, 2] * p.Z + a.m[2, 3]);
        }

        public static Vector operator *(Matrix a, Vector v)
        {
            return new Vector(
                a.m[0, 0] * v.X + a.m[0, 1] * v.Y + a.m[0, 2] * v.Z,
                a.m[1, 0] * v.X + a.m[1, 1] * v.Y + a.m[1, 2] * v.Z,
                a.m[2, 0] * v.X + a.m[2, 1] * v.Y + a.m[2, 2] * v.Z);
        }

        public static Direction operator *(Matrix a, Direction d)
        {
            return (a * d.UnitVector).Direction;
        }

        public static double operator *(Matrix a, double length)
        {
            return a.Scale * length;
        }

        // The box of the transformed corners.
        public static Box operator *(Matrix a, Box box)
        {
            if (box.IsEmpty)
                return box;
            var corners = new System.Collections.Generic.List<Point3D>();
            foreach (Point3D corner in box.Corners)
                corners.Add(a * corner);
            return new Box(corners.ToArray());
        }

        public static bool operator ==(Matrix a, Matrix b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if ((object)a == null || (object)b == null)
                return false;
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 4; c++)
                    if (Math.Abs(a.m[r, c] - b.m[r, c]) > Accuracy.LengthAccuracy)
                        return false;
            return true;
        }

        public static bool operator !=(Matrix a, Matrix b) { return !(a == b); }
        public bool Equals(Matrix other) { return this == other; }
        public override bool Equals(object obj) { return this == (obj as Matrix); }

        public override int GetHashCode()
        {
            int hash = 17;
            for (int c = 0; c < 4; c++)
                hash = hash * 31 + Accuracy.Hash(m[0, c], m[1, c], m[2, c], Accuracy.LengthAccuracy);
            return hash;
        }
    }

    public interface IFrame
    {
        Point3D Origin { get; }
        Direction DirX { get; }
        Direction DirY { get; }
        Direction DirZ { get; }
    }

    [Serializable]
    public abstract class FrameBase : IFrame
    {
        public abstract Point3D Origin { get; }
        public abstract Direction DirX { get; }
        public abstract Direction DirY { get; }
        public abstract Direction DirZ { get; }

        // Equal when origins coincide and all three axes agree within tolerance.
        public static GeometryComparison CompareFrames(IFrame a, IFrame b)
        {
            if (ReferenceEquals(a, b))
                return GeometryComparison.Equal;
            if (a == null || b == null)
                return GeometryComparison.Different;
            if ((a.Origin - b.Origin).Magnitude > Accuracy.LengthAccuracy)
                return GeometryComparison.Different;
            if ((a.DirX.UnitVector - b.DirX.UnitVector).Magnitude > Accuracy.AngleAccuracy
                || (a.DirY.UnitVector - b.DirY.UnitVector).Magnitude > Accuracy.AngleAccuracy
                || (a.DirZ.UnitVector - b.DirZ.UnitVector).Magnitude > Accuracy.AngleAccuracy)
                return GeometryComparison.Different;
            return GeometryComparison.Equal;
        }

        public override int GetHashCode()
        {
            return Origin.GetHashCode() ^ (DirX.GetHashCode() * 397) ^ (DirY.GetHashCode() * 7919);
        }

        public override bool Equals(object obj)
        {
            return CompareFrames(this, obj as IFrame) == GeometryComparison.Equal;
        }
    }

    // A right-handed orthonormal frame. DirY is made perpendicular to DirX; DirZ = DirX x DirY.
    [Serializable]
    public class Frame : FrameBase
    {
        private readonly Point3D origin;
        private readonly Direction dirX, dirY, dirZ;

        public Frame(Point3D origin, Direction dirX, Direction dirY)
        {
            this.origin = origin;
            this.dirX = dirX;
            Vector x = dirX.UnitVector, y = dirY.UnitVector;
            this.dirY = (y - x * Vector.Dot(x, y)).Direction;
            this.dirZ = Direction.Cross(this.dirX, this.dirY);
        }

        // The frame moved by trans.
        public Frame(IFrame frame, Matrix trans)
            : this(trans * frame.Origin, trans * frame.DirX, trans * frame.DirY)
        {
        }

        public static readonly Frame World = new Frame(Point3D.Origin, Direction.DirX, Direction.DirY);

        public override Point3D Origin { get { return origin; } }
        public override Direction DirX { get { return dirX; } }
        public override Direction DirY { get { return dirY; } }
        public override Direction DirZ { get { return dirZ; } }
    }

    // Scale factors along the X, Y and Z axes of a frame.
    [Serializable]
    public class NonUniformScale
    {
        private readonly IFrame frame;
        private readonly Vector scales;

        public NonUniformScale(IFrame frame, Vector scales)
        {
            this.frame = frame ?? OblaLio.Geometry.Frame.World;
            this.scales = scales;
        }

        public IFrame Frame { get { return frame; } }
        public Vector Scales { get { return scales; } }
    }
}
