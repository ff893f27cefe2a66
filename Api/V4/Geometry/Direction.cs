/*
 * Value-type wrapper that exposes the core direction in the public API. Wrap and Unwrap convert
 * single values, collections and lists between the two forms; the single-value Unwrap ignores
 * argName. Equality, hashing, components, negation, scaling, the parallel and perpendicular tests
 * and the cross product all delegate to the wrapped core direction, so their results are the core
 * type's.
 */
using System;
using System.Collections.Generic;

namespace OblaLio.Api.V4.Geometry
{
    [Serializable]
    public struct Direction : IEquatable<Direction>
    {
        private readonly OblaLio.Geometry.Direction subject;

        private Direction(OblaLio.Geometry.Direction subject)
        {
            this.subject = subject;
        }

        private OblaLio.Geometry.Direction Subject { get { return Unwrap("this", this); } }

        internal static Direction Wrap(OblaLio.Geometry.Direction subject)
        {
            return new Direction(subject);
        }

        internal static ICollection<Direction> Wrap(ICollection<OblaLio.Geometry.Direction> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<OblaLio.Geometry.Direction, Direction>(subjects, Wrap);
        }

        internal static IList<Direction> Wrap(IList<OblaLio.Geometry.Direction> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<OblaLio.Geometry.Direction, Direction>(subjects, Wrap);
        }

        internal static OblaLio.Geometry.Direction Unwrap(string argName, Direction wrapper)
        {
            return wrapper.subject;
        }

        internal static ICollection<OblaLio.Geometry.Direction> Unwrap(string argName, ICollection<Direction> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<Direction, OblaLio.Geometry.Direction>(wrappers,
                delegate (Direction wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<OblaLio.Geometry.Direction> Unwrap(string argName, IList<Direction> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<Direction, OblaLio.Geometry.Direction>(wrappers,
                delegate (Direction wrapper) { return Unwrap(argName, wrapper); });
        }

        /// <summary>
        /// Compares wrapped core values with the core type's ==. Equals and != route through here,
        /// and GetHashCode is taken from the same core value.
        /// </summary>
        public static bool operator ==(Direction a, Direction b) { return a.Subject == b.Subject; }
        public static bool operator !=(Direction a, Direction b) { return !(a == b); }

        public bool Equals(Direction other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Direction && this == (Direction)obj;
        }

        public override int GetHashCode()
        {
            return Subject.GetHashCode();
        }

        public static Direction Create(double x, double y, double z)
        {
            return Wrap(new OblaLio.Geometry.Direction(x, y, z));
        }

        public double X { get { return Subject.X; } }
        public double Y { get { return Subject.Y; } }
        public double Z { get { return Subject.Z; } }
        /// <summary>
        /// The index goes straight to the core direction, which decides which values are valid.
        /// </summary>
        public double this[int index] { get { return Subject[index]; } }

        public bool IsZero { get { return Subject.IsZero; } }

        public Vector UnitVector { get { return Vector.Wrap(Subject.UnitVector); } }

        public Direction ArbitraryPerpendicular
        {
            get { return Wrap(Subject.ArbitraryPerpendicular); }
        }


        public static Direction operator +(Direction dir) { return dir; }
        /// <summary>
        /// Negation stays a Direction, while scaling by a number yields a Vector. Each argument
        /// order maps to the core operator with that same order.
        /// </summary>
        public static Direction operator -(Direction dir) { return Wrap(-Unwrap("dir", dir)); }
        public static Vector operator *(Direction dir, double scale) { return Vector.Wrap(Unwrap("dir", dir) * scale); }
        public static Vector operator *(double scale, Direction dir) { return Vector.Wrap(scale * Unwrap("dir", dir)); }

        public bool IsParallelTo(Direction other)
        {
            return Subject.IsParallelTo(Unwrap("other", other));
        }

        public bool IsPerpendicularTo(Direction other)
        {
            return Subject.IsPerpendicularTo(Unwrap("other", other));
        }

        public static Direction Cross(Direction dirA, Direction dirB)
        {
            return Wrap(OblaLio.Geometry.Direction.Cross(Unwrap("dirA", dirA),
                Unwrap("dirB", dirB)));
        }

        /// <summary>
        /// Zero is the default struct. The axis directions are built through Create.
        /// </summary>
        public static readonly Direction
            Zero = new Direction(),
            DirX = Create(1, 0, 0),
            DirY = Create(0, 1, 0),
            DirZ = Create(0, 0, 1);
    }
}
