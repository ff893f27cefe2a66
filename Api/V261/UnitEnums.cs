namespace OblaLio.Api.V261
{
    /// <summary>
    /// The kind of a units system.
    /// </summary>
    public enum UnitsSystemType
    {
        Metric,
        Imperial
    }

    /// <summary>
    /// Metric length units.
    /// </summary>
    public enum MetricLengthUnit
    {
        Meters,
        Centimeters,
        Millimeters,
        Micrometers,
        Nanometers,
        Kilometers
    }

    /// <summary>
    /// Metric mass units.
    /// </summary>
    public enum MetricMassUnit
    {
        Kilograms,
        Grams
    }

    /// <summary>
    /// Imperial length units.
    /// </summary>
    public enum ImperialLengthUnit
    {
        Inches,
        Feet,
        FeetAndInches,
        Miles,
        Mils
    }

    /// <summary>
    /// Imperial mass units.
    /// </summary>
    public enum ImperialMassUnit
    {
        Pounds,
        Ounces
    }

    /// <summary>
    /// Angle units.
    /// </summary>
    public enum AngleUnit
    {
        Degrees,
        DegreesMinutes,
        DegreesMinutesSeconds,
        Radians
    }
}
