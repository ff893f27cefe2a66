using System;
using System.Collections.Generic;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// General surface wrapper; lengths and offsets are approximated numerically unless a subclass
    /// overrides them.
    /// </summary>
    public class Surface : Geometry
    {
        internal Surface(ISurface subject)
            : base(subject)
        {
        }
        
        ISurface Subject { get { return Unwrap("this", this); } }
        internal static new Surface Wrap(ISurface subject)
        {
            return (Surface)Geometry.Wrap(subject);
        }
        internal static new ICollection<Surface> Wrap(ICollection<ISurface> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }
        internal static new IList<Surface> Wrap(IList<ISurface> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }
        internal static new ISurface Unwrap(string argName, Surface wrapper)
        {
            return (ISurface)Geometry.Unwrap(argName, wrapper);
        }
        internal static new ICollection<ISurface> Unwrap(string argName, ICollection<Surface> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate(Surface wrapper) { return Unwrap(argName, wrapper); });
        }
        internal static new IList<ISurface> Unwrap(string argName, IList<Surface> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate(Surface wrapper) { return Unwrap(argName, wrapper); });
        }
        public SurfaceEvaluation Evaluate(PointUV param)
        {
            return new SurfaceEvaluation(this, Subject.Evaluate(PointUV.Unwrap("param", param)));
        }
        public SurfaceEvaluation ProjectPoint(Point point)
        {
            return new SurfaceEvaluation(this, Subject.ProjectPoint(Point.Unwrap("point", point)));
        }
        public static Surface operator *(Matrix trans, Surface surface)
        {
            if (surface != null) return surface.CreateTransformedCopy(trans);
            return null;
        }
        public Surface CreateTransformedCopy(Matrix trans)
        {
            return Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
        }
        /// <summary>
        /// Approximates the length of the straight parameter-space path from paramA to paramB as
        /// the sum of 10 chords. Underestimates on curved paths; parameters closer than
        /// DoubleAccuracy give 0.
        /// </summary>
        public virtual double GetLength(PointUV paramA, PointUV paramB)
        {
            VectorUV range = paramB - paramA;
            if (range.Magnitude < OblaLio.Geometry.Accuracy.DoubleAccuracy)
                return 0;
            Point pointA = Evaluate(paramA).Point;
            double result = 0;
            int count = 10;
            for (int i = 1; i <= count; i++)
            {
                PointUV paramI = paramA + (((double)i) / count) * range;
                Point pointI = this.Evaluate(paramI).Point;
                result += (pointI - pointA).Magnitude;
                pointA = pointI;
            }
            return result;
        }
        /// <summary>
        /// Finds how far to move along dir in parameter space so the surface path length equals
        /// distance; result is start plus that step. Fails if the solver leaves the UV domain or
        /// does not converge.
        /// </summary>
        public virtual bool TryOffsetWithinSurface(PointUV start, DirectionUV dir, double distance, out PointUV result)
        {
            double approxOffsetMagnitude = GetApproxOffsetMagnitude(start, dir, distance);
            // Unlike the curve version this solves for the step magnitude, not an absolute
            // parameter, so the guess is not offset by start.
            double initialGuess = approxOffsetMagnitude;
            double tolerance = Math.Abs(approxOffsetMagnitude / 10);
            double magnitude;
            if (Solver.FindSolution(initialGuess, tolerance, distance, Accuracy.CompareLengths,
                delegate(double magnitude_s, out double length)
                {
                    PointUV param = start + dir * magnitude_s;
                    if (ContainsParam(param))
                    {
                        length = GetLength(start, param);
                        // Signed so a step against dir counts as negative distance for the solver.
                        if (magnitude_s < 0) length = -length;
                        return true;
                    }
                    return TryGetHelper.Failed(out length);
                }, out magnitude))
            {
                result = start + dir * magnitude;
                return true;
            }
            return TryGetHelper.Failed(out result);
        }
        /// <summary>
        /// Linear estimate of the UV step magnitude from a 0.01 step along dir; a zero chord, as at
        /// a degenerate point, divides by zero.
        /// </summary>
        private double GetApproxOffsetMagnitude(PointUV start, DirectionUV dir, double distance)
        {
            double dt = 0.01;
            PointUV t1 = start + dir * dt;
            double dl = (this.Evaluate(t1).Point - this.Evaluate(start).Point).Magnitude;
            //correction factor based to derivative within param and distance desired
            return (dt * distance) / dl;
        }
        public virtual Parameterization ParameterizationU
        {
            get { return new Parameterization(Subject.ParameterizationU); }
        }
        public virtual Parameterization ParameterizationV
        {
            get { return new Parameterization(Subject.ParameterizationV); }
        }
        /// <summary>
        /// Both U and V must lie in their parameterizations.
        /// </summary>
        public bool ContainsParam(PointUV param)
        {
            return ParameterizationU.ContainsParameter(param.U) && ParameterizationV.ContainsParameter(param.V);
        }

        /// <summary>
        /// Registers this wrapper for ISurface subjects.
        /// </summary>
        [Extension(typeof(ISurface))]
        internal new class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Surface((ISurface)subject);
            }
        }
    }

}
