/*
 * Immutable description of a NURBS curve's order, closure, periodicity and knots.
 */
using System;
using System.Collections.Generic;

namespace OblaLio.Api.V4.Geometry
{
    [Serializable]
    public class NurbsData
    {
        private readonly int order;
        private readonly bool isClosed;
        private readonly bool isPeriodic;
        private readonly Knot[] knots;

        public NurbsData(int order, bool isClosed, bool isPeriodic, Knot[] knots)
        {
            // Order must be positive and knots non-null, and a periodic curve must also be closed.
            // Open, closed and closed-periodic combinations pass. The knots array is stored as
            // given, not copied, and Knots returns that same array.
            Argument.CountIsPositive("order", order);
            Argument.ObjectIsNotNull("knots", knots);

            if (isPeriodic && !isClosed)
                throw new ArgumentException("The curve can only be period if it is also closed.");

            this.order = order;
            this.isClosed = isClosed;
            this.isPeriodic = isPeriodic;
            this.knots = knots;

        }

        public int Order { get { return order; } }
        /// <summary>
        /// Order 4 gives degree 3.
        /// </summary>
        public int Degree { get { return order - 1; } }
        public bool IsClosed { get { return isClosed; } }
        public bool IsPeriodic { get { return isPeriodic; } }
        public IList<Knot> Knots { get { return knots; } }
    }
}
