// Stand-in for the CAD application (host): plain formatting and parsing of lengths and angles between system values (metres, radians) and display text.
using System;
using System.Globalization;

namespace OblaLio.Numeric
{
    // The units a length, a mass or an angle is shown in.
    public enum LengthType
    {
        Meters,
        Centimeters,
        Millimeters,
        Micrometers,
        Nanometers,
        Kilometers,
        Inches,
        Feet,
        FeetAndInches,
        Miles,
        Mils
    }

    public enum MassType
    {
        Kilograms,
        Grams,
        Pounds,
        Ounces
    }

    public enum AngularUnits
    {
        Degrees,
        DegreesMinutes,
        DegreesMinutesSeconds,
        Radians
    }

    public static class AngleExtensions
    {
        public static double ToDegrees(this double radians)
        {
            return radians * 180.0 / Math.PI;
        }
    }

    public static class Length
    {
        // The length in the display units, followed by their symbol, e.g. "12.5mm".
        public static string Format(double systemLength, IUnits units)
        {
            if (units == null)
                throw new ArgumentNullException("units");
            return (systemLength * units.LengthFactor).ToString("0.######", CultureInfo.InvariantCulture) + units.LengthProperties.Symbol;
        }

        // A number, optionally followed by a unit (m, cm, mm, in or ", ft or '); without a unit
        // the number is in the display units.
        public static bool Parse(string text, IUnits units, out double systemLength)
        {
            systemLength = 0;
            if (units == null || text == null)
                return false;
            string rest;
            double value;
            if (!TrySplit(text, out value, out rest))
                return false;
            double metresPerUnit;
            switch (rest)
            {
                case "": metresPerUnit = 1.0 / units.LengthFactor; break;
                case "m": metresPerUnit = 1.0; break;
                case "cm": metresPerUnit = 0.01; break;
                case "mm": metresPerUnit = 0.001; break;
                case "in": case "\"": metresPerUnit = 0.0254; break;
                case "ft": case "'": metresPerUnit = 0.3048; break;
                default:
                    if (rest != units.LengthProperties.Symbol)
                        return false;
                    metresPerUnit = 1.0 / units.LengthFactor;
                    break;
            }
            systemLength = value * metresPerUnit;
            return true;
        }

        // Splits "12.5 mm" into 12.5 and "mm".
        internal static bool TrySplit(string text, out double value, out string rest)
        {
            value = 0;
            rest = "";
            string trimmed = text.Trim();
            int end = 0;
            while (end < trimmed.Length && ("+-.eE".IndexOf(trimmed[end]) >= 0 || char.IsDigit(trimmed[end])))
            {
                // An "e" only belongs to the number when a digit or sign follows it.
                if ((trimmed[end] == 'e' || trimmed[end] == 'E')
                    && !(end + 1 < trimmed.Length && (char.IsDigit(trimmed[end + 1]) || trimmed[end + 1] == '-' || trimmed[end + 1] == '+')))
                    break;
                end++;
            }
            if (!double.TryParse(trimmed.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return false;
            rest = trimmed.Substring(end).Trim();
            return true;
        }
    }

    public static class Angle
    {
        public static double ToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        // The angle in the display units (degrees), followed by the degree sign.
        public static string Format(double systemAngle, IUnits units)
        {
            if (units == null)
                throw new ArgumentNullException("units");
            return (systemAngle * units.AngleFactor).ToString("0.######", CultureInfo.InvariantCulture) + "°";
        }

        // A number in degrees, optionally followed by "°" or "deg"; "rad" marks radians.
        public static bool Parse(string text, out double systemAngle)
        {
            systemAngle = 0;
            if (text == null)
                return false;
            double value;
            string rest;
            if (!Length.TrySplit(text, out value, out rest))
                return false;
            switch (rest)
            {
                case "": case "°": case "deg": systemAngle = value * Math.PI / 180.0; return true;
                case "rad": systemAngle = value; return true;
                default: return false;
            }
        }
    }
}
