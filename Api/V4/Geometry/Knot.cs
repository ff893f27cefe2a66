/*
 * Immutable knot value: a parameter with its multiplicity, stored without any check on either.
 */
using System;

namespace OblaLio.Api.V4.Geometry
{
    [Serializable]
    public struct Knot
    {
        private readonly double parameter;
        private readonly int multiplicity;

        public Knot(double parameter, int multiplicity)
        {
            this.parameter = parameter;
            this.multiplicity = multiplicity;
        }

        public double Parameter { get { return parameter; } }
        public int Multiplicity { get { return multiplicity; } }
    }
}
