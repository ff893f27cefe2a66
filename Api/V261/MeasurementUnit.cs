/*
 * Presents values of one physical quantity in a set of units: the UnitType chosen at construction
 * picks which factor, symbol, formatter and parser of the wrapped units object apply.
 * ConversionFactor, Symbol, Format and TryParse each switch on that type, and derive area and
 * volume from the length unit by squaring or cubing. The System type never reads the units object
 * and works with raw numbers: factor 1, no symbol, culture formatting and expression parsing. Any
 * type without its own case falls back to length behavior.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using Numeric = OblaLio.Numeric;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    public class MeasurementUnit : RemoteObject, INumericPresentation
    {
        #region Constructor

        /// <summary>
        /// Every type but System reads subject without a null check, so those types need a non-null
        /// subject here.
        /// </summary>
        internal MeasurementUnit(Numeric::IUnits subject, UnitType type)
        {
            this.subject = subject;
            this.type = type;
        }

        /// <summary>
        /// Builds the unitless System unit; this works with a null subject because no System case
        /// reads it.
        /// </summary>
        internal MeasurementUnit()
        {
            this.subject = null;
            this.type = UnitType.System;
        }

        #endregion

        #region Statics

        /// <summary>
        /// Gets the system unit of measure.
        /// </summary>
        public static MeasurementUnit System
        {
            get
            {
                // Obtained from UnitsStatic.Instance on every read of the property.
                return UnitsStatic.Instance.CreateSystemUnit();
            }
        }

        #endregion

        /// <summary>
        /// Area and volume take powers of the length factor: with a length factor of 1000, area
        /// gives 1,000,000 and volume 1,000,000,000.
        /// </summary>
        public double ConversionFactor
        {
            get
            {
                switch (this.type)
                {
                    case UnitType.Length:
                        return this.subject.LengthFactor;
                    case UnitType.Area:
                        double areaConversation = this.subject.LengthFactor;
                        return areaConversation * areaConversation;
                    case UnitType.Volume:
                        double volumeConversation = this.subject.LengthFactor;
                        return volumeConversation * volumeConversation * volumeConversation;
                    case UnitType.Angle:
                        return this.subject.AngleFactor;
                    case UnitType.Mass:
                        return this.subject.MassFactor;
                    case UnitType.System:
                        return 1.0;
                    default:
                        // Types without a case use the length factor, matching the fallback in
                        // Symbol, Format and TryParse.
                        return this.subject.LengthFactor;
                }
            }
        }

        public string Symbol
        {
            get
            {
                switch (this.type)
                {
                    case UnitType.Length:
                        return this.subject.LengthProperties.Symbol;
                    case UnitType.Area:
                        // FormatSymbol needs a concrete LengthProperties, so a local copy is made
                        // when the subject holds another implementation; the argument is the power
                        // shown, 2 here and 3 for volume.
                        var areaUnit = (this.subject.LengthProperties as Numeric::LengthProperties) ?? this.subject.LengthProperties.CreateLocalCopy();
                        return areaUnit.FormatSymbol(2);
                    case UnitType.Volume:
                        Numeric::LengthProperties volumeUnit = (this.subject.LengthProperties as Numeric::LengthProperties) ?? this.subject.LengthProperties.CreateLocalCopy();
                        return volumeUnit.FormatSymbol(3);
                    case UnitType.Angle:
                        return Numeric::Angle.GetSymbol(this.subject.AngularUnits.Value);
                    case UnitType.Mass:
                        return this.subject.MassSymbol;
                    case UnitType.System:
                        // System values are unitless, so they have no symbol and ToString shows an
                        // empty Symbol.
                        return string.Empty;
                    default:
                        return this.subject.LengthProperties.Symbol;
                }
            }
        }

        /// <summary>
        /// Length, area and volume share one Length.Format call with the same options, differing
        /// only in the units object passed.
        /// </summary>
        public string Format(double systemValue)
        {
            switch (this.type)
            {
                case UnitType.Length:
                    return Numeric::Length.Format(systemValue, this.subject, Numeric::Length.FormatOptions.DefaultAllowNegative, false, true, null, true, true, false);
                case UnitType.Area:
                    // Squared and Cubed come from a concrete Units, so a local copy is made when
                    // the subject is some other IUnits implementation.
                    Numeric::Units areaUnit = (this.subject as Numeric::Units) ?? this.subject.CreateLocalCopy();
                    return Numeric::Length.Format(systemValue, areaUnit.Squared, Numeric::Length.FormatOptions.DefaultAllowNegative, false, true, null, true, true, false);
                case UnitType.Volume:
                    Numeric::Units volumeUnit = (this.subject as Numeric::Units) ?? this.subject.CreateLocalCopy();
                    return Numeric::Length.Format(systemValue, volumeUnit.Cubed, Numeric::Length.FormatOptions.DefaultAllowNegative, false, true, null, true, true, false);
                case UnitType.Angle:
                    return Numeric::Angle.Format(systemValue, this.subject);
                case UnitType.Mass:
                    return Numeric::Mass.FormatMass(systemValue, this.subject);
                case UnitType.System:
                    // Unitless values use the current culture, the same culture TryParse reads
                    // them back with.
                    return systemValue.ToString(global::System.Globalization.CultureInfo.CurrentCulture);
                default:
                    return Numeric::Length.Format(systemValue, this.subject, Numeric::Length.FormatOptions.DefaultAllowNegative, false, true, null, true, true, false);
            }
        }

        /// <summary>
        /// Text is null-checked before any case is chosen; the parsed value comes back in system
        /// units.
        /// </summary>
        public bool TryParse(string text, out double systemValue)
        {
            Argument.ObjectIsNotNull("text", text);
            switch (this.type)
            {
                case UnitType.Length:
                    return Numeric::Length.Parse(text, this.subject, out systemValue);
                case UnitType.Area:
                    // Area and volume parse as a power of length, 2 or 3, against the same length
                    // units.
                    return Numeric::Length.ParsePowerofLength(text, this.subject, 2, out systemValue);
                case UnitType.Volume:
                    return Numeric::Length.ParsePowerofLength(text, this.subject, 3, out systemValue);
                case UnitType.Angle:
                    // Angle parsing is the only case that passes no units object.
                    return Numeric::Angle.Parse(text, out systemValue);
                case UnitType.Mass:
                    return Numeric::Mass.Parse(text, this.subject, out systemValue);
                case UnitType.System:
                    {
                        // Any exception from the expression parser, such as on malformed text,
                        // becomes a false result instead of leaving TryParse.
                        try
                        {
                            Numeric::ExpressionParser parser = new Numeric::ExpressionParser();
                            Numeric::Expression result = parser.Parse(text,
                                                                      null,
                                                                      global::System.Globalization.CultureInfo.CurrentCulture,
                                                                      false);
                            systemValue = result.Value;
                            return true;
                        }
                        catch (Exception)
                        {

                        }
                        // Reached only when parsing threw; TryGetHelper.Failed supplies both the
                        // out value and the return value.
                        return TryGetHelper.Failed(out systemValue);
                    }
                default:
                    return Numeric::Length.Parse(text, this.subject, out systemValue);
            }
        }

        /// <summary>
        /// For a System unit this gives "ConversionFactor: 1, Symbol: " with nothing after the
        /// colon.
        /// </summary>
        public override string ToString()
        {
            var getProperty = string.Format("ConversionFactor: {0}, Symbol: {1}", this.ConversionFactor, this.Symbol);
            return getProperty;
        }

        #region Private Fields

        /// <summary>
        /// The parameterless constructor leaves this null; only the System cases never read it.
        /// </summary>
        readonly Numeric::IUnits subject = null;
        readonly UnitType type = UnitType.System;

        #endregion
    }
}
