// Stand-in for the CAD application (host): the kinds of length units and the mass kind of units, the user's default units for new documents, values of extensible enumerations, the update state of any object and the part-manager question about file names.
using System;
using OblaLio.Numeric;

namespace OblaLio
{
    // A value of an enumeration that add-ins may extend; the stand-in holds values of the
    // enumeration itself.
    public struct ExtensibleEnum<T> where T : struct
    {
        readonly T value;

        ExtensibleEnum(T value)
        {
            this.value = value;
        }

        public T Value
        {
            get { return value; }
        }

        public static explicit operator ExtensibleEnum<T>(T value)
        {
            return new ExtensibleEnum<T>(value);
        }
    }

    // Units as an object shows them: what the API's units stand for and what the units command
    // starts from. Every IUnits is one.
    public interface IObjectUnits
    {
    }

    public sealed partial class UserSettings
    {
        IUnits defaultUnits = Units.CreateMetric();
        IUnits defaultAlternateUnits = Units.CreateImperial();

        // The units new documents get, and their alternate units: metric with imperial as the
        // alternate until the user sets others.
        public IUnits DefaultUnits
        {
            get { return defaultUnits; }
            set
            {
                defaultUnits = value;
                OnSettingChanged("DefaultUnits");
            }
        }

        public IUnits DefaultAlternateUnits
        {
            get { return defaultAlternateUnits; }
            set
            {
                defaultAlternateUnits = value;
                OnSettingChanged("DefaultAlternateUnits");
            }
        }
    }

    public static partial class FileName
    {
        // Whether the path has characters that only the part manager's import reads: any outside
        // printable ASCII.
        public static bool DoesFileRequiresPartManagerImport(string path)
        {
            if (path == null)
                return false;
            foreach (char c in path)
            {
                if (c < ' ' || c > '~')
                    return true;
            }
            return false;
        }
    }

    public static class EvaluationUpdateState
    {
        // The update state of an object is its definition's: it moves on with each change.
        extension(IEvaluation subject)
        {
            public Modeler.ObjectId UpdateState
            {
                get { return subject.Definition.UpdateState; }
            }
        }
    }
}

namespace OblaLio.Numeric
{
    public partial interface IUnits : IObjectUnits
    {
        ExtensibleEnum<MassType> MassType { get; }
    }

    public partial class LengthProperties
    {
        public LengthType Type { get; set; }

        public static string GetSymbol(LengthType type)
        {
            switch (type)
            {
                case LengthType.Meters: return "m";
                case LengthType.Centimeters: return "cm";
                case LengthType.Millimeters: return "mm";
                case LengthType.Micrometers: return "µm";
                case LengthType.Nanometers: return "nm";
                case LengthType.Kilometers: return "km";
                case LengthType.Inches: return "in";
                case LengthType.Feet: case LengthType.FeetAndInches: return "ft";
                case LengthType.Miles: return "mi";
                case LengthType.Mils: return "mil";
                default: throw new ArgumentOutOfRangeException("type");
            }
        }

        // Metres in one unit of the kind.
        internal static double GetMetres(LengthType type)
        {
            switch (type)
            {
                case LengthType.Meters: return 1.0;
                case LengthType.Centimeters: return 0.01;
                case LengthType.Millimeters: return 0.001;
                case LengthType.Micrometers: return 1e-6;
                case LengthType.Nanometers: return 1e-9;
                case LengthType.Kilometers: return 1000.0;
                case LengthType.Inches: return 0.0254;
                case LengthType.Feet: case LengthType.FeetAndInches: return 0.3048;
                case LengthType.Miles: return 1609.344;
                case LengthType.Mils: return 0.0000254;
                default: throw new ArgumentOutOfRangeException("type");
            }
        }
    }

    // The angle factors (from radians, the system unit) of the angle units.
    public static class AngleFactor
    {
        public const double Degrees = 180.0 / Math.PI;
        public const double Radians = 1.0;
    }
}
