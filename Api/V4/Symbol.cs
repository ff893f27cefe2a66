using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Drawing symbol characters. Most sit in the Unicode private use range at 0xF0xx, so they only
    /// show with a font that maps them.
    /// </summary>
    public enum Symbol
    {
        Straightness = 0xF061,
        Flatness = 0xF062,
        Circularity = 0xF064,
        Cylindricity = 0xF065,
        ProfileOfLine = 0xF067,
        ProfileOfSurface = 0xF068,
        Angularity = 0xF069,
        Perpendicularity = 0xF06A,
        Parallelism = 0xF06B,
        Position = 0xF06E,
        Concentricity = 0xF06F,
        Symmetry = 0xF071,
        CircularRunout = 0xF075,
        TotalRunout = 0xF076,
        MaximumMaterialCondition = 0xF06D,
        LeastMaterialCondition = 0xF06C,
        ProjectedToleranceZone = 0xF070,
        FreeState = 0xF066,
        TangentPlane = 0xF074,
        Diameter = 0xF077,
        /// <summary>
        /// Radius, NumberOfPlaces, Plus and Minus are plain ASCII letters and signs.
        /// </summary>
        Radius = 'R',
        StatisticalTolerance = 0xF03D,
        Between = 0xF029,
        ConicalTaper = 0xF040,
        Slope = 0xF023,
        Counterbore = 0xF024,
        Countersink = 0xF025,
        Depth = 0xF05E,
        Square = 0xF026,
        NumberOfPlaces = 'X',
        Plus = '+',
        Minus = '-',
        /// <summary>
        /// PlusMinus and Degrees are the Latin-1 signs ± and °.
        /// </summary>
        PlusMinus = 0xB1,
        Degrees = 0xB0,
        Unilateral = 0xF0DE,
        RegardlessOfFeatureSize = 0xF0DF,
    }
}
