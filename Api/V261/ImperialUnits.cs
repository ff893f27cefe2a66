/*
 * Holds an imperial length unit, an optional imperial mass unit and an angle unit, and converts
 * them to and from the internal LengthType, MassType and AngularUnits that the UnitsSystem base
 * exposes. The public constructor always stores a mass. The internal constructor maps internal
 * types and leaves the mass null when the internal mass is not pounds or ounces, and reading Mass
 * or MassType then throws. Angle conversion goes through AngleUnitHelper.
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
    public class ImperialUnits : UnitsSystem
    {
        private readonly ImperialLengthUnit length;
        /// <summary>
        /// Nullable so that an instance built from a non-imperial internal mass can still exist;
        /// null means the mass has no imperial equivalent.
        /// </summary>
        private readonly ImperialMassUnit? mass;
        private readonly AngleUnit angle;

        /// <summary>
        /// Initializes a new instance of <see cref="ImperialUnits"/>.
        /// </summary>
        /// <param name="length">Length unit.</param>
        /// <param name="mass">Mass unit.</param>
        /// <param name="angle">Angle unit.</param>
        public ImperialUnits(ImperialLengthUnit length, ImperialMassUnit mass, AngleUnit angle)
        {
            this.length = length;
            this.mass = mass;
            this.angle = angle;
        }

        /// <summary>
        /// Length and angle must map or this constructor throws, but mass never does: for example,
        /// LengthType.Feet with MassType.Kilograms gives Length Feet and a null mass.
        /// </summary>
        internal ImperialUnits(LengthType length, MassType mass, AngularUnits angle)
        {
            this.length = ToExternal(length);
            this.mass = ToExternal(mass);
            this.angle = angle.ToExternal();
        }

        static ImperialLengthUnit ToExternal(LengthType type)
        {
            switch (type)
            {
                case LengthType.Inches: return ImperialLengthUnit.Inches;
                case LengthType.Feet: return ImperialLengthUnit.Feet;
                case LengthType.FeetAndInches: return ImperialLengthUnit.FeetAndInches;
                case LengthType.Miles: return ImperialLengthUnit.Miles;
                case LengthType.Mils: return ImperialLengthUnit.Mils;
            }
            // Only the five imperial lengths map; a metric LengthType such as Meters reaches this
            // throw.
            throw Error.UnexpectedCase("Unknown length unit.");
        }

        static LengthType ToInternal(ImperialLengthUnit unit)
        {
            switch (unit)
            {
                case ImperialLengthUnit.Feet: return LengthType.Feet;
                case ImperialLengthUnit.Inches: return LengthType.Inches;
                case ImperialLengthUnit.FeetAndInches: return LengthType.FeetAndInches;
                case ImperialLengthUnit.Miles: return LengthType.Miles;
                case ImperialLengthUnit.Mils: return LengthType.Mils;
            }
            throw Error.UnexpectedCase("Unknown length unit.");
        }

        internal override LengthType LengthType
        {
            get { return ToInternal(this.length); }
        }

        static ImperialMassUnit? ToExternal(MassType type)
        {
            switch (type)
            {
                case MassType.Pounds: return ImperialMassUnit.Pounds;
                case MassType.Ounces: return ImperialMassUnit.Ounces;
            }
            // Any other MassType returns null instead of throwing, which is what lets the internal
            // constructor accept a metric mass.
            return null;
        }

        static MassType ToInternal(ImperialMassUnit? unit)
        {
            // A null mass means the instance was built from a mass with no imperial equivalent, so
            // there is no MassType to report.
            if (!unit.HasValue)
                throw Error.UnexpectedCase("Mass units are not imperial.");

            switch (unit.Value)
            {
                case ImperialMassUnit.Pounds: return MassType.Pounds;
                case ImperialMassUnit.Ounces: return MassType.Ounces;
            }
            throw Error.UnexpectedCase("Unknown mass unit.");
        }

        internal override MassType MassType
        {
            // Throws when mass is null, so on internally built instances reading MassType can
            // raise an exception.
            get { return ToInternal(this.mass); }
        }

        internal override AngularUnits AngularUnits
        {
            get { return this.angle.ToInternal(); }
        }

        /// <summary>
        /// Gets <see cref="UnitsSystemType.Imperial"/>.
        /// </summary>
        public override UnitsSystemType Type
        {
            get { return UnitsSystemType.Imperial; }
        }

        /// <summary>
        /// Gets the length unit.
        /// </summary>
        public ImperialLengthUnit Length
        {
            get { return this.length; }
        }

        /// <summary>
        /// Gets the mass unit.
        /// </summary>
        public ImperialMassUnit Mass
        {
            get
            {
                // For the same null case the public Mass throws NotSupportedException, while the
                // internal MassType throws through Error.UnexpectedCase.
                if (this.mass.HasValue) return this.mass.Value;
                throw new NotSupportedException("Mass units are not imperial.");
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
        /// Prints human-readable information about this units preset.
        /// </summary>
        public override string ToString()
        {
            // The raw nullable mass is passed, and MassType is computed only when mass has a
            // value, so a null mass does not throw here; string.Format prints both of those fields
            // as empty.
            return string.Format("Type: {0}, Length: {1}, LengthType: {2}, Mass: {3}, MassType:  {4}, Angle: {5}, AngularUnits: {6}", this.Type,
                                 this.Length,
                                 this.LengthType, this.mass, this.mass.HasValue ? (object)this.MassType : null, this.Angle, this.AngularUnits);
        }
    }
}
