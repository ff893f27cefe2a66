using System;
using System.Collections.Generic;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Public wrapper around an ICurve; every member forwards to the wrapped subject, reached
    /// through Unwrap.
    /// </summary>
    public class Curve : Geometry
    {
        internal Curve(ICurve subject)
            : base(subject)
        {
        }
        
        ICurve Subject { get { return Unwrap("this", this); } }
        /// <summary>
        /// Goes through Geometry.Wrap, so the concrete wrapper type comes from the registered
        /// Creator for the subject; the cast fails if that wrapper is not a Curve.
        /// </summary>
        internal static new Curve Wrap(ICurve subject)
        {
            return (Curve)Geometry.Wrap(subject);
        }
        internal static new ICollection<Curve> Wrap(ICollection<ICurve> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }
        internal static new IList<Curve> Wrap(IList<ICurve> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }
        internal static new ICurve Unwrap(string argName, Curve wrapper)
        {
            return (ICurve)Geometry.Unwrap(argName, wrapper);
        }
        internal static new ICollection<ICurve> Unwrap(string argName, ICollection<Curve> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate(Curve wrapper) { return Unwrap(argName, wrapper); });
        }
        internal static new IList<ICurve> Unwrap(string argName, IList<Curve> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate(Curve wrapper) { return Unwrap(argName, wrapper); });
        }
        /// <summary>
        /// t is a curve parameter, not an arc length; use TryOffsetAlongCurve to step a distance.
        /// </summary>
        public CurveEvaluation Evaluate(double t)
        {
            return new CurveEvaluation(Subject.Evaluate(t));
        }
        public CurveEvaluation ProjectPoint(Point point)
        {
            return new CurveEvaluation(Subject.ProjectPoint(Point.Unwrap("point", point)));
        }
        /// <summary>
        /// A null curve yields null instead of throwing, so chained transforms pass null through.
        /// </summary>
        public static Curve operator *(Matrix trans, Curve curve)
        {
            if (curve != null) return curve.CreateTransformedCopy(trans);
            return null;
        }
        public Curve CreateTransformedCopy(Matrix trans)
        {
            return Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
        }
        /// <summary>
        /// The subject's length may be signed for a reversed interval, so the absolute value is
        /// returned.
        /// </summary>
        public double GetLength(Interval interval)
        {
            return Math.Abs(Subject.GetLength(Interval.Unwrap("interval", interval)));
        }
        

        /// <summary>
        /// Finds the parameter whose signed arc length from start equals distance; a negative
        /// distance searches backwards. Returns false when the solver leaves the parameterization
        /// or does not converge.
        /// </summary>
        public virtual bool TryOffsetAlongCurve(double start, double distance, out double result)
        {
            double approxOffsetMagnitude = GetApproxOffsetMagnitude(start, distance);
            // Starting near the linear estimate keeps the solver close to the answer; the
            // tolerance is a tenth of that step.
            double initialGuess = start + approxOffsetMagnitude;
            double tolerance = Math.Abs(approxOffsetMagnitude / 10);
            return Solver.FindSolution(initialGuess, tolerance, distance, Accuracy.CompareLengths,
                delegate(double param, out double length)
                {
                    if (ContainsParam(param))
                    {
                        length = GetLength(Interval.Create(start, param));
                        // Lengths are signed so the solver can tell overshoot from undershoot on
                        // either side of start.
                        if (param < start) length = -length;
                        return true;
                    }
                    return TryGetHelper.Failed(out length);
                }, out result);
        }
        /// <summary>
        /// Linear estimate of the parameter step for distance, from the chord over a 0.01 parameter
        /// step. Example: chord 0.02 gives 0.01*5/0.02 = 2.5 for distance 5. A zero chord divides
        /// by zero.
        /// </summary>
        private double GetApproxOffsetMagnitude(double start, double distance)
        {
            double dt = 0.01;
            double t1 = start + dt;
            double dl = (this.Evaluate(t1).Point - this.Evaluate(start).Point).Magnitude;
            //correction factor based to derivative within param and distance desired
            return (dt * distance) / dl;
        }
        public Parameterization Parameterization
        {
            get { return new Parameterization(Subject.Parameterization); }
        }
        public bool ContainsParam(double param)
        {
            return Parameterization.ContainsParameter(param);
        }

        /// <summary>
        /// Registers this wrapper for ICurve subjects so Geometry.Wrap can build it.
        /// </summary>
        [Extension(typeof(ICurve))]
        internal new class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Curve((ICurve)subject);
            }
        }
    }
}
