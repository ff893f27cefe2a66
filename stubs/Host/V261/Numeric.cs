// Stand-in for the CAD application: formatting and parsing of masses, and the parser of plain number expressions.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace OblaLio.Numeric
{
    public static class Mass
    {
        // The mass in the display units (system masses are kilograms), followed by their symbol.
        public static string FormatMass(double systemMass, IUnits units)
        {
            if (units == null)
                throw new ArgumentNullException("units");
            return (systemMass * units.MassFactor).ToString("0.######", CultureInfo.InvariantCulture) + units.MassSymbol;
        }

        // A number, optionally followed by kg, g, lb or oz; without a unit the number is in the
        // display units.
        public static bool Parse(string text, IUnits units, out double systemMass)
        {
            systemMass = 0;
            if (units == null || text == null)
                return false;
            double value;
            string rest;
            if (!Length.TrySplit(text, out value, out rest))
                return false;
            double kilogramsPerUnit;
            switch (rest)
            {
                case "": kilogramsPerUnit = 1.0 / units.MassFactor; break;
                case "kg": kilogramsPerUnit = 1.0; break;
                case "g": kilogramsPerUnit = 0.001; break;
                case "lb": kilogramsPerUnit = 0.45359237; break;
                case "oz": kilogramsPerUnit = 0.028349523125; break;
                default: return false;
            }
            systemMass = value * kilogramsPerUnit;
            return true;
        }
    }

    public class Expression
    {
        public Expression(string text, double value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; private set; }

        public double Value { get; private set; }
    }

    // Parses arithmetic: numbers in the given culture, named parameters, + - * / ^ and
    // parentheses. Throws FormatException on text it cannot read.
    public class ExpressionParser
    {
        string text;
        int position;
        IDictionary<string, double> parameters;
        CultureInfo culture;

        public Expression Parse(string text, IDictionary<string, double> parameters, CultureInfo culture, bool allowEmpty)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            this.text = text;
            this.position = 0;
            this.parameters = parameters;
            this.culture = culture ?? CultureInfo.InvariantCulture;
            if (allowEmpty && text.Trim().Length == 0)
                return new Expression(text, 0);
            double value = ParseSum();
            SkipSpaces();
            if (position != text.Length)
                throw new FormatException("Unexpected text at " + position + ".");
            return new Expression(text, value);
        }

        double ParseSum()
        {
            double value = ParseProduct();
            while (true)
            {
                if (Take('+'))
                    value += ParseProduct();
                else if (Take('-'))
                    value -= ParseProduct();
                else
                    return value;
            }
        }

        double ParseProduct()
        {
            double value = ParsePower();
            while (true)
            {
                if (Take('*'))
                    value *= ParsePower();
                else if (Take('/'))
                    value /= ParsePower();
                else
                    return value;
            }
        }

        double ParsePower()
        {
            double value = ParseUnary();
            return Take('^') ? Math.Pow(value, ParsePower()) : value;
        }

        double ParseUnary()
        {
            if (Take('-'))
                return -ParseUnary();
            if (Take('+'))
                return ParseUnary();
            if (Take('('))
            {
                double value = ParseSum();
                if (!Take(')'))
                    throw new FormatException("Missing ).");
                return value;
            }
            SkipSpaces();
            int start = position;
            if (position < text.Length && (char.IsLetter(text[position]) || text[position] == '_'))
            {
                while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '_'))
                    position++;
                string name = text.Substring(start, position - start);
                double parameter;
                if (parameters == null || !parameters.TryGetValue(name, out parameter))
                    throw new FormatException("Unknown name " + name + ".");
                return parameter;
            }
            string separator = culture.NumberFormat.NumberDecimalSeparator;
            while (position < text.Length && (char.IsDigit(text[position]) || string.CompareOrdinal(text, position, separator, 0, separator.Length) == 0))
                position += char.IsDigit(text[position]) ? 1 : separator.Length;
            if (position < text.Length && (text[position] == 'e' || text[position] == 'E') && position > start)
            {
                int mark = position++;
                if (position < text.Length && (text[position] == '+' || text[position] == '-'))
                    position++;
                if (position < text.Length && char.IsDigit(text[position]))
                    while (position < text.Length && char.IsDigit(text[position]))
                        position++;
                else
                    position = mark;
            }
            double number;
            if (!double.TryParse(text.Substring(start, position - start), NumberStyles.Float, culture, out number))
                throw new FormatException("Expected a number at " + start + ".");
            return number;
        }

        bool Take(char symbol)
        {
            SkipSpaces();
            if (position < text.Length && text[position] == symbol)
            {
                position++;
                return true;
            }
            return false;
        }

        void SkipSpaces()
        {
            while (position < text.Length && char.IsWhiteSpace(text[position]))
                position++;
        }
    }
}
