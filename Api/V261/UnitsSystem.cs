/*
 * Abstract base for the imperial and metric unit presets; it exposes their units in internal form
 * and picks a preset from an internal length type.
 */
using OblaLio.Numeric;
using System;

namespace OblaLio.Api.V261
{
    /// <summary>
    /// The base class for length/mass units/angle units system.
    /// </summary>
    [Serializable]
    public abstract class UnitsSystem
    {
        /// <summary>
        /// Gets the units system type.
        /// </summary>
        public abstract UnitsSystemType Type { get; }

        internal abstract LengthType LengthType { get; }
        internal abstract MassType MassType { get; }
        internal abstract AngularUnits AngularUnits { get; }

        /// <summary>
        /// The preset is chosen from the length alone: Inches, Feet and FeetAndInches give
        /// ImperialUnits, defaulting to Pounds and Degrees, while Millimeters, Centimeters and
        /// Meters give MetricUnits, defaulting to Kilograms and Degrees. Any other length, such as
        /// Miles or Kilometers, returns null. A mass from the other system still builds but leaves
        /// a null mass, so Feet with Grams succeeds while its MassType throws.
        /// </summary>
        internal static UnitsSystem Create(LengthType length, MassType? mass = null, AngularUnits? angle = null)
        {
            switch (length)
            {
                case LengthType.Inches:
                case LengthType.Feet:
                case LengthType.FeetAndInches:
                    return new ImperialUnits(length, mass ?? MassType.Pounds, angle ?? AngularUnits.Degrees);
                case LengthType.Millimeters:
                case LengthType.Centimeters:
                case LengthType.Meters:
                    return new MetricUnits(length, mass ?? MassType.Kilograms, angle ?? AngularUnits.Degrees);
            }
            return null;
        }
    }
}
