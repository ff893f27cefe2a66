// Stand-in for the CAD application (host): plain units of a document (lengths in metres, angles in radians inside; factors give the display units).
using System;

namespace OblaLio
{
    public interface IUnits
    {
        bool IsMetric { get; }
        double LengthFactor { get; }
        double AngleFactor { get; }
        LengthProperties LengthProperties { get; }
        double MassFactor { get; }
        string MassSymbol { get; }
        Numeric.AngularUnits? AngularUnits { get; }
        Units CreateLocalCopy();
    }

    public class LengthProperties
    {
        public LengthProperties(string symbol, double minorTickInterval, int minorsInMajor)
        {
            Symbol = symbol;
            MinorTickInterval = minorTickInterval;
            MinorsInMajor = minorsInMajor;
        }

        public string Symbol { get; private set; }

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
            return new LengthProperties(Symbol, MinorTickInterval, MinorsInMajor);
        }
    }

    public class Units : IUnits
    {
        readonly bool isMetric;
        readonly double lengthFactor;
        readonly double angleFactor;
        readonly LengthProperties lengthProperties;

        public Units(bool isMetric, double lengthFactor, double angleFactor, LengthProperties lengthProperties)
        {
            this.isMetric = isMetric;
            this.lengthFactor = lengthFactor;
            this.angleFactor = angleFactor;
            this.lengthProperties = lengthProperties;
        }

        // Millimetres and degrees, with a 1 mm grid of 10 minors to a major.
        public static Units CreateMetric()
        {
            return new Units(true, 1000.0, 180.0 / Math.PI, new LengthProperties("mm", 0.001, 10));
        }

        // Inches and degrees, with a 1/8 in grid of 8 minors to a major.
        public static Units CreateImperial()
        {
            return new Units(false, 1.0 / 0.0254, 180.0 / Math.PI, new LengthProperties("in", 0.0254 / 8.0, 8));
        }

        // Units of the given kinds: metric lengths with a grid of one unit and 10 minors to a
        // major, imperial ones with a grid of 1/8 unit and 8 minors.
        public static Units Create(Numeric.LengthType length, Numeric.MassType mass, Numeric.AngularUnits angle)
        {
            double metres;
            string symbol;
            switch (length)
            {
                case Numeric.LengthType.Meters: metres = 1.0; symbol = "m"; break;
                case Numeric.LengthType.Centimeters: metres = 0.01; symbol = "cm"; break;
                case Numeric.LengthType.Millimeters: metres = 0.001; symbol = "mm"; break;
                case Numeric.LengthType.Micrometers: metres = 1e-6; symbol = "µm"; break;
                case Numeric.LengthType.Nanometers: metres = 1e-9; symbol = "nm"; break;
                case Numeric.LengthType.Kilometers: metres = 1000.0; symbol = "km"; break;
                case Numeric.LengthType.Inches: metres = 0.0254; symbol = "in"; break;
                case Numeric.LengthType.Feet: case Numeric.LengthType.FeetAndInches: metres = 0.3048; symbol = "ft"; break;
                case Numeric.LengthType.Miles: metres = 1609.344; symbol = "mi"; break;
                case Numeric.LengthType.Mils: metres = 0.0000254; symbol = "mil"; break;
                default: throw new ArgumentOutOfRangeException("length");
            }
            bool isMetric = length <= Numeric.LengthType.Kilometers;
            double angleFactor = angle == Numeric.AngularUnits.Radians ? 1.0 : 180.0 / Math.PI;
            LengthProperties grid = isMetric ? new LengthProperties(symbol, metres, 10) : new LengthProperties(symbol, metres / 8.0, 8);
            return new Units(isMetric, 1.0 / metres, angleFactor, grid) { LengthType = length, MassType = mass, AngularUnits = angle };
        }

        // The kinds of unit, for units made from them; null for units made from factors.
        public Numeric.LengthType? LengthType { get; private set; }

        public Numeric.MassType? MassType { get; private set; }

        public Numeric.AngularUnits? AngularUnits { get; private set; }

        public bool IsMetric
        {
            get { return isMetric; }
        }

        public double LengthFactor
        {
            get { return lengthFactor; }
        }

        public double AngleFactor
        {
            get { return angleFactor; }
        }

        public LengthProperties LengthProperties
        {
            get { return lengthProperties; }
        }

        // Masses in the mass kind given, or, for units made from factors, in kilograms when metric
        // and pounds otherwise.
        public double MassFactor
        {
            get
            {
                switch (MassType ?? (isMetric ? Numeric.MassType.Kilograms : Numeric.MassType.Pounds))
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
                switch (MassType ?? (isMetric ? Numeric.MassType.Kilograms : Numeric.MassType.Pounds))
                {
                    case Numeric.MassType.Grams: return "g";
                    case Numeric.MassType.Pounds: return "lb";
                    case Numeric.MassType.Ounces: return "oz";
                    default: return "kg";
                }
            }
        }

        // The angle kind given, or, for units made from factors, the one their angle factor shows.
        Numeric.AngularUnits? IUnits.AngularUnits
        {
            get { return AngularUnits ?? (angleFactor == 1.0 ? Numeric.AngularUnits.Radians : Numeric.AngularUnits.Degrees); }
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
            return new Units(isMetric, Math.Pow(lengthFactor, power), angleFactor,
                new LengthProperties(lengthProperties.FormatSymbol(power), Math.Pow(lengthProperties.MinorTickInterval, power), lengthProperties.MinorsInMajor))
                { LengthType = LengthType, MassType = MassType, AngularUnits = AngularUnits };
        }

        public Units CreateLocalCopy()
        {
            return new Units(isMetric, lengthFactor, angleFactor,
                new LengthProperties(lengthProperties.Symbol, lengthProperties.MinorTickInterval, lengthProperties.MinorsInMajor))
                { LengthType = LengthType, MassType = MassType, AngularUnits = AngularUnits };
        }
    }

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
