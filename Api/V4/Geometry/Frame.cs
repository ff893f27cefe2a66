/*
 * Value-type wrapper around a core frame: an origin with X, Y and Z directions. A
 * default-constructed Frame holds no core frame. Unwrap, through which every member reads,
 * substitutes the core world frame in that case, so the default struct and World both act as the
 * world frame. Equality uses the core frame comparison, and both Create overloads check their
 * directions before building the core frame.
 */
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
    [Serializable]
    public struct Frame : IEquatable<Frame>
    {
        private readonly OblaLio.Geometry.IFrame subject;

        private Frame(OblaLio.Geometry.IFrame subject)
        {
            this.subject = subject;
        }

        private OblaLio.Geometry.IFrame Subject { get { return Unwrap("this", this); } }

        internal static Frame Wrap(OblaLio.Geometry.IFrame subject)
        {
            return new Frame(subject);
        }

        internal static ICollection<Frame> Wrap(ICollection<OblaLio.Geometry.IFrame> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<OblaLio.Geometry.IFrame, Frame>(subjects, Wrap);
        }

        internal static IList<Frame> Wrap(IList<OblaLio.Geometry.IFrame> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<OblaLio.Geometry.IFrame, Frame>(subjects, Wrap);
        }

        internal static OblaLio.Geometry.IFrame Unwrap(string argName, Frame wrapper)
        {
            // A null subject, as in new Frame(), stands for the core world frame.
            OblaLio.Geometry.IFrame frame = wrapper.subject;
            if (frame == null)
                frame = OblaLio.Geometry.Frame.World;
            return frame;
        }

        internal static ICollection<OblaLio.Geometry.IFrame> Unwrap(string argName, ICollection<Frame> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<Frame, OblaLio.Geometry.IFrame>(wrappers,
                delegate (Frame wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<OblaLio.Geometry.IFrame> Unwrap(string argName, IList<Frame> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<Frame, OblaLio.Geometry.IFrame>(wrappers,
                delegate (Frame wrapper) { return Unwrap(argName, wrapper); });
        }

        public static bool operator ==(Frame a, Frame b)
        {
            // Frames are equal only when the core comparison reports Equal; GetHashCode instead
            // uses the core frame's own hash.
            return OblaLio.Geometry.FrameBase.CompareFrames(a.Subject, b.Subject) == OblaLio.Geometry.GeometryComparison.Equal;
        }

        public static bool operator !=(Frame a, Frame b) { return !(a == b); }

        public bool Equals(Frame other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Frame && this == (Frame)obj;
        }

        public override int GetHashCode()
        {
            return Subject.GetHashCode();
        }

        public static Frame Create(Point origin, Direction dirX, Direction dirY)
        {
            // Both directions must be non-zero and perpendicular before the core frame is built. Z
            // is not passed and is left to the core frame.
            Argument.DirectionIsNotZero("dirX", dirX);
            Argument.DirectionIsNotZero("dirY", dirY);
            Argument.DirectionsArePerpendicular("dirX", dirX, "dirY", dirY);

            return Wrap(new OblaLio.Geometry.Frame(Point.Unwrap("origin", origin), Direction.Unwrap("dirX", dirX), Direction.Unwrap("dirY", dirY)));
        }

        /// <summary>
        /// Creates a frame from its origin and its Z axis; the X axis is any direction
        /// perpendicular to <paramref name="dirZ"/>, and the Y axis completes a right-handed frame.
        /// </summary>
        public static Frame Create(Point origin, Direction dirZ)
        {
            Argument.DirectionIsNotZero("dirZ", dirZ);

            OblaLio.Geometry.Direction z = Direction.Unwrap("dirZ", dirZ);
            // If dirZ were (0, 0, 1) and its arbitrary perpendicular were (1, 0, 0), Y would be
            // Cross(z, x) = (0, 1, 0), giving the usual world axes.
            OblaLio.Geometry.Direction x = z.ArbitraryPerpendicular;
            return Wrap(new OblaLio.Geometry.Frame(Point.Unwrap("origin", origin), x, OblaLio.Geometry.Direction.Cross(z, x)));
        }

        public Point Origin { get { return Point.Wrap(Subject.Origin); } }
        public Direction DirX { get { return Direction.Wrap(Subject.DirX); } }
        public Direction DirY { get { return Direction.Wrap(Subject.DirY); } }
        public Direction DirZ { get { return Direction.Wrap(Subject.DirZ); } }

        /// <summary>
        /// Holds no core frame, so its members read through Unwrap and yield the core world frame.
        /// </summary>
        public static Frame World = new Frame();
    }
}
