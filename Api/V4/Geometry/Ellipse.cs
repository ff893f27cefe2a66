/*
 * Public wrapper for a core ellipse, together with the internal single-call class that builds new
 * ones. Wrap and Unwrap go through the Curve base and cast the result. The nested Creator,
 * registered for the core ellipse interface, produces an Ellipse for such a subject. Create builds
 * through a new EllipseSingleCall on each call, and the read-only properties and transformation
 * delegate to the wrapped core ellipse.
 */
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Represents an unbounded ellipse.
    /// An ellipse is parameterized by an angle <i>t</i> as:
    /// <br/><i>C</i>(t) = <i>origin</i> + <i>majorRadius</i> * <i>cos(t)</i> * <i>dirX</i> + <i>minorRadius</i> * <i>sin(t)</i> * <i>dirY</i>
    /// </summary>
    public class Ellipse : Curve, IHasFrame, IHasPlane, IHasAxis
    {
        internal Ellipse(OblaLio.Geometry.IEllipse subject)
            : base(subject)
        {
        }

        private OblaLio.Geometry.IEllipse Subject { get { return Unwrap("this", this); } }

        internal static Ellipse Wrap(OblaLio.Geometry.IEllipse subject)
        {
            // The cast succeeds only when Curve.Wrap hands back an Ellipse for this subject.
            return (Ellipse)Curve.Wrap(subject);
        }

        internal static ICollection<Ellipse> Wrap(ICollection<OblaLio.Geometry.IEllipse> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<OblaLio.Geometry.IEllipse, Ellipse>(subjects, Wrap);
        }

        internal static IList<Ellipse> Wrap(IList<OblaLio.Geometry.IEllipse> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<OblaLio.Geometry.IEllipse, Ellipse>(subjects, Wrap);
        }

        internal static OblaLio.Geometry.IEllipse Unwrap(string argName, Ellipse wrapper)
        {
            return (OblaLio.Geometry.IEllipse)Curve.Unwrap(argName, wrapper);
        }

        internal static ICollection<OblaLio.Geometry.IEllipse> Unwrap(string argName, ICollection<Ellipse> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<Ellipse, OblaLio.Geometry.IEllipse>(wrappers,
                delegate (Ellipse wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<OblaLio.Geometry.IEllipse> Unwrap(string argName, IList<Ellipse> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<Ellipse, OblaLio.Geometry.IEllipse>(wrappers,
                delegate (Ellipse wrapper) { return Unwrap(argName, wrapper); });
        }

        private static EllipseSingleCall SingleCall
        {
            get { return new EllipseSingleCall(); }
        }

        /// <summary>
        /// A null ellipse gives null rather than throwing.
        /// </summary>
        public static Ellipse operator *(Matrix trans, Ellipse ellipse)
        {
            if (ellipse != null)
                return ellipse.CreateTransformedCopy(trans);
            else
                return null;
        }

        /// <summary>
        /// Returns a new wrapper around the core ellipse's transformed copy.
        /// </summary>
        public Ellipse CreateTransformedCopy(Matrix trans)
        {
            return Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
        }

        public static Ellipse Create(Frame frame, double majorRadius, double minorRadius)
        {
            return SingleCall.Create(frame, majorRadius, minorRadius);
        }

        /// <summary>
        /// The new keyword hides a base-class member named Frame, so through an Ellipse reference
        /// this returns the ellipse's frame wrapper.
        /// </summary>
        public new Frame Frame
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

        public double MajorRadius
        {
            get { return Subject.MajorRadius; }
        }

        public double MinorRadius 
        {
            get { return Subject.MinorRadius; }
        }

        [Extension(typeof(OblaLio.Geometry.IEllipse))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Ellipse((OblaLio.Geometry.IEllipse)subject);
            }
        }
    }

    internal class EllipseSingleCall : RemoteObject
    {
        public Ellipse Create(Frame frame, double majorRadius, double minorRadius)
        {
            // Both radii must be positive. Nothing here compares the major radius with the minor
            // one, so they reach the core ellipse as given.
            Argument.LengthIsPositive("majorRadius", majorRadius);
            Argument.LengthIsPositive("minorRadius", minorRadius);

            return Result<Ellipse>(Access.PermittedWrite, UseThread.Any, delegate ()
                {
                    // A default Frame unwraps to the core world frame, which then supplies the
                    // origin and axes.
                    OblaLio.Geometry.IFrame __frame = Frame.Unwrap("frame", frame);
                    return Ellipse.Wrap(
                        new OblaLio.Geometry.Ellipse(__frame.Origin, __frame.DirX, __frame.DirY, majorRadius, minorRadius));
                });
        }
    }
}
