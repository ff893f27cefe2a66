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

        public static double ToRadians(this double degrees)
        {
            return degrees * Math.PI / 180.0;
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

        public enum FormatOptions
        {
            // Shows the size of the value, without its sign.
            Default,
            DefaultAllowNegative
        }

        // The length in the display units with the display switches the application offers. The
        // stand-in shows decimals only (no fractions) in the units it is given (no alternate
        // units): the given number of decimals, or up to six with trailing zeros dropped; the
        // symbol when asked; a plus sign on positive values when asked.
        public static string Format(double systemLength, IUnits units, FormatOptions options, bool useAlternateUnits, bool showSymbol, int? decimals, bool trimZeros, bool useFractions, bool forceSign)
        {
            if (units == null)
                throw new ArgumentNullException("units");
            double value = systemLength * units.LengthFactor;
            if (options == FormatOptions.Default)
                value = Math.Abs(value);
            int places = decimals ?? 6;
            string format = "0." + new string(trimZeros ? '#' : '0', places);
            string text = value.ToString(places == 0 ? "0" : format, CultureInfo.InvariantCulture);
            if (forceSign && value > 0)
                text = "+" + text;
            return showSymbol ? text + units.LengthProperties.Symbol : text;
        }

        // A length raised to a power (an area for 2, a volume for 3): a number, optionally
        // followed by the display unit's symbol raised to that power.
        public static bool ParsePowerofLength(string text, IUnits units, int power, out double systemValue)
        {
            systemValue = 0;
            if (units == null || text == null)
                return false;
            double value;
            string rest;
            if (!TrySplit(text, out value, out rest))
                return false;
            if (rest != "" && rest != units.LengthProperties.FormatSymbol(power))
                return false;
            systemValue = value / Math.Pow(units.LengthFactor, power);
            return true;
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

        public static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static string GetSymbol(AngularUnits units)
        {
            return units == AngularUnits.Radians ? "rad" : "°";
        }

        // The angle in the display units, followed by their symbol.
        public static string Format(double systemAngle, IUnits units)
        {
            if (units == null)
                throw new ArgumentNullException("units");
            return (systemAngle * units.AngleFactor).ToString("0.######", CultureInfo.InvariantCulture) + GetSymbol(units.AngularUnits.Value);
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
