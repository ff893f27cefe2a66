/*
 * Value-type wrapper around a core parameter interval, exposing its ends as Min and Max along with
 * its span and a containment test. Wrap and Unwrap convert single values, collections and lists.
 * Equality and hashing come from the core interval.
 */
using System;
using System.Collections.Generic;

namespace OblaLio.Api.V4.Geometry
{
    [Serializable]
    public struct Interval : IEquatable<Interval>
    {
        private readonly OblaLio.Geometry.Interval subject;

        private Interval(OblaLio.Geometry.Interval subject)
        {
            this.subject = subject;
        }

        private OblaLio.Geometry.Interval Subject { get { return Unwrap("this", this); } }

        internal static Interval Wrap(OblaLio.Geometry.Interval subject)
        {
            return new Interval(subject);
        }

        internal static ICollection<Interval> Wrap(ICollection<OblaLio.Geometry.Interval> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<OblaLio.Geometry.Interval, Interval>(subjects, Wrap);
        }

        internal static IList<Interval> Wrap(IList<OblaLio.Geometry.Interval> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<OblaLio.Geometry.Interval, Interval>(subjects, Wrap);
        }

        internal static OblaLio.Geometry.Interval Unwrap(string argName, Interval wrapper)
        {
            return wrapper.subject;
        }

        internal static ICollection<OblaLio.Geometry.Interval> Unwrap(string argName, ICollection<Interval> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<Interval, OblaLio.Geometry.Interval>(wrappers,
                delegate (Interval wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<OblaLio.Geometry.Interval> Unwrap(string argName, IList<Interval> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<Interval, OblaLio.Geometry.Interval>(wrappers,
                delegate (Interval wrapper) { return Unwrap(argName, wrapper); });
        }

        /// <summary>
        /// Compares wrapped core values with the core ==; Equals and != route through here.
        /// </summary>
        public static bool operator ==(Interval a, Interval b) { return a.Subject == b.Subject; }
        public static bool operator !=(Interval a, Interval b) { return !(a == b); }

        public bool Equals(Interval other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Interval && this == (Interval)obj;
        }

        public override int GetHashCode()
        {
            return Subject.GetHashCode();
        }

        /// <summary>
        /// Start and end go to the core interval with no check here, so any ordering rule is the
        /// core type's.
        /// </summary>
        public static Interval Create(double start, double end)
        {
            return Wrap(new OblaLio.Geometry.Interval(start, end));
        }

        /// <summary>
        /// Min and Max read the core Start and End without reordering them.
        /// </summary>
        public double Min { get { return Subject.Start; } }
        public double Max { get { return Subject.End; } }
        public double Span { get { return Subject.Span; } }

        /// <summary>
        /// Whether the ends themselves count as inside is decided by the core interval.
        /// </summary>
        public bool Contains(double t)
        {
            return Subject.Contains(t);
        }
    }
}
