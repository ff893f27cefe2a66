using System;

namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Represents a vector in the parameter space of a surface.
    /// </summary>
    [Serializable]
    public struct VectorUV
    {
        /// <summary>
        /// The fields are readonly, so a VectorUV never changes after it is created. Every operator
        /// returns a new value.
        /// </summary>
        private readonly double u;
        private readonly double v;

        private VectorUV(double u, double v)
        {
            this.u = u;
            this.v = v;
        }

        /// <summary>
        /// Creates a new vector from two components.
        /// </summary>
        /// <param name="u">The U coordinate</param>
        /// <param name="v">The V coordinate</param>
        /// <returns>The new vector</returns>
        public static VectorUV Create(double u, double v)
        {
            return new VectorUV(u, v);
        }

        /// <summary>
        /// Gets the U coordinate of this vector.
        /// </summary>
        /// <value>The U coordinate of this vector.</value>
        public double U
        {
            get
            {
                return u;
            }
        }

        /// <summary>
        /// Gets the V coordinate of this vector.
        /// </summary>
        /// <value>The V coordinate of this vector.</value>
        public double V
        {
            get
            {
                return v;
            }
        }

        /// <summary>
        /// Gets the component at the specified index. 0 corresponds to U and 1 corresponds to V.
        /// </summary>
        public double this[int i]
        {
            get
            {
                // Only 0 and 1 are valid. Any other index throws IndexOutOfRangeException.
                switch (i)
                {
                    case 0:
                        return u;
                    case 1:
                        return v;
                    default:
                        throw new IndexOutOfRangeException("Index should be 0 or 1.");
                }
            }
        }

        /// <summary>
        /// Gets a direction in parameter space that points the same way this vector does.
        /// </summary>
        /// <value>The direction in parameter space.</value>
        ///<exception cref="T:System.Exception">the vector has zero length</exception>
        public DirectionUV Direction
        {
            get
            {
                return DirectionUV.Create(u, v);
            }
        }

        /// <summary>
        /// Gets the magnitude of this vector.
        /// </summary>
        public double Magnitude
        {
            get
            {
                // This is the Euclidean length in parameter units, not a distance on the surface.
                // For example, (3,4) gives 5.
                return Math.Sqrt(u
                                 *u + v*v);
            }
        }

        /// <summary>
        /// Unary positive operator.
        /// </summary>
        public static VectorUV operator +(VectorUV vec)
        {
            return vec;
        }

        /// <summary>
        /// Unary negation operator.
        /// </summary>
        public static VectorUV operator -(VectorUV vec)
        {
            return new VectorUV(-vec.U, -vec.V);
        }

        /// <summary>
        /// Sum of two vectors.
        /// </summary>
        public static VectorUV operator +(VectorUV vecA, VectorUV vecB)
        {
            return new VectorUV(vecA.U + vecB.U, vecA.V + vecB.V);
        }

        /// <summary>
        /// Difference of two vectors.
        /// </summary>
        public static VectorUV operator -(VectorUV vecA, VectorUV vecB)
        {
            return new VectorUV(vecA.U - vecB.U, vecA.V - vecB.V);
        }

        /// <summary>
        /// Scalar product.
        /// </summary>
        public static VectorUV operator *(VectorUV vec, double scale)
        {
            return new VectorUV(vec.U*scale, vec.V*scale);
        }

        /// <summary>
        /// Scalar product (commutative).
        /// </summary>
        public static VectorUV operator *(double scale, VectorUV vec)
        {
            // This just calls the vector-first overload, so both operand orders give the same
            // result.
            return vec*scale;
        }

        /// <summary>
        /// Inverse scalar product.
        /// </summary>
        /// <param name="vec">The vector to scale.</param>
        /// <param name="divisor">The divisor for the scale factor.</param>
        /// <returns>A new vector whose components are scaled by the inverse of the value of the <paramref name="divisor"/> parameter.</returns>
        public static VectorUV operator /(VectorUV vec, double divisor)
        {
            // Each component is divided directly. A zero divisor gives infinite or NaN components
            // without throwing.
            return new VectorUV(vec.U/divisor, vec.V/divisor);
        }

        /// <summary>
        /// Equal to default(VectorUV).
        /// </summary>
        public static readonly VectorUV Zero = new VectorUV(0.0, 0.0);
    }
}
