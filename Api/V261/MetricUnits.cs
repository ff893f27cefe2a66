/*
 * Holds a metric length unit, an optional metric mass unit and an angle unit, and converts them to
 * and from the internal LengthType, MassType and AngularUnits that the UnitsSystem base exposes.
 * The public constructor always stores a mass. The internal constructor maps internal types and
 * leaves the mass null when the internal mass is neither kilograms nor grams, after which Mass and
 * MassType throw. Angle conversion goes through AngleUnitHelper.
 */
using OblaLio.Api.V4;
using OblaLio.Numeric;
using System;

namespace OblaLio.Api.V261
{
    /// <summary>
    /// Encapsulates all the base units (length/mass/angle).
    /// </summary>
    [Serializable]
    public class MetricUnits : UnitsSystem
    {
        private readonly MetricLengthUnit length;
        /// <summary>
        /// Nullable so that an instance built from a non-metric internal mass can still exist; null
        /// means the mass has no metric equivalent.
        /// </summary>
        private readonly MetricMassUnit? mass;
        private readonly AngleUnit angle;

        /// <summary>
        /// Initializes a new instance of <see cref="MetricUnits"/>.
        /// </summary>
        /// <param name="length">Length unit.</param>
        /// <param name="mass">Mass unit.</param>
        /// <param name="angle">Angle unit.</param>
        public MetricUnits(MetricLengthUnit length, MetricMassUnit mass, AngleUnit angle)
        {
            this.length = length;
            this.mass = mass;
            this.angle = angle;
        }

        /// <summary>
        /// Length and angle must map or this constructor throws, but mass never does: for example,
        /// LengthType.Meters with MassType.Pounds gives Length Meters and a null mass.
        /// </summary>
        internal MetricUnits(LengthType length, MassType mass, AngularUnits angle)
        {
            this.length = ToExternal(length);
            this.mass = ToExternal(mass);
            this.angle = angle.ToExternal();
        }

        static MetricLengthUnit ToExternal(LengthType type)
        {
            switch (type)
            {
                case LengthType.Millimeters: return MetricLengthUnit.Millimeters;
                case LengthType.Centimeters: return MetricLengthUnit.Centimeters;
                case LengthType.Meters: return MetricLengthUnit.Meters;
                case LengthType.Micrometers: return MetricLengthUnit.Micrometers;
                case LengthType.Nanometers: return MetricLengthUnit.Nanometers;
                case LengthType.Kilometers: return MetricLengthUnit.Kilometers;
            }
            // Only the six metric lengths map; an imperial LengthType such as Inches or Feet
            // reaches this throw.
            throw Error.UnexpectedCase("Unknown length unit.");
        }

        static LengthType ToInternal(MetricLengthUnit unit)
        {
            switch (unit)
            {
                case MetricLengthUnit.Meters: return LengthType.Meters;
                case MetricLengthUnit.Centimeters: return LengthType.Centimeters;
                case MetricLengthUnit.Millimeters: return LengthType.Millimeters;
                case MetricLengthUnit.Micrometers: return LengthType.Micrometers;
                case MetricLengthUnit.Nanometers: return LengthType.Nanometers;
                case MetricLengthUnit.Kilometers: return LengthType.Kilometers;
            }
            throw Error.UnexpectedCase("Unknown length unit.");
        }

        internal override LengthType LengthType
        {
            get { return ToInternal(this.length); }
        }

        static MetricMassUnit? ToExternal(MassType type)
        {
            switch (type)
            {
                case MassType.Kilograms: return MetricMassUnit.Kilograms;
                case MassType.Grams: return MetricMassUnit.Grams;
            }
            // Any other MassType, such as Pounds, returns null instead of throwing, which lets the
            // internal constructor accept an imperial mass.
            return null;
        }

        static MassType ToInternal(MetricMassUnit? unit)
        {
            // A null mass means the instance was built from a mass with no metric equivalent, so
            // no MassType can be derived.
            if (!unit.HasValue)
                throw Error.UnexpectedCase("Mass units are not metric.");

            switch (unit.Value)
            {
                case MetricMassUnit.Kilograms: return MassType.Kilograms;
                case MetricMassUnit.Grams: return MassType.Grams;
            }
            throw Error.UnexpectedCase("Unknown mass unit.");
        }

        internal override MassType MassType
        {
            // Throws when mass is null, so callers reading MassType on internally built instances
            // must be ready for an exception.
            get { return ToInternal(this.mass); }
        }

        internal override AngularUnits AngularUnits
        {
            get { return this.angle.ToInternal(); }
        }

        /// <summary>
        /// Gets <see cref="UnitsSystemType.Metric"/>.
        /// </summary>
        public override UnitsSystemType Type
        {
            get { return UnitsSystemType.Metric; }
        }

        /// <summary>
        /// Gets the length unit.
        /// </summary>
        public MetricLengthUnit Length
        {
            get { return this.length; }
        }

        /// <summary>
        /// Gets the mass unit.
        /// </summary>
        public MetricMassUnit Mass
        {
            get
            {
                // For the same null case the public Mass throws NotSupportedException, while the
                // internal MassType throws through Error.UnexpectedCase.
                if (this.mass.HasValue) return this.mass.Value;
                throw new NotSupportedException("Mass units are not metric.");
            }
        }

        /// <summary>
        /// Gets the angle unit.
        /// </summary>
        public AngleUnit Angle
        {
            get { return this.angle; }
        }

        /// <summary>
        /// Prints human-readable information about this metric units instance.
        /// </summary>
        public override string ToString()
        {
            // MassType is evaluated only when mass has a value, and the raw nullable is formatted
            // directly, so a null mass prints as empty in both fields instead of throwing.
            return string.Format("Type: {0}, Length: {1}, LengthType: {2}, Mass: {3}, MassType:  {4}, Angle: {5}, AngularUnits: {6}", this.Type,
                                 this.Length,
                                 this.LengthType, this.mass, this.mass.HasValue ? (object)this.MassType : null, this.Angle, this.AngularUnits);
        }
    }
}
