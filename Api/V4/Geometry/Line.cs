/*
 * Public wrapper for a core unbounded line, together with the internal single-call class that
 * builds new lines. Wrap and Unwrap go through the Curve base with a cast, which depends on the
 * nested Creator registered for the core line interface. Create builds through a new
 * LineSingleCall on each call. Origin, Direction and transformed copies come from the wrapped core
 * line.
 */
using System.Collections.Generic;

namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Represents an unbounded line.
    /// A line is parameterized by <i>t</i> as:
    /// <br/><i>C</i>(t) = <i>origin</i> + <i>t</i> * <i>dir</i>
    /// </summary>
    public class Line : Curve
    {
        internal Line(OblaLio.Geometry.ILine subject)
            : base(subject)
        {
        }

        private OblaLio.Geometry.ILine Subject { get { return Unwrap("this", this); } }

        internal static Line Wrap(OblaLio.Geometry.ILine subject)
        {
            return (Line)Curve.Wrap(subject);
        }

        internal static ICollection<Line> Wrap(ICollection<OblaLio.Geometry.ILine> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<OblaLio.Geometry.ILine, Line>(subjects, Wrap);
        }

        internal static IList<Line> Wrap(IList<OblaLio.Geometry.ILine> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<OblaLio.Geometry.ILine, Line>(subjects, Wrap);
        }

        internal static OblaLio.Geometry.ILine Unwrap(string argName, Line wrapper)
        {
            return (OblaLio.Geometry.ILine)Curve.Unwrap(argName, wrapper);
        }

        internal static ICollection<OblaLio.Geometry.ILine> Unwrap(string argName, ICollection<Line> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<Line, OblaLio.Geometry.ILine>(wrappers,
                delegate (Line wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<OblaLio.Geometry.ILine> Unwrap(string argName, IList<Line> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<Line, OblaLio.Geometry.ILine>(wrappers,
                delegate (Line wrapper) { return Unwrap(argName, wrapper); });
        }

        private static LineSingleCall SingleCall
        {
            get { return new LineSingleCall(); }
        }

        /// <summary>
        /// A null line yields null instead of throwing.
        /// </summary>
        public static Line operator *(Matrix trans, Line line)
        {
            if (line != null)
                return line.CreateTransformedCopy(trans);
            else
                return null;
        }

        public Line CreateTransformedCopy(Matrix trans)
        {
            return Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
        }

        public static Line Create(Point origin, Direction dir)
        {
            return SingleCall.Create(origin, dir);
        }

        public Point Origin { get { return Point.Wrap(Subject.Origin); } }

        /// <summary>
        /// The new keyword hides a base-class member named Direction; this one returns the line's
        /// direction wrapper.
        /// </summary>
        public new Direction Direction
        {
            get { return Direction.Wrap(Subject.Direction); }
        }

        /// <summary>
        /// Treats the distance as a parameter change: start 2 and distance 3.5 give 5.5. It returns
        /// true for any input, including negative distances, because the line has no ends to run
        /// past.
        /// </summary>
        public override bool TryOffsetAlongCurve(double start, double distance, out double result)
        {
            result = start + distance;
            return true;
        }

        [Extension(typeof(OblaLio.Geometry.ILine))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new Line((OblaLio.Geometry.ILine)subject);
            }
        }
    }

    internal class LineSingleCall : RemoteObject
    {
        public Line Create(Point origin, Direction dir)
        {
            // Only a zero direction is rejected, and this happens before the build runs.
            Argument.DirectionIsNotZero("dir", dir);

            return Result<Line>(Access.PermittedWrite, UseThread.Any, delegate ()
                {
                    return Line.Wrap(
                        new OblaLio.Geometry.Line(Point.Unwrap("origin", origin), Direction.Unwrap("dir", dir)));
                });
        }
    }
}
