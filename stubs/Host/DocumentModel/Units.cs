// Stand-in for the CAD application (host): plain units of a document (lengths in metres, angles in radians inside; factors give the display units).
using System;
using OblaLio.Numeric;

namespace OblaLio.Numeric
{
    public partial interface IUnits
    {
        bool IsMetric { get; }
        double LengthFactor { get; }
        double AngleFactor { get; }
        LengthProperties LengthProperties { get; }
        double MassFactor { get; }
        string MassSymbol { get; }
        ExtensibleEnum<Numeric.AngularUnits> AngularUnits { get; }
        Units CreateLocalCopy();
    }

    public partial class LengthProperties
    {
        public LengthProperties(LengthType type, string symbol, double minorTickInterval, int minorsInMajor)
        {
            Type = type;
            Symbol = symbol;
            MinorTickInterval = minorTickInterval;
            MinorsInMajor = minorsInMajor;
        }

        public string Symbol { get; set; }

        // The grid: the minor tick interval (metres) and the number of minor ticks in a major one.
        public double MinorTickInterval { get; set; }

        public int MinorsInMajor { get; set; }

        // The symbol of the unit raised to a power, e.g. "mm²" for an area.
        public string FormatSymbol(int power)
        {
            switch (power)
            {
                case 1: return Symbol;
                case 2: return Symbol + "\u00b2";
                case 3: return Symbol + "\u00b3";
                default: return Symbol + "^" + power;
            }
        }

        public LengthProperties CreateLocalCopy()
        {
            return new LengthProperties(Type, Symbol, MinorTickInterval, MinorsInMajor);
        }
    }

    public partial class Units : IUnits
    {
        readonly LengthProperties lengthProperties;
        readonly int power;

        Units(LengthProperties lengthProperties, ExtensibleEnum<Numeric.MassType> massType, ExtensibleEnum<Numeric.AngularUnits> angularUnits, double angleFactor, int power)
        {
            this.lengthProperties = lengthProperties;
            this.power = power;
            MassType = massType;
            AngularUnits = angularUnits;
            AngleFactor = angleFactor;
        }

        // Millimetres, kilograms and degrees, with a 1 mm grid of 10 minors to a major.
        public static Units CreateMetric()
        {
            return Create(Numeric.LengthType.Millimeters, Numeric.MassType.Kilograms, Numeric.AngularUnits.Degrees);
        }

        // Inches, pounds and degrees, with a 1/8 in grid of 8 minors to a major.
        public static Units CreateImperial()
        {
            return Create(Numeric.LengthType.Inches, Numeric.MassType.Pounds, Numeric.AngularUnits.Degrees);
        }

        // Units of the given kinds: metric lengths with a grid of one unit and 10 minors to a
        // major, imperial ones with a grid of 1/8 unit and 8 minors.
        public static Units Create(Numeric.LengthType length, Numeric.MassType mass, Numeric.AngularUnits angle)
        {
            double metres = LengthProperties.GetMetres(length);
            string symbol = LengthProperties.GetSymbol(length);
            LengthProperties grid = IsMetricLength(length) ? new LengthProperties(length, symbol, metres, 10) : new LengthProperties(length, symbol, metres / 8.0, 8);
            double angleFactor = angle == Numeric.AngularUnits.Radians ? Numeric.AngleFactor.Radians : Numeric.AngleFactor.Degrees;
            return new Units(grid, (ExtensibleEnum<Numeric.MassType>)mass, (ExtensibleEnum<Numeric.AngularUnits>)angle, angleFactor, 1);
        }

        static bool IsMetricLength(Numeric.LengthType length)
        {
            return length <= Numeric.LengthType.Kilometers;
        }

        public ExtensibleEnum<Numeric.MassType> MassType { get; set; }

        public ExtensibleEnum<Numeric.AngularUnits> AngularUnits { get; set; }

        // Metric or not, and the length factor, follow the length unit's kind.
        public bool IsMetric
        {
            get { return IsMetricLength(lengthProperties.Type); }
        }

        public double LengthFactor
        {
            get { return Math.Pow(1.0 / LengthProperties.GetMetres(lengthProperties.Type), power); }
        }

        public double AngleFactor { get; set; }

        public LengthProperties LengthProperties
        {
            get { return lengthProperties; }
        }

