using System;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    using LengthType = OblaLio.Numeric.LengthType;

    /// <summary>
    /// The form of an exported STL file.
    /// </summary>
    public enum StlExportFormat
    {
        /// <summary>Text.</summary>
        Text,
        /// <summary>Binary.</summary>
        Binary
    }

    /// <summary>
    /// How exported STL data is divided into files.
    /// </summary>
    public enum StlFileGranularity
    {
        /// <summary>One file for everything.</summary>
        SingleFile,
        /// <summary>One file per part.</summary>
        FilePerPart,
        /// <summary>One file per body.</summary>
        FilePerBody
    }

    /// <summary>
    /// The version an exported file is written in.
    /// </summary>
    public enum ParasolidVersion
    {
        /// <summary>Version 23.</summary>
        V23
    }

    /// <summary>
    /// The version an exported file is written in.
    /// </summary>
    public enum CatiaVersion
    {
        /// <summary>Version 23.</summary>
        V23
    }

    /// <summary>
    /// The units an exported file is written in.
    /// </summary>
    public enum AcisUnits
    {
        /// <summary>Meters.</summary>
        Meters
    }

    internal static class ParasolidVersionHelper
    {
        public static ParasolidVersion ToExternal(int version)
        {
            switch (version)
            {
                case 23: return ParasolidVersion.V23;
            }
            throw Error.UnexpectedCase("Unknown export version.");
        }

        public static int ToInternal(ParasolidVersion version)
        {
            switch (version)
            {
                case ParasolidVersion.V23: return 23;
            }
            throw Error.UnexpectedCase("Unknown export version.");
        }
    }

    internal static class CatiaVersionHelper
    {
        public static CatiaVersion ToExternal(int version)
        {
            switch (version)
            {
                case 23: return CatiaVersion.V23;
            }
            throw Error.UnexpectedCase("Unknown export version.");
        }

        public static int ToInternal(CatiaVersion version)
        {
            switch (version)
            {
                case CatiaVersion.V23: return 23;
            }
            throw Error.UnexpectedCase("Unknown export version.");
        }
    }

    internal static class AcisUnitsHelper
    {
        public static AcisUnits ToExternal(LengthType units)
        {
            switch (units)
            {
                case LengthType.Meters: return AcisUnits.Meters;
            }
            throw Error.UnexpectedCase("Unknown export units.");
        }

        public static LengthType ToInternal(AcisUnits units)
        {
            switch (units)
            {
                case AcisUnits.Meters: return LengthType.Meters;
            }
            throw Error.UnexpectedCase("Unknown export units.");
        }
    }

    internal static class MergeBeamsHelper
    {
        public static WorkbenchExportOptions.MergeBeamOptions ToExternal(OblaLio.MergeBeams merge)
        {
            switch (merge)
            {
                case OblaLio.MergeBeams.None: return WorkbenchExportOptions.MergeBeamOptions.NoMerge;
                case OblaLio.MergeBeams.ConnectedWithSameProfile: return WorkbenchExportOptions.MergeBeamOptions.MergeConnectedWithSameProfile;
                case OblaLio.MergeBeams.WithSameProfile: return WorkbenchExportOptions.MergeBeamOptions.MergeWithSameProfile;
            }
            throw Error.UnexpectedCase("Unknown beam merging.");
        }

        public static OblaLio.MergeBeams ToInternal(WorkbenchExportOptions.MergeBeamOptions merge)
        {
            switch (merge)
            {
                case WorkbenchExportOptions.MergeBeamOptions.NoMerge: return OblaLio.MergeBeams.None;
                case WorkbenchExportOptions.MergeBeamOptions.MergeConnectedWithSameProfile: return OblaLio.MergeBeams.ConnectedWithSameProfile;
                case WorkbenchExportOptions.MergeBeamOptions.MergeWithSameProfile: return OblaLio.MergeBeams.WithSameProfile;
            }
            throw Error.UnexpectedCase("Unknown beam merging.");
        }
    }
}
