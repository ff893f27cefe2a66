using System;
using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;
using ArgName = System.String;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// An immutable value-type wrapper around the modeler vector. Every operation unwraps the
    /// subject, works on it, and wraps the result again.
    /// </summary>
    [System.Serializable]
    public struct Vector : IEquatable<Vector>
    {
        /// <summary>
        /// Never assigned, so Zero is the default value of this struct.
        /// </summary>
        public static readonly Vector Zero;

        private readonly OblaLio.Geometry.Vector subject;

        private Vector(OblaLio.Geometry.Vector subject)
        {
            this.subject = subject;
        }

        private OblaLio.Geometry.Vector Subject
        {
            get { return Unwrap("this", this); }
        }

        internal static Vector Wrap(OblaLio.Geometry.Vector subject)
        {
            return new Vector(subject);
        }

        internal static ICollection<Vector> Wrap(ICollection<OblaLio.Geometry.Vector> subjects)
        {
            return CollectionHelper.ConvertAll<OblaLio.Geometry.Vector, Vector>(subjects, Wrap);
        }

        internal static IList<Vector> Wrap(IList<OblaLio.Geometry.Vector> subjects)
        {
            return ListHelper.ConvertAll<OblaLio.Geometry.Vector, Vector>(subjects, Wrap);
        }

        internal static OblaLio.Geometry.Vector Unwrap(ArgName argName, Vector wrapper)
        {
            return wrapper.subject;
        }

        internal static ICollection<OblaLio.Geometry.Vector> Unwrap(ArgName argName, ICollection<Vector> wrappers)
        {
            return CollectionHelper.ConvertAll<Vector, OblaLio.Geometry.Vector>(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<OblaLio.Geometry.Vector> Unwrap(ArgName argName, IList<Vector> wrappers)
        {
            return ListHelper.ConvertAll<Vector, OblaLio.Geometry.Vector>(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Equality is exactly whatever the wrapped vector's == does, with or without tolerance.
        /// </summary>
        public static bool operator ==(Vector a, Vector b)
        {
            return a.Subject == b.Subject;
        }

        public static bool operator !=(Vector a, Vector b)
        {
            return !(a == b);
        }

        public bool Equals(Vector other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Vector && this == (Vector) obj;
        }

        /// <summary>
        /// Hashes the subject, so it agrees with == only as far as the subject's own == and
        /// GetHashCode agree.
        /// </summary>
        public override int GetHashCode()
        {
            return Subject.GetHashCode();
        }

        public static Vector Create(double x, double y, double z)
        {
            return Wrap(new OblaLio.Geometry.Vector(x, y, z));
        }

        /// <summary>
        /// Gets the x component of this vector.
        /// </summary>
        /// <value>The x component of this vector.</value>
        public double X
        {
            get
            {
                return Subject.X;
            }
        }

        /// <summary>
        /// Gets the y component of this vector.
        /// </summary>
        /// <value>The y component of this vector.</value>
        public double Y
        {
            get
            {
                return Subject.Y;
            }
        }

        /// <summary>
        /// Gets the z component of this vector.
        /// </summary>
        /// <value>The z component of this vector.</value>
        public double Z
        {
            get
            {
                return Subject.Z;
            }
        }

        /// <summary>
        /// Gets the component at the specified index.
        /// </summary>
        /// <remarks>
        /// an indexer can be used to get this value
        /// </remarks>
        public double this[int index]
        {
            get { return Subject[index]; }
        }

        /// <summary>
        /// Gets the direction of this vector.
        /// </summary>
        ///<exception cref="T:System.Exception">the vector has zero length</exception>
        public Direction Direction
        {
            get
            {
                return Direction.Wrap(Subject.Direction);
            }
        }

        /// <summary>
        /// Gets the magnitude of this vector.
        /// </summary>
        public double Magnitude
        {
            get
            {
                return Subject.Magnitude;
            }
        }

        /// <summary>
        /// Projects this vector onto another vector.
        /// </summary>
        /// <param name="dir">The orthogonal direction to project onto.</param>
        /// <returns>A vector representing the projection of this vector onto another.</returns>
        public Vector Project(Direction dir)
        {
            // SurfaceEvaluation uses this to remove the normal component: v - v.Project(n) leaves
            // the tangential part.
            return Wrap(Subject.GetComponent(Direction.Unwrap("dir", dir)));
        }

        /// <summary>
        /// Unary positive operator.
        /// </summary>
        /// <param name="vec">The vector to apply the operator on.</param>
        /// <returns>The original vector.</returns>
        public static Vector operator +(Vector vec)
        {
            return vec;
        }

        /// <summary>
        /// Unary negation operator.
        /// </summary>
        /// <param name="vec">The vector to negate.</param>
        /// <returns>A vector with the same magnitude by opposite direction.</returns>
        public static Vector operator -(Vector vec)
        {
            return Wrap(-Unwrap("vec", vec));
        }

        /// <summary>
        /// Sum of two vectors.
        /// </summary>
        /// <param name="vecA">The first vector to add.</param>
        /// <param name="vecB">The second vector to add.</param>
        /// <returns>A new vector whose components are the sum of the respective components of the two original vectors.</returns>
        public static Vector operator +(Vector vecA, Vector vecB)
        {
            return Wrap(Unwrap("vecA", vecA) + Unwrap("vecB", vecB));
        }

        /// <summary>
        /// Difference between two vectors.
        /// </summary>
        /// <param name="vecA">The vector from which to subtract.</param>
        /// <param name="vecB">The vector to subtract from the first.</param>
        /// <returns>A new vector whose components are the difference of the respective components of the two original vectors.</returns>
        public static Vector operator -(Vector vecA, Vector vecB)
        {
            return Wrap(Unwrap("vecA", vecA) - Unwrap("vecB", vecB));
        }

        /// <summary>
        /// Scalar product.
        /// </summary>
        /// <param name="vec">The vector to scale.</param>
        /// <param name="scale">The scale factor.</param>
        /// <returns>A new vector with the original vector's components scaled by a value.</returns>
        public static Vector operator *(Vector vec, double scale)
        {
            return Wrap(Unwrap("vec", vec)*scale);
        }

        /// <summary>
        /// Scalar product.
        /// </summary>
        /// <param name="scale">The scale factor.</param>
        /// <param name="vec">The vector to scale.</param>
        /// <returns>A new vector whose components are scaled by a factor from the original vector's components.</returns>
        public static Vector operator *(double scale, Vector vec)
        {
            return Wrap(scale*Unwrap("vec", vec));
        }

        /// <summary>
        /// Inverse scalar product.
        /// </summary>
        /// <param name="vec">The vector to scale.</param>
        /// <param name="divisor">The divisor for the scale factor.</param>
        /// <returns>A new vector whose components are scaled by the inverse of the value of the <paramref name="divisor"/> parameter.</returns>
        public static Vector operator /(Vector vec, double divisor)
        {
            // Multiplies by the reciprocal. A zero divisor gives infinite or NaN components rather
            // than an exception.
            return vec*(1.0/divisor);
        }

        /// <summary>
        /// Dot product.
        /// </summary>
        /// <param name="vecA">The first vector.</param>
        /// <param name="vecB">The second vector.</param>
        /// <returns>The dot product.</returns>
        public static double Dot(Vector vecA, Vector vecB)
        {
            return OblaLio.Geometry.Vector.Dot(Unwrap("vecA", vecA), Unwrap("vecB", vecB));
        }

        /// <summary>
        /// Cross product of two vectors.
        /// </summary>
        /// <param name="vecA">The first vector.</param>
        /// <param name="vecB">The second vector.</param>
        /// <returns>A new vector equal to the vector product of the arguments.</returns>
        public static Vector Cross(Vector vecA, Vector vecB)
        {
            // The order matters: Cross(a, b) equals -Cross(b, a).
            return Wrap(OblaLio.Geometry.Vector.Cross(Unwrap("vecA", vecA), Unwrap("vecB", vecB)));
        }
    }
}
