/*
 * Two-dimensional direction in UV space, stored as a unit pair. The constructor divides by the
 * length, so Create(3, 4) holds (0.6, 0.8). Any length that Accuracy.LengthIsPositive rejects is
 * stored as exactly (0, 0).
 */
using System;

namespace OblaLio.Api.V4.Geometry
{
    [Serializable]
    public struct DirectionUV
    {
        private readonly double u;
        private readonly double v;

        private DirectionUV(double u, double v)
        {
            double length = Math.Sqrt(u * u + v * v);
            if (Accuracy.LengthIsPositive(length))
            {
                this.u = u / length;
                this.v = v / length;
            }
            else
            {
                this.u = 0;
                this.v = 0;
            }
        }

        public static DirectionUV Create(double u, double v)
        {
            return new DirectionUV(u, v);
        }

        public double U { get { return u; } }
        public double V { get { return v; } }
        public double this[int i]
        {
            get
            {
                switch (i)
                {
                    case 0: return u;
                    case 1: return v;
                    // Only 0 (U) and 1 (V) are valid.
                    default: throw new IndexOutOfRangeException("Index should be 0 or 1.");
                }
            }
        }

        /// <summary>
        /// An exact comparison suffices because a degenerate input is stored as literal zeros.
        /// </summary>
        public bool IsZero { get { return u == 0 && v == 0; } }
        public VectorUV UnitVector { get { return VectorUV.Create(u, v); } }
        public static DirectionUV operator +(DirectionUV dir) { return dir; }
        public static DirectionUV operator -(DirectionUV dir) { return new DirectionUV(-dir.U, -dir.V); }
        /// <summary>
        /// Scaling a unit direction gives a vector of that length: (0.6, 0.8) times 10 is (6, 8).
        /// </summary>
        public static VectorUV operator *(DirectionUV dir, double scale) { return VectorUV.Create(dir.U * scale, dir.V * scale); }
        public static VectorUV operator *(double scale, DirectionUV dir) { return dir * scale; }

        public static readonly DirectionUV
            Zero = new DirectionUV(0, 0),
            DirU = new DirectionUV(1, 0),
            DirV = new DirectionUV(0, 1);
    }
}
