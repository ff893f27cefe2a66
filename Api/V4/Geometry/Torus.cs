/*
 * Exposes an internal torus through the public API: the radii, circle, frame, plane and axis all
 * come from the subject. Create checks that both radii are positive lengths, then builds the
 * internal torus from the frame's origin and its X and Y directions. GetLength and
 * TryOffsetWithinSurface have closed forms for moves along pure U or pure V and hand every other
 * case to the base surface. Along V, a point moves around a tube circle of radius MinorRadius;
 * along U, it moves around a circle of radius MajorRadius + MinorRadius·cos(V).
 */
using System;
using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;
using Math = System.Math;
using ITorus = OblaLio.Geometry.ITorus;

namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Represents a torus.
    /// </summary>
    public class Torus : Surface, IHasFrame, IHasPlane, IHasAxis
    {
        internal Torus(ITorus subject) : base(subject)
        {
        }

        private ITorus Subject
        {
            get
            {
                return Torus.Unwrap("this", this);
            }
        }

        internal static Torus Wrap(ITorus subject)
        {
            return (Torus) Surface.Wrap(subject);
        }

        internal static ICollection<Torus> Wrap(ICollection<ITorus> subjects)
        {
            return CollectionHelper.ConvertAll<ITorus, Torus>(subjects, new Converter<ITorus, Torus>(Torus.Wrap));
        }

        internal static IList<Torus> Wrap(IList<ITorus> subjects)
        {
            return ListHelper.ConvertAll<ITorus, Torus>(subjects, new Converter<ITorus, Torus>(Torus.Wrap));
        }

        internal static ITorus Unwrap(string argName, Torus wrapper)
        {
            return (ITorus) Surface.Unwrap(argName, wrapper);
        }

        internal static ICollection<ITorus> Unwrap(string argName, ICollection<Torus> wrappers)
        {
            return CollectionHelper.ConvertAll<Torus, ITorus>(wrappers, (Torus wrapper) => Torus.Unwrap(argName, wrapper));
        }

        internal static IList<ITorus> Unwrap(string argName, IList<Torus> wrappers)
        {
            return ListHelper.ConvertAll<Torus, ITorus>(wrappers, (Torus wrapper) => Torus.Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Returns a new helper on each access, so no state is carried from one Create call to the
        /// next.
        /// </summary>
        private static TorusSingleCall SingleCall
        {
            get
            {
                return new TorusSingleCall();
            }
        }

        /// <summary>
        /// A null torus gives null; otherwise this is the same as CreateTransformedCopy.
        /// </summary>
        public static Torus operator *(Matrix trans, Torus torus)
        {
            if (torus != null)
            {
                return torus.CreateTransformedCopy(trans);
            }
            return null;
        }

        /// <summary>
        /// Create a new <see cref="T:OblaLio.Api.V4.Geometry.Torus"/> by transforming this one.
        /// </summary>
        /// <param name="trans">The matrix that represents the transform.</param>
        /// <returns>The new torus.</returns>
        public Torus CreateTransformedCopy(Matrix trans)
        {
            // The subject does the transform, and its result is wrapped through Torus.Wrap.
            return Torus.Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
        }

        /// <summary>
        /// Creates a new torus, given the coordinate frame at its origin, its major radius, and its minor radius.
        /// </summary>
        /// <param name="frame">The coordinate frame at the origin of the torus.</param>
        /// <param name="majorRadius">The major radius of the torus.</param>
        /// <param name="minorRadius">The minor radius of the torus.</param>
        /// <returns>The new torus.</returns>
        public static Torus Create(Frame frame, double majorRadius, double minorRadius)
        {
            // Radius checks and construction happen in TorusSingleCall.
            return SingleCall.Create(frame, majorRadius, minorRadius);
        }

        /// <summary>
        /// Gets the major radius.
        /// </summary>
        public double MajorRadius
        {
            get
            {
                return Subject.MajorRadius;
            }
        }

        /// <summary>
        /// Gets the minor radius.
        /// </summary>
        public double MinorRadius
        {
            get
            {
                return Subject.MinorRadius;
            }
        }

        /// <summary>
        /// Wraps the circle that the subject reports.
        /// </summary>
        public Circle Circle
        {
            get
            {
                return Circle.Wrap(this.Subject.Circle);
            }
        }

        /// <summary>
        /// Gives a closed-form arc length when the parameter step lies along one axis. For example,
        /// with MajorRadius 10, MinorRadius 2, paramA.V = 0 and ΔU = π/2, the circle radius is 12
        /// and the length is 6π ≈ 18.85.
        /// </summary>
        public override double GetLength(PointUV paramA, PointUV paramB)
        {
            VectorUV a = paramB - paramA;
            DirectionUV direction = a.Direction;
            // A direction whose U part is nearly zero moves only along V, so the length is
            // |ΔV|·MinorRadius.
            if (Accuracy.AngleIsZero(direction.U))
            {
                return Math.Abs(a.V*this.MinorRadius);
            }
            if (Accuracy.AngleIsZero(direction.V))
            {
                // Along pure U, V does not change, so the start's V fixes the radius: at V = π
                // with the radii above, it is 10 − 2 = 8.
                double num = this.MajorRadius + this.MinorRadius*Math.Cos(paramA.V);
                return Math.Abs(a.U*num);
            }
            return base.GetLength(paramA, paramB);
        }

        /// <summary>
        /// Inverts the formulas in GetLength by dividing the distance by the radius of the circle
        /// being followed: with MinorRadius 2, distance 1 and dir (0,1), V grows by 0.5.
        /// </summary>
        public override bool TryOffsetWithinSurface(PointUV start, DirectionUV dir, double distance, out PointUV result)
        {
            if (Accuracy.AngleIsZero(dir.U))
            {
                result = start + dir*(distance/this.MinorRadius);
                return true;
            }
            // Here the V part is tested with LengthIsZero, while the U branch above uses
            // AngleIsZero.
            if (Accuracy.LengthIsZero(dir.V))
            {
                double num = this.MajorRadius + this.MinorRadius*Math.Cos(start.V);
                // When the U circle has zero radius (for example major 2, minor 2, V = π), moving
                // in U does not move the point, so start is returned and the division by zero is
                // avoided.
                result = Accuracy.LengthIsZero(num) ? start : start + dir*(distance/num);
                return true;
            }
            return base.TryOffsetWithinSurface(start, dir, distance, out result);
        }

        /// <summary>
        /// Gets the frame.
        /// </summary>
        public Frame Frame
        {
            get
            {
                return Frame.Wrap(Subject.Frame);
            }
        }

        /// <summary>
        /// Gets the plane of this object, if possible.
        /// </summary>
        public Plane Plane
        {
            get
            {
                return Plane.Wrap(Subject.Plane);
            }
        }

        /// <summary>
        /// Gets the axis.
        /// </summary>
        public Line Axis
        {
            get
            {
                // The axis is read through the subject's OblaLio.Geometry.IHasAxis interface.
                return Line.Wrap(((OblaLio.Geometry.IHasAxis) Subject).Axis);
            }
        }

        /// <summary>
        /// Builds the Torus wrapper for an ITorus subject; the attribute ties this creator to that
        /// interface type.
        /// </summary>
        [ExtensionAttribute(typeof(ITorus))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Torus((ITorus) subject);
            }
        }
    }
    
    internal class TorusSingleCall : RemoteObject
    {
        public Torus Create(Frame frame, double majorRadius, double minorRadius)
        {
            // Both radii are checked before any work is queued; the frame is unwrapped later,
            // inside the Result call.
            Argument.LengthIsPositive("majorRadius", majorRadius);
            Argument.LengthIsPositive("minorRadius", minorRadius);
            return Result(Access.PermittedWrite, UseThread.Any, () =>
                 {
                     IFrame subjectFrame = Frame.Unwrap("frame", frame);
                     // Only the origin, DirX and DirY of the frame are passed to the internal
                     // torus constructor.
                     return Torus.Wrap(new OblaLio.Geometry.Torus(subjectFrame.Origin, subjectFrame.DirX, subjectFrame.DirY, majorRadius, minorRadius));
                 });
        }
    }
}
