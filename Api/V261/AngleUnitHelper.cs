/*
 * Converts angle units in both directions between the internal AngularUnits enum and the public
 * AngleUnit enum through two extension methods, which ImperialUnits and MetricUnits call when
 * built from internal values and when reporting AngularUnits.
 */
namespace OblaLio.Api.V261
{
    using Numeric;
    using OblaLio.Api.V4;

    internal static class AngleUnitHelper
    {
        public static AngleUnit ToExternal(this AngularUnits type)
        {
            switch (type)
            {
                case AngularUnits.Degrees: return AngleUnit.Degrees;
                case AngularUnits.DegreesMinutes: return AngleUnit.DegreesMinutes;
                case AngularUnits.DegreesMinutesSeconds: return AngleUnit.DegreesMinutesSeconds;
                case AngularUnits.Radians: return AngleUnit.Radians;
            }
            // Reached by any value outside the four named cases, such as an integer cast to the
            // enum, so an unmapped unit ends in an exception rather than a default.
            throw Error.UnexpectedCase("Unknown angle unit.");
        }

        public static AngularUnits ToInternal(this AngleUnit unit)
        {
            switch (unit)
            {
                case AngleUnit.Degrees: return AngularUnits.Degrees;
                case AngleUnit.DegreesMinutes: return AngularUnits.DegreesMinutes;
                case AngleUnit.DegreesMinutesSeconds: return AngularUnits.DegreesMinutesSeconds;
                case AngleUnit.Radians: return AngularUnits.Radians;
            }
            // Same rule in the other direction: only the four named AngleUnit values map.
            throw Error.UnexpectedCase("Unknown angle unit.");
        }
    }
}
