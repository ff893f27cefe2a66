/*
 * Captures whether a core parameterization is periodic, and its range; the unruled type has no
 * range.
 */
using System;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    [Serializable]
    public struct Parameterization
    {
        private readonly bool isPeriodic;
        private readonly Interval? range;

        internal Parameterization(OblaLio.Geometry.IParameterization parameterization)
        {
            isPeriodic = parameterization.IsPeriodic;
            if (parameterization.ParameterizationType == ParameterizationType.Unruled)
                range = null;
            else
                range = Interval.Wrap(parameterization.Range);
        }

        /// <summary>
        /// Any value passes when the parameterization is periodic or has no range, such as 7.3 on a
        /// periodic curve with range 0 to 1. Otherwise the range decides.
        /// </summary>
        internal bool ContainsParameter(double param)
        {
            if (isPeriodic)
                return true;
            else if (range == null)
                return true;
            else
                return range.Value.Contains(param);
        }

        public bool IsPeriodic { get { return isPeriodic; } }
        public Interval? Range { get { return range; } }
    }
}
