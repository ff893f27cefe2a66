using System;
using System.Collections.Generic;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Cone surface: U is the angle around the axis and V runs along the surface generator as used
    /// by the formulas below.
    /// </summary>
    public class Cone : Surface, IHasFrame, IHasAxis
    {
        internal Cone(ICone subject)
            : base(subject)
        {
        }
        
        ICone Subject { get { return Unwrap("this", this); } }
        internal static new Cone Wrap(ICone subject)
        {
            return (Cone)Surface.Wrap(subject);
        }
        internal static new ICollection<Cone> Wrap(ICollection<ICone> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }
        internal static new IList<Cone> Wrap(IList<ICone> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }
        internal static new ICone Unwrap(string argName, Cone wrapper)
        {
            return (ICone)Surface.Unwrap(argName, wrapper);
        }
        internal static new ICollection<ICone> Unwrap(string argName, ICollection<Cone> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate(Cone wrapper) { return Unwrap(argName, wrapper); });
        }
        internal static new IList<ICone> Unwrap(string argName, IList<Cone> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate(Cone wrapper) { return Unwrap(argName, wrapper); });
        }
        private static ConeSingleCall SingleCall { get { return new ConeSingleCall(); } }
        public static Cone operator *(Matrix trans, Cone cone)
        {
            if (cone != null) return cone.CreateTransformedCopy(trans);
            return null;
        }
        public Cone CreateTransformedCopy(Matrix trans)
        {
            return Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
        }
        public static Cone Create(Frame frame, double radius, double halfAngle)
        {
            return SingleCall.Create(frame, radius, halfAngle);
        }
        public double Radius
        {
            get { return Subject.Radius; }
        }
        public double HalfAngle
        {
            get { return Subject.HalfAngle; }
        }
        /// <summary>
        /// Closed forms for pure V or pure U moves; mixed directions fall back to the chord sum.
        /// Identical points give no defined direction.
        /// </summary>
        public override double GetLength(PointUV paramA, PointUV paramB)
        {
            VectorUV range = paramB - paramA;
            DirectionUV dir = range.Direction;
            if (Accuracy.AngleIsZero(dir.U))
                return Math.Abs(range.V / Math.Cos(HalfAngle));
            if (Accuracy.LengthIsZero(dir.V))
            {
                // Radius at paramA's height, e.g. radius 1, V 2, halfAngle 45 degrees gives 3; arc
                // length is U range times that.
                double radius = Radius + paramA.V * Math.Tan(HalfAngle);
                return Math.Abs(range.U * radius);
            }
            return base.GetLength(paramA, paramB);
        }
        /// <summary>
        /// Exact offsets for pure V or pure U directions; other directions use the base solver.
        /// </summary>
        public override bool TryOffsetWithinSurface(PointUV start, DirectionUV dir, double distance, out PointUV result)
        {
            if (Accuracy.AngleIsZero(dir.U))
            {
                result = start + dir * (Math.Cos(HalfAngle) * distance);
                return true;
            }
            if (Accuracy.LengthIsZero(dir.V))
            {
                double radius = Radius + start.V * Math.Tan(HalfAngle);
                // At the apex the radius is zero, so the start is returned unchanged instead of
                // dividing by zero.
                result = Accuracy.LengthIsZero(radius) ? start : start + dir * (distance / radius);
                return true;
            }
            return base.TryOffsetWithinSurface(start, dir, distance, out result);
        }
        public Frame Frame
        {
            get { return Frame.Wrap(Subject.Frame); }
        }
        public Line Axis
        {
            get { return Line.Wrap(Subject.Axis); }
        }

        /// <summary>
        /// Registers this wrapper for ICone subjects.
        /// </summary>
        [Extension(typeof(ICone))]
        internal new class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Cone((ICone)subject);
            }
        }
    }
}
