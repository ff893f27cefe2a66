using System.Collections.Generic;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Circle wrapper; the parameter is an angle in radians, so arc length is radius times angle.
    /// </summary>
    public class Circle : Curve, IHasFrame, IHasPlane, IHasAxis
    {
        internal Circle(ICircle subject)
            : base(subject)
        {
        }
        
        ICircle Subject { get { return Unwrap("this", this); } }
        internal static new Circle Wrap(ICircle subject)
        {
            return (Circle)Curve.Wrap(subject);
        }
        internal static new ICollection<Circle> Wrap(ICollection<ICircle> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }
        internal static new IList<Circle> Wrap(IList<ICircle> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }
        internal static new ICircle Unwrap(string argName, Circle wrapper)
        {
            return (ICircle)Curve.Unwrap(argName, wrapper);
        }
        internal static new ICollection<ICircle> Unwrap(string argName, ICollection<Circle> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate(Circle wrapper) { return Unwrap(argName, wrapper); });
        }
        internal static new IList<ICircle> Unwrap(string argName, IList<Circle> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate(Circle wrapper) { return Unwrap(argName, wrapper); });
        }
        /// <summary>
        /// A new single-call object on every access; creation runs through its Result call.
        /// </summary>
        private static CircleSingleCall SingleCall { get { return new CircleSingleCall(); } }
        public static Circle operator *(Matrix trans, Circle circle)
        {
            if (circle != null) return circle.CreateTransformedCopy(trans);
            return null;
        }
        public Circle CreateTransformedCopy(Matrix trans)
        {
            return Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
        }
        public static Circle Create(Frame frame, double radius)
        {
            return SingleCall.Create(frame, radius);
        }
        public double Radius
        {
            get { return Subject.Radius; }
        }
        /// <summary>
        /// Exact for a circle: angle = distance / radius, e.g. radius 2 and distance 3 give start +
        /// 1.5. Always succeeds, even past any parameter range, unlike the base solver.
        /// </summary>
        public override bool TryOffsetAlongCurve(double start, double distance, out double result)
        {
            result = start + distance / Radius;
            return true;
        }
        public Frame Frame
        {
            get { return Frame.Wrap(Subject.Frame); }
        }
        public Plane Plane
        {
            get { return Plane.Wrap(Subject.Plane); }
        }
        public Line Axis
        {
            get { return Line.Wrap(Subject.Axis); }
        }

        /// <summary>
        /// Registers this wrapper for ICircle subjects.
        /// </summary>
        [Extension(typeof(ICircle))]
        internal new class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Circle((ICircle)subject);
            }
        }
    }
}