        public double MassFactor
        {
            get
            {
                switch (MassType.Value)
                {
                    case Numeric.MassType.Grams: return 1000.0;
                    case Numeric.MassType.Pounds: return 1.0 / 0.45359237;
                    case Numeric.MassType.Ounces: return 1.0 / 0.028349523125;
                    default: return 1.0;
                }
            }
        }

        public string MassSymbol
        {
            get
            {
                switch (MassType.Value)
                {
                    case Numeric.MassType.Grams: return "g";
                    case Numeric.MassType.Pounds: return "lb";
                    case Numeric.MassType.Ounces: return "oz";
                    default: return "kg";
                }
            }
        }

        // Units for areas and volumes: the length factor and symbol raised to the power.
        public Units Squared
        {
            get { return Raised(2); }
        }

        public Units Cubed
        {
            get { return Raised(3); }
        }

        Units Raised(int power)
        {
            return new Units(
                new LengthProperties(lengthProperties.Type, lengthProperties.FormatSymbol(power), Math.Pow(lengthProperties.MinorTickInterval, power), lengthProperties.MinorsInMajor),
                MassType, AngularUnits, AngleFactor, this.power * power);
        }

        public Units CreateLocalCopy()
        {
            return new Units(lengthProperties.CreateLocalCopy(), MassType, AngularUnits, AngleFactor, power);
        }
    }
}

namespace OblaLio
{
    public interface IDocumentUnits
    {
        Units Units { get; set; }
        Units AlternateUnits { get; set; }
    }

    // A new document works in metric units, with imperial ones as the alternate.
    public class DocumentUnits : IDocumentUnits
    {
        public DocumentUnits()
        {
            Units = Units.CreateMetric();
            AlternateUnits = Units.CreateImperial();
        }

        public Units Units { get; set; }

        public Units AlternateUnits { get; set; }
    }

    public static class DocumentUnitHelper
    {
        public static IDocumentUnits GetDocumentUnits(IEvalContext context)
        {
            return ((Document)context.Document).Units;
        }

        // The units an object is shown in: those of the drawing sheet it lies on when that sheet
        // overrides the document's units, otherwise the document's.
        public static Units GetUnits(IEvaluation subject)
        {
            Drawing.DrawingSheet sheet = FindOverridingSheet(subject);
            return sheet != null ? sheet.Units.Units : GetDocumentUnits(subject.Context).Units;
        }

        public static Units GetAlternateUnits(IEvaluation subject)
        {
            Drawing.DrawingSheet sheet = FindOverridingSheet(subject);
            return sheet != null ? sheet.Units.AlternateUnits : GetDocumentUnits(subject.Context).AlternateUnits;
        }

        // Whether a drawing sheet has units of its own; null for objects that cannot have any.
        public static bool? HasIndependentOverrideUnits(IEvaluation subject)
        {
            var sheet = Occurrence.GetMaster(subject) as Drawing.DrawingSheet;
            if (sheet == null)
                return null;
            return sheet.OverridesDocumentUnits;
        }

        // Applies units: a drawing sheet takes them as its own when it overrides the document's
        // units, anything else sets the document's units. A null alternate keeps the current one.
        public static void SetUnits(IEvaluation subject, Units units, Units alternateUnits, bool overridesDocumentUnits)
        {
            var sheet = Occurrence.GetMaster(subject) as Drawing.DrawingSheet;
            IDocumentUnits target;
            if (sheet != null)
            {
                sheet.OverridesDocumentUnits = overridesDocumentUnits;
                if (!overridesDocumentUnits)
                    return;
                target = sheet.Units;
            }
            else
            {
                target = GetDocumentUnits(subject.Context);
            }
            target.Units = units;
            if (alternateUnits != null)
                target.AlternateUnits = alternateUnits;
            ((Evaluation)Occurrence.GetMaster(subject)).Changed();
        }

        static Drawing.DrawingSheet FindOverridingSheet(IEvaluation subject)
        {
            for (IEvaluation current = Occurrence.GetMaster(subject); current != null; current = current.Parent)
            {
                var sheet = current as Drawing.DrawingSheet;
                if (sheet != null)
                    return sheet.OverridesDocumentUnits ? sheet : null;
            }
            return null;
        }
    }
}
