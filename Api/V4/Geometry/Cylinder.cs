/*
 * Wraps an ICylinder subject and exposes it through the public geometry API. Each member unwraps
 * the subject again and forwards the call to it. Wrap goes through Surface.Wrap and casts the
 * wrapper it returns, while the nested Creator builds a Cylinder for ICylinder subjects. Create
 * goes through a new CylinderSingleCall object. GetLength and TryOffsetWithinSurface replace the
 * base computation with closed forms when the parameter direction runs purely along V or purely
 * along U, and hand every other direction to the base class.
 */
using System;
using System.Collections.Generic;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Cylinder: U is the angle around the axis, V the distance along it.
    /// </summary>
    public class Cylinder : Surface, IHasFrame, IHasAxis
    {
        internal Cylinder(ICylinder subject)
            : base(subject)
        {
        }
        
        /// <summary>
        /// Unwraps again on every access, passing "this" as the argument name for any error Unwrap
        /// reports.
        /// </summary>
        ICylinder Subject { get { return Unwrap("this", this); } }
        internal static new Cylinder Wrap(ICylinder subject)
        {
            // The cast fails if the wrapper produced for this subject is not a Cylinder.
            return (Cylinder)Surface.Wrap(subject);
        }
        internal static new ICollection<Cylinder> Wrap(ICollection<ICylinder> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }
        internal static new IList<Cylinder> Wrap(IList<ICylinder> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }
        internal static new ICylinder Unwrap(string argName, Cylinder wrapper)
        {
            return (ICylinder)Surface.Unwrap(argName, wrapper);
        }
        internal static new ICollection<ICylinder> Unwrap(string argName, ICollection<Cylinder> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate(Cylinder wrapper) { return Unwrap(argName, wrapper); });
        }
        internal static new IList<ICylinder> Unwrap(string argName, IList<Cylinder> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate(Cylinder wrapper) { return Unwrap(argName, wrapper); });
        }
        /// <summary>
        /// Each access builds a new single-call object, so no state is shared between Create calls.
        /// </summary>
        private static CylinderSingleCall SingleCall { get { return new CylinderSingleCall(); } }
        public static Cylinder operator *(Matrix trans, Cylinder cylinder)
        {
            // A null cylinder gives null instead of throwing, so chained transforms pass null
            // through.
            if (cylinder != null) return cylinder.CreateTransformedCopy(trans);
            return null;
        }
        public Cylinder CreateTransformedCopy(Matrix trans)
        {
            return Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
        }
        public static Cylinder Create(Frame frame, double radius)
        {
            return SingleCall.Create(frame, radius);
        }
        public double Radius
        {
            get { return Subject.Radius; }
        }
        /// <summary>
        /// Pure V moves are axial distance, pure U moves arc length radius times angle; others use
        /// the chord sum.
        /// </summary>
        public override double GetLength(PointUV paramA, PointUV paramB)
        {
            VectorUV range = paramB - paramA;
            DirectionUV dir = range.Direction;
            // A U component of zero angle means a pure axial move, e.g. V going from 1 to 4 gives
            // length 3.
            if (Accuracy.AngleIsZero(dir.U))
                return Math.Abs(range.V);
            if (Accuracy.LengthIsZero(dir.V))
                return Math.Abs(range.U * Radius);
            return base.GetLength(paramA, paramB);
        }
        /// <summary>
        /// Exact offsets along the axis or around it, e.g. radius 2 and distance 3 turns 1.5
        /// radians; other directions use the base solver. These skip the domain check.
        /// </summary>
        public override bool TryOffsetWithinSurface(PointUV start, DirectionUV dir, double distance, out PointUV result)
        {
            if (Accuracy.AngleIsZero(dir.U))
            {
                // V is axial distance, so the distance is added to V unscaled.
                result = start + dir * distance;
                return true;
            }
            if (Accuracy.LengthIsZero(dir.V))
            {
                result = start + dir * (distance / Radius);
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
        /// Registers this wrapper for ICylinder subjects.
        /// </summary>
        [Extension(typeof(ICylinder))]
        internal new class Creator : WrapperCreator<object, Base>
        {
            /// <summary>
            /// Builds the wrapper for a subject the wrapping machinery hands in; the cast assumes
            /// that subject is an ICylinder.
            /// </summary>
            public override Base CreateWrapper(object subject)
            {
                return new Cylinder((ICylinder)subject);
            }
        }
    }
}
