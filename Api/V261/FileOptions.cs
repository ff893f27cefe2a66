/*
 * Publishes the export settings of several file formats as option objects that are copied to and
 * from a shared UserSettings store. Each option class pairs public auto-properties with nested
 * static setting classes, each holding a settings key name plus a GetValue and SetValue accessor.
 * The constructor taking UserSettings reads every value through GetValue, and Apply writes them
 * back through SetValue in the order the properties are declared. The parameterless constructors
 * instead call OptionsHelper.SetDefaults, and every property carries a DefaultValue attribute. The
 * static Changed events keep no handlers themselves but register a wrapped handler with
 * OptionsStatic.Instance under a setting key. The helpers at the end map public enums to stored
 * values: the version, units and beam helpers throw on unknown input, while the STL granularity
 * helper falls back to SingleFile.
 */
using System;
using System.ComponentModel;
using OblaLio.Geometry;
using LengthType = OblaLio.Numeric.LengthType;
namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    /// <summary>
    /// Four mesh settings for one export format. Of the four setting accessors, only those for
    /// Deviation, Angle and AspectRatio range-check in SetValue, so out-of-range values are caught
    /// when Apply runs, not when a property is assigned. MaxEdgeLength passes through unchecked.
    /// </summary>
    public class FmdExportOptions : RemoteObject
    {
        static class DeviationSetting
        {
            /// <summary>
            /// Key under which the Changed event registers handlers with OptionsStatic; the text
            /// spells out the same path that GetValue and SetValue read and write.
            /// </summary>
            public const string Name = "FileSettings.Fmd.Deviation";

            public static double GetValue(UserSettings settings)
            {
                // Returned exactly as stored, with no unit conversion, unlike the angle accessor
                // below.
                return settings.FileSettings.Fmd.Deviation;
            }

            public static void SetValue(UserSettings settings, double value)
            {
                // A negative CompareLength result means the value lies below the lower bound of
                // 3e-05. The check runs before the assignment, so a rejected value leaves the
                // stored deviation unchanged.
                if (OblaLio.Geometry.Accuracy.CompareLength(value, 3e-05) < 0)
                {
                    throw new ArgumentException(string.Format("Deviation out of range. The minimum value is {0}", 3e-05));
                }
                // The upper bound is 0.002; the property default of 0.00075 falls inside the
                // accepted range from 3e-05 to 0.002.
                if (OblaLio.Geometry.Accuracy.CompareLength(value, 0.002) > 0)
                {
                    throw new ArgumentException(string.Format("Deviation out of range. The maximum value is {0}", 0.002));
                }
                // Reached only when both bounds pass, so the store never receives a rejected
                // deviation through this path.
                settings.FileSettings.Fmd.Deviation = value;
            }
        }
        /// <summary>
        /// The public value is in radians while the store keeps degrees. GetValue converts with
        /// ToRadians and SetValue converts back with ToDegrees, and the bounds are checked against
        /// the radian value.
        /// </summary>
        static class AngleSetting
        {
            public const string Name = "FileSettings.Fmd.Angle";

            public static double GetValue(UserSettings settings)
            {
                // Example: a stored 8 degrees reads as 0.13962634015954636 radians, which is
                // exactly the DefaultValue given to the Angle property below.
                return OblaLio.Numeric.Angle.ToRadians(settings.FileSettings.Fmd.Angle);
            }

            public static void SetValue(UserSettings settings, double value)
            {
                // The lower bound is 5/100 = 0.05 degrees, converted to radians, about 0.000873,
                // because the incoming value is already in radians.
                if (OblaLio.Geometry.Accuracy.CompareAngle(value, OblaLio.Numeric.Angle.ToRadians(5.0 / 100.0)) < 0)
                {
                    throw new ArgumentException(string.Format("Angle out of range. The minimum value is {0}", OblaLio.Numeric.Angle.ToRadians(5.0 / 100.0)));
                }
                // The upper bound is 30 degrees, about 0.5236 radians. A value of 1.0 radian is
                // rejected here and nothing is stored.
                if (OblaLio.Geometry.Accuracy.CompareAngle(value, OblaLio.Numeric.Angle.ToRadians(30.0)) > 0)
                {
                    throw new ArgumentException(string.Format("Angle out of range. The maximum value is {0}", OblaLio.Numeric.Angle.ToRadians(30.0)));
                }
                // Stored back in degrees, so a later GetValue returns the same radian value, up to
                // floating-point rounding.
                settings.FileSettings.Fmd.Angle = OblaLio.Numeric.Angle.ToDegrees(value);
            }
        }
        /// <summary>
        /// The sign of the ratio is kept and stored as given. Valid values are -10 to -1 and 1 to
        /// 10; the property default is -3.
        /// </summary>
        static class AspectRatioSetting
        {
            public const string Name = "FileSettings.Fmd.AspectRatio";

            public static int GetValue(UserSettings settings)
            {
                return settings.FileSettings.Fmd.AspectRatio;
            }

            public static void SetValue(UserSettings settings, int value)
            {
                // Zero is rejected first, with its own message, before the magnitude test.
                if (value == 0)
                {
                    throw new ArgumentException("AspectRatio out of range. It must be a positive or negative integer");
                }
                // Example: 11 and -11 are both rejected, while -10 and 10 pass. For int.MinValue,
                // Math.Abs throws an OverflowException of its own before this comparison runs.
                if (Math.Abs(value) > 10)
                {
                    throw new ArgumentException("AspectRatio out of range. It must be between -10 and 10 inclusive, and nonzero.");
                }
                settings.FileSettings.Fmd.AspectRatio = value;
            }
        }
        /// <summary>
        /// Unlike the other Fmd accessors, this one applies no range check.
        /// </summary>
        static class MaxEdgeLengthSetting
        {
            public const string Name = "FileSettings.Fmd.MaxEdgeLength";

            public static double GetValue(UserSettings settings)
            {
                return settings.FileSettings.Fmd.MaxEdgeLength;
            }

            public static void SetValue(UserSettings settings, double value)
            {
                // Any double is written as given, including zero or a negative value.
                settings.FileSettings.Fmd.MaxEdgeLength = value;
            }
        }

        /// <summary>
        /// This default lies within the accepted deviation range enforced by
        /// DeviationSetting.SetValue.
        /// </summary>
        [DefaultValue(0.00075)]
        public double Deviation { get; set; }
        /// <summary>
        /// Static event, so subscriptions belong to the type and not to one options object. Each
        /// handler is wrapped in an EventHandlerShim and registered with OptionsStatic.Instance
        /// under the deviation key.
        /// </summary>
        public static event EventHandler<EventArgs> DeviationChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(DeviationSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            // Removal wraps the same handler in a freshly built shim and passes it with the same
            // key as the add accessor.
            remove { OptionsStatic.Instance.Remove_SettingChanged(DeviationSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// This is 8 degrees expressed in radians, within the accepted 0.05 to 30 degree range.
        /// </summary>
        [DefaultValue(0.13962634015954636)]
        public double Angle { get; set; }
        public static event EventHandler<EventArgs> AngleChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(AngleSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(AngleSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// The negative default is accepted, because SetValue only rejects zero and magnitudes
        /// above 10.
        /// </summary>
        [DefaultValue(-3)]
        public int AspectRatio { get; set; }
        public static event EventHandler<EventArgs> AspectRatioChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(AspectRatioSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(AspectRatioSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Zero passes straight through to the store, because the max edge length accessor does not
        /// check its value.
        /// </summary>
        [DefaultValue(0)]
        public double MaxEdgeLength { get; set; }
        public static event EventHandler<EventArgs> MaxEdgeLengthChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(MaxEdgeLengthSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(MaxEdgeLengthSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Reads nothing from the store. Defaults are not range-checked until Apply is called.
        /// </summary>
        internal FmdExportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        /// <summary>
        /// Copies the current stored values. GetValue performs no checks, so an out-of-range stored
        /// value appears here unchanged and is rejected only if Apply later writes it back.
        /// </summary>
        internal FmdExportOptions(UserSettings settings)
        {
            Deviation = DeviationSetting.GetValue(settings);
            Angle = AngleSetting.GetValue(settings);
            AspectRatio = AspectRatioSetting.GetValue(settings);
            MaxEdgeLength = MaxEdgeLengthSetting.GetValue(settings);
        }

        /// <summary>
        /// Writes in a fixed order, and a throw stops the remaining writes. Example: with Deviation
        /// 0.001 and Angle 1.0, the deviation is stored, then AngleSetting throws, and AspectRatio
        /// and MaxEdgeLength keep their previous stored values.
        /// </summary>
        internal void Apply(UserSettings settings)
        {
            DeviationSetting.SetValue(settings, Deviation);
            AngleSetting.SetValue(settings, Angle);
            AspectRatioSetting.SetValue(settings, AspectRatio);
            MaxEdgeLengthSetting.SetValue(settings, MaxEdgeLength);
        }
    }

    /// <summary>
    /// Six settings copied between the properties and the store. None of these accessors checks a
    /// value before writing it.
    /// </summary>
    public class McnpExportOptions : RemoteObject
    {
        static class SurfaceEntryToleranceSetting
        {
            /// <summary>
            /// The key text matches the store path used by GetValue and SetValue, as it does for
            /// each accessor in this class.
            /// </summary>
            public const string Name = "FileSettings.Mcnp.SurfaceEntryTolerance";

            public static double GetValue(UserSettings settings)
            {
                return settings.FileSettings.Mcnp.SurfaceEntryTolerance;
            }

            public static void SetValue(UserSettings settings, double value)
            {
                settings.FileSettings.Mcnp.SurfaceEntryTolerance = value;
            }
        }
        static class MinimumCellIdSetting
        {
            public const string Name = "FileSettings.Mcnp.MinimumCellId";

            /// <summary>
            /// The id values are uint, so negative numbers cannot reach the store through these
            /// accessors.
            /// </summary>
            public static uint GetValue(UserSettings settings)
            {
                return settings.FileSettings.Mcnp.MinimumCellId;
            }

            public static void SetValue(UserSettings settings, uint value)
            {
                settings.FileSettings.Mcnp.MinimumCellId = value;
            }
        }
        static class MinimumSurfaceIdSetting
        {
            public const string Name = "FileSettings.Mcnp.MinimumSurfaceId";

            public static uint GetValue(UserSettings settings)
            {
                return settings.FileSettings.Mcnp.MinimumSurfaceId;
            }

            public static void SetValue(UserSettings settings, uint value)
            {
                settings.FileSettings.Mcnp.MinimumSurfaceId = value;
            }
        }
        static class MinimumTransformIdSetting
        {
            public const string Name = "FileSettings.Mcnp.MinimumTransformId";

            public static uint GetValue(UserSettings settings)
            {
                return settings.FileSettings.Mcnp.MinimumTransformId;
            }

            public static void SetValue(UserSettings settings, uint value)
            {
                settings.FileSettings.Mcnp.MinimumTransformId = value;
            }
        }
        /// <summary>
        /// A plain boolean copied both ways without conversion.
        /// </summary>
        static class EnableLoggingSetting
        {
            public const string Name = "FileSettings.Mcnp.EnableLogging";

            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.Mcnp.EnableLogging;
            }

            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.Mcnp.EnableLogging = value;
            }
        }
        static class LogFilePathSetting
        {
            public const string Name = "FileSettings.Mcnp.LogFilePath";

            /// <summary>
            /// The string is returned as stored; nothing here tests it for null or empty.
            /// </summary>
            public static string GetValue(UserSettings settings)
            {
                return settings.FileSettings.Mcnp.LogFilePath;
            }

            public static void SetValue(UserSettings settings, string value)
            {
                settings.FileSettings.Mcnp.LogFilePath = value;
            }
        }

        /// <summary>
        /// Default tolerance of 0.000001, which SetValue writes unchanged.
        /// </summary>
        [DefaultValue(0.000001)]
        public double SurfaceEntryTolerance { get; set; }
        public static event EventHandler<EventArgs> SurfaceEntryToleranceChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(SurfaceEntryToleranceSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(SurfaceEntryToleranceSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// The three minimum id defaults are all 0, the lowest value a uint can hold.
        /// </summary>
        [DefaultValue(0)]
        public uint MinimumCellId { get; set; }
        public static event EventHandler<EventArgs> MinimumCellIdChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(MinimumCellIdSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(MinimumCellIdSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        [DefaultValue(0)]
        public uint MinimumSurfaceId { get; set; }
        public static event EventHandler<EventArgs> MinimumSurfaceIdChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(MinimumSurfaceIdSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(MinimumSurfaceIdSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        [DefaultValue(0)]
        public uint MinimumTransformId { get; set; }
        public static event EventHandler<EventArgs> MinimumTransformIdChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(MinimumTransformIdSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(MinimumTransformIdSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Logging defaults to on.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableLogging { get; set; }
        public static event EventHandler<EventArgs> EnableLoggingChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(EnableLoggingSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(EnableLoggingSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        [DefaultValue("")]
        public string LogFilePath { get; set; }
        public static event EventHandler<EventArgs> LogFilePathChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(LogFilePathSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(LogFilePathSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        internal McnpExportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        /// <summary>
        /// Reads all six stored values in the same order in which the properties are declared.
        /// </summary>
        internal McnpExportOptions(UserSettings settings)
        {
            SurfaceEntryTolerance = SurfaceEntryToleranceSetting.GetValue(settings);
            MinimumCellId = MinimumCellIdSetting.GetValue(settings);
            MinimumSurfaceId = MinimumSurfaceIdSetting.GetValue(settings);
            MinimumTransformId = MinimumTransformIdSetting.GetValue(settings);
            EnableLogging = EnableLoggingSetting.GetValue(settings);
            LogFilePath = LogFilePathSetting.GetValue(settings);
        }

        /// <summary>
        /// Writes back in the same order as the constructor reads; each accessor assigns directly,
        /// with no checks of its own.
        /// </summary>
        internal void Apply(UserSettings settings)
        {
            SurfaceEntryToleranceSetting.SetValue(settings, SurfaceEntryTolerance);
            MinimumCellIdSetting.SetValue(settings, MinimumCellId);
            MinimumSurfaceIdSetting.SetValue(settings, MinimumSurfaceId);
            MinimumTransformIdSetting.SetValue(settings, MinimumTransformId);
            EnableLoggingSetting.SetValue(settings, EnableLogging);
            LogFilePathSetting.SetValue(settings, LogFilePath);
        }
    }

    /// <summary>
    /// Extension methods that translate between the stored StlOutputOption and the public
    /// StlFileGranularity, one case per value in each direction.
    /// </summary>
    internal static class FileGranularityHelper
    {
        public static StlFileGranularity ToExternal(this StlOutputOption option)
        {
            switch (option)
            {
                case StlOutputOption.SingleFile:
                    return StlFileGranularity.SingleFile;
                case StlOutputOption.FilePerPart:
                    return StlFileGranularity.FilePerPart;
                case StlOutputOption.FilePerBody:
                    return StlFileGranularity.FilePerBody;
                // An unmatched value, such as an out-of-range cast, becomes SingleFile instead of
                // throwing.
                default:
                    return StlFileGranularity.SingleFile;
            }
        }
        public static StlOutputOption ToInternal(this StlFileGranularity granularity)
        {
            switch (granularity)
            {
                case StlFileGranularity.SingleFile:
                    return StlOutputOption.SingleFile;
                case StlFileGranularity.FilePerPart:
                    return StlOutputOption.FilePerPart;
                case StlFileGranularity.FilePerBody:
                    return StlOutputOption.FilePerBody;
                // Same fallback in the other direction, so an undefined public value is stored as
                // SingleFile.
                default:
                    return StlOutputOption.SingleFile;
            }
        }
    }

    /// <summary>
    /// STL settings: file format, file granularity, and four tessellation values grouped into one
    /// TessellationOptions.
    /// </summary>
    public class StlExportOptions : RemoteObject
    {
        static class FormatSetting
        {
            /// <summary>
            /// The public format is kept in the store as a single boolean flag.
            /// </summary>
            public const string Name = "FileSettings.Stl.IsBinary";

            public static StlExportFormat GetValue(UserSettings settings)
            {
                // True reads as Binary and false as Text, so only these two values can come back.
                return settings.FileSettings.Stl.IsBinary ? StlExportFormat.Binary : StlExportFormat.Text;
            }

            public static void SetValue(UserSettings settings, StlExportFormat value)
            {
                // Only Binary sets the flag. Text, or any other value cast to StlExportFormat,
                // stores false and reads back as Text.
                settings.FileSettings.Stl.IsBinary = value == StlExportFormat.Binary;
            }
        }
        static class FileGranularitySetting
        {
            public const string Name = "FileSettings.Stl.OutputOption";

            public static StlFileGranularity GetValue(UserSettings settings)
            {
                // Uses the extension method above, so an unknown stored option reads as
                // SingleFile.
                return settings.FileSettings.Stl.OutputOption.ToExternal();
            }

            public static void SetValue(UserSettings settings, StlFileGranularity value)
            {
                settings.FileSettings.Stl.OutputOption = value.ToInternal();
            }
        }
        /// <summary>
        /// Maps four separate stored values to and from one TessellationOptions value.
        /// </summary>
        static class TessellationSetting
        {
            private static readonly string[] names = new string[]
            {
                "FileSettings.Stl.Deviation",
                "FileSettings.Stl.Angle",
                "FileSettings.Stl.AspectRatio",
                "FileSettings.Stl.MaxEdgeLength"
            };
            /// <summary>
            /// The four keys are joined with "|" into one string, and this combined name is what
            /// the TessellationChanged event registers with OptionsStatic.
            /// </summary>
            public static readonly string Name = string.Join("|", names);

            /// <summary>
            /// Angle is converted from stored degrees to radians. A negative stored aspect ratio or
            /// edge length reads as 0. Example: a stored AspectRatio of -3 gives 0.0, while 5 gives
            /// 5.0.
            /// </summary>
            public static OblaLio.Api.V261.Modeler.TessellationOptions GetValue(UserSettings settings)
            {
                return new OblaLio.Api.V261.Modeler.TessellationOptions(
                    settings.FileSettings.Stl.Deviation,
                    OblaLio.Numeric.Angle.ToRadians(settings.FileSettings.Stl.Angle),
                    settings.FileSettings.Stl.AspectRatio < 0 ? 0 : (double)settings.FileSettings.Stl.AspectRatio,
                    settings.FileSettings.Stl.MaxEdgeLength < 0 ? 0.0 : settings.FileSettings.Stl.MaxEdgeLength);
            }

            /// <summary>
            /// The write is not the inverse of GetValue. A zero aspect ratio or edge length is
            /// replaced by the StlFileSettings.Medium value, so a stored -3 reads as 0 and is
            /// written back as Medium.AspectRatio.
            /// </summary>
            public static void SetValue(UserSettings settings, OblaLio.Api.V261.Modeler.TessellationOptions value)
            {
                settings.FileSettings.Stl.Deviation = value.SurfaceDeviation;
                settings.FileSettings.Stl.Angle = OblaLio.Numeric.Angle.ToDegrees(value.AngleDeviation);
                // The int cast drops any fraction, so 4.7 is stored as 4.
                settings.FileSettings.Stl.AspectRatio = (int)(value.MaximumAspectRatio == 0
                    ? StlFileSettings.Medium.AspectRatio
                    : value.MaximumAspectRatio);
                // A negative stored edge length also reads as 0 and so becomes
                // Medium.MaxEdgeLength when written back.
                settings.FileSettings.Stl.MaxEdgeLength = value.MaximumEdgeLength == 0
                    ? StlFileSettings.Medium.MaxEdgeLength
                    : value.MaximumEdgeLength;
            }
        }

        /// <summary>
        /// A default of Text corresponds to the IsBinary flag being false.
        /// </summary>
        [DefaultValue(StlExportFormat.Text)]
        public StlExportFormat Format { get; set; }
        public static event EventHandler<EventArgs> FormatChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(FormatSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(FormatSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// SingleFile is also the value both granularity helpers fall back to.
        /// </summary>
        [DefaultValue(StlFileGranularity.SingleFile)]
        public StlFileGranularity FileGranularity { get; set; }
        public static event EventHandler<EventArgs> FileGranularityChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(FileGranularitySetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(FileGranularitySetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        [DefaultValue(typeof(OblaLio.Api.V261.Modeler.TessellationOptions))]
        public OblaLio.Api.V261.Modeler.TessellationOptions Tessellation { get; set; }
        public static event EventHandler<EventArgs> TessellationChanged
        {
            // One subscription uses the joined key that covers all four tessellation values.
            add { OptionsStatic.Instance.Add_SettingChanged(TessellationSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(TessellationSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        internal StlExportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        /// <summary>
        /// Reads format, granularity and tessellation in that order.
        /// </summary>
        internal StlExportOptions(UserSettings settings)
        {
            Format = FormatSetting.GetValue(settings);
            FileGranularity = FileGranularitySetting.GetValue(settings);
            Tessellation = TessellationSetting.GetValue(settings);
        }

        /// <summary>
        /// Writes in the same order. None of these accessors range-checks, unlike the Fmd options.
        /// </summary>
        internal void Apply(UserSettings settings)
        {
            FormatSetting.SetValue(settings, Format);
            FileGranularitySetting.SetValue(settings, FileGranularity);
            TessellationSetting.SetValue(settings, Tessellation);
        }
    }

    /// <summary>
    /// Tessellation settings for another format, handled like the STL tessellation but against the
    /// Obj store paths and the ObjFileSettings.Medium fallbacks.
    /// </summary>
    public class ObjExportOptions : RemoteObject
    {
        static class TessellationSetting
        {
            private static readonly string[] names = new string[]
            {
                "FileSettings.Obj.Deviation",
                "FileSettings.Obj.Angle",
                "FileSettings.Obj.AspectRatio",
                "FileSettings.Obj.MaxEdgeLength"
            };
            /// <summary>
            /// Joined with "|" in the same way as the STL key list.
            /// </summary>
            public static readonly string Name = string.Join("|", names);

            /// <summary>
            /// Negative stored aspect ratio or edge length read as 0, and the angle is converted
            /// from degrees to radians.
            /// </summary>
            public static OblaLio.Api.V261.Modeler.TessellationOptions GetValue(UserSettings settings)
            {
                return new OblaLio.Api.V261.Modeler.TessellationOptions(
                    settings.FileSettings.Obj.Deviation,
                    OblaLio.Numeric.Angle.ToRadians(settings.FileSettings.Obj.Angle),
                    settings.FileSettings.Obj.AspectRatio < 0 ? 0 : (double)settings.FileSettings.Obj.AspectRatio,
                    settings.FileSettings.Obj.MaxEdgeLength < 0 ? 0.0 : settings.FileSettings.Obj.MaxEdgeLength);
            }

            /// <summary>
            /// Zero aspect ratio or edge length is replaced by the ObjFileSettings.Medium value.
            /// The aspect ratio is truncated to an int, as in the STL version.
            /// </summary>
            public static void SetValue(UserSettings settings, OblaLio.Api.V261.Modeler.TessellationOptions value)
            {
                settings.FileSettings.Obj.Deviation = value.SurfaceDeviation;
                settings.FileSettings.Obj.Angle = OblaLio.Numeric.Angle.ToDegrees(value.AngleDeviation);
                settings.FileSettings.Obj.AspectRatio = (int)(value.MaximumAspectRatio == 0
                    ? ObjFileSettings.Medium.AspectRatio
                    : value.MaximumAspectRatio);
                settings.FileSettings.Obj.MaxEdgeLength = value.MaximumEdgeLength == 0
                    ? ObjFileSettings.Medium.MaxEdgeLength
                    : value.MaximumEdgeLength;
            }
        }

        [DefaultValue(typeof(OblaLio.Api.V261.Modeler.TessellationOptions))]
        public OblaLio.Api.V261.Modeler.TessellationOptions Tessellation { get; set; }
        public static event EventHandler<EventArgs> TessellationChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(TessellationSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(TessellationSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        internal ObjExportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        /// <summary>
        /// Reads only the tessellation; no other setting exists for this format here.
        /// </summary>
        internal ObjExportOptions(UserSettings settings)
        {
            Tessellation = TessellationSetting.GetValue(settings);
        }

        internal void Apply(UserSettings settings)
        {
            TessellationSetting.SetValue(settings, Tessellation);
        }
    }

    /// <summary>
    /// One boolean setting. The public name ExportIdentifiers is stored in the
    /// ExportFaceAndEdgeObjectIds field, whose path also forms the key.
    /// </summary>
    public class StepExportOptions : RemoteObject
    {
        static class ExportIdentifiersSetting
        {
            public const string Name = "FileSettings.Step.ExportFaceAndEdgeObjectIds";

            public static bool GetValue(UserSettings settings)
            {
                // Copied unchanged in both directions, with no inversion.
                return settings.FileSettings.Step.ExportFaceAndEdgeObjectIds;
            }

            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.Step.ExportFaceAndEdgeObjectIds = value;
            }
        }

        /// <summary>
        /// Identifiers are not exported by default.
        /// </summary>
        [DefaultValue(false)]
        public bool ExportIdentifiers { get; set; }
        public static event EventHandler<EventArgs> ExportIdentifiersChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(ExportIdentifiersSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(ExportIdentifiersSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        internal StepExportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        internal StepExportOptions(UserSettings settings)
        {
            ExportIdentifiers = ExportIdentifiersSetting.GetValue(settings);
        }

        internal void Apply(UserSettings settings)
        {
            ExportIdentifiersSetting.SetValue(settings, ExportIdentifiers);
        }
    }

    /// <summary>
    /// The export version is stored as a plain int and translated through ParasolidVersionHelper in
    /// both directions.
    /// </summary>
    public class ParasolidExportOptions : RemoteObject
    {
        static class VersionSetting
        {
            public const string Name = "FileSettings.Parasolid.ExportVersion";

            public static ParasolidVersion GetValue(UserSettings settings)
            {
                // The helper accepts only 23, so any other stored number makes this, and therefore
                // the settings-reading constructor, throw.
                return ParasolidVersionHelper.ToExternal(settings.FileSettings.Parasolid.ExportVersion);
            }

            public static void SetValue(UserSettings settings, ParasolidVersion value)
            {
                // The only public value, V23, is written as 23.
                settings.FileSettings.Parasolid.ExportVersion = ParasolidVersionHelper.ToInternal(value);
            }
        }

        [DefaultValue(ParasolidVersion.V23)]
        public ParasolidVersion Version { get; set; }
        public static event EventHandler<EventArgs> VersionChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(VersionSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(VersionSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        internal ParasolidExportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        /// <summary>
        /// The version helper may throw here, so reading settings can fail for this format.
        /// </summary>
        internal ParasolidExportOptions(UserSettings settings)
        {
            Version = VersionSetting.GetValue(settings);
        }

        internal void Apply(UserSettings settings)
        {
            VersionSetting.SetValue(settings, Version);
        }
    }

    /// <summary>
    /// Export version plus one boolean flag for this format.
    /// </summary>
    public class CatiaExportOptions : RemoteObject
    {
        static class VersionSetting
        {
            public const string Name = "FileSettings.Catia.ExportVersion";

            public static CatiaVersion GetValue(UserSettings settings)
            {
                // Stored ints other than 23 throw in CatiaVersionHelper.ToExternal, as with the
                // Parasolid version.
                return CatiaVersionHelper.ToExternal(settings.FileSettings.Catia.ExportVersion);
            }

            public static void SetValue(UserSettings settings, CatiaVersion value)
            {
                settings.FileSettings.Catia.ExportVersion = CatiaVersionHelper.ToInternal(value);
            }
        }
        /// <summary>
        /// The public name SimplifySplineSurfaces is stored in
        /// ExportTrimControlPointsOutsideFaceBoundaries, and the same boolean is copied both ways
        /// without inversion.
        /// </summary>
        static class SimplifySplineSurfacesSetting
        {
            public const string Name = "FileSettings.Catia.ExportTrimControlPointsOutsideFaceBoundaries";

            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.Catia.ExportTrimControlPointsOutsideFaceBoundaries;
            }

            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.Catia.ExportTrimControlPointsOutsideFaceBoundaries = value;
            }
        }

        [DefaultValue(CatiaVersion.V23)]
        public CatiaVersion Version { get; set; }
        public static event EventHandler<EventArgs> VersionChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(VersionSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(VersionSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Defaults to true, and that true is written unchanged to the trim control points field by
        /// Apply.
        /// </summary>
        [DefaultValue(true)]
        public bool SimplifySplineSurfaces { get; set; }
        public static event EventHandler<EventArgs> SimplifySplineSurfacesChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(SimplifySplineSurfacesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(SimplifySplineSurfacesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        internal CatiaExportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        internal CatiaExportOptions(UserSettings settings)
        {
            Version = VersionSetting.GetValue(settings);
            SimplifySplineSurfaces = SimplifySplineSurfacesSetting.GetValue(settings);
        }

        /// <summary>
        /// Writes the version first, so an unknown version throws before the boolean flag is
        /// written.
        /// </summary>
        internal void Apply(UserSettings settings)
        {
            VersionSetting.SetValue(settings, Version);
            SimplifySplineSurfacesSetting.SetValue(settings, SimplifySplineSurfaces);
        }
    }

    /// <summary>
    /// The public units value is backed by two stored fields: an override flag and the unit itself.
    /// </summary>
    public class AcisExportOptions : RemoteObject
    {
        static class UnitsSetting
        {
            private static readonly string[] names = new string[]
            {
                "FileSettings.Acis.OverrideUnits",
                "FileSettings.Acis.NewUnits"
            };
            /// <summary>
            /// Joins both keys, so the UnitsChanged subscription covers both stored fields.
            /// </summary>
            public static readonly string Name = string.Join("|", names);

            /// <summary>
            /// When OverrideUnits is false, Meters is returned whatever NewUnits holds. When it is
            /// true, NewUnits is translated, and any unit other than Meters throws in the helper.
            /// </summary>
            public static AcisUnits GetValue(UserSettings settings)
            {
                return settings.FileSettings.Acis.OverrideUnits
                    ? AcisUnitsHelper.ToExternal(settings.FileSettings.Acis.NewUnits)
                    : AcisUnits.Meters;
            }

            /// <summary>
            /// NewUnits is written first, because the override flag is computed from it. The helper
            /// below returns Meters or throws, so a call that succeeds writes Meters and the flag
            /// it computes is false.
            /// </summary>
            public static void SetValue(UserSettings settings, AcisUnits value)
            {
                settings.FileSettings.Acis.NewUnits = AcisUnitsHelper.ToInternal(value);
                settings.FileSettings.Acis.OverrideUnits = (settings.FileSettings.Acis.NewUnits != LengthType.Meters);
            }
        }

        /// <summary>
        /// A Meters default matches the result GetValue gives when the override flag is off.
        /// </summary>
        [DefaultValue(AcisUnits.Meters)]
        public AcisUnits Units { get; set; }
        public static event EventHandler<EventArgs> UnitsChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(UnitsSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(UnitsSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        internal AcisExportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        internal AcisExportOptions(UserSettings settings)
        {
            Units = UnitsSetting.GetValue(settings);
        }

        internal void Apply(UserSettings settings)
        {
            UnitsSetting.SetValue(settings, Units);
        }
    }

    /// <summary>
    /// Three Workbench transfer settings. Unlike the other option classes, this one declares no
    /// Changed events.
    /// </summary>
    public class WorkbenchExportOptions : RemoteObject
    {
        /// <summary>
        /// Explicit numbers 0 to 2. MergeBeamsHelper maps each of them one-to-one to a stored
        /// MergeBeams value.
        /// </summary>
        public enum MergeBeamOptions
        {
            NoMerge = 0,
            MergeConnectedWithSameProfile = 1,
            MergeWithSameProfile = 2,
        }

        static class MergeBeamsSetting
        {
            public const string Name = "FileSettings.WorkbenchSettings.MergeBeams";

            public static MergeBeamOptions GetValue(UserSettings settings)
            {
                // A stored value outside the three known cases throws in
                // MergeBeamsHelper.ToExternal.
                return MergeBeamsHelper.ToExternal(settings.FileSettings.WorkbenchSettings.MergeBeams);
            }

            public static void SetValue(UserSettings settings, MergeBeamOptions value)
            {
                settings.FileSettings.WorkbenchSettings.MergeBeams = MergeBeamsHelper.ToInternal(value);
            }
        }

        /// <summary>
        /// The public name TransferPhysics is stored in the PhysicsDefinition field, copied
        /// unchanged.
        /// </summary>
        static class TransferPhysicsSetting
        {
            public const string Name = "FileSettings.WorkbenchSettings.PhysicsDefinition";

            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.WorkbenchSettings.PhysicsDefinition;
            }

            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.WorkbenchSettings.PhysicsDefinition = value;
            }
        }

        static class TransferMaterialsSetting
        {
            public const string Name = "FileSettings.WorkbenchSettings.TransferMaterials";

            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.WorkbenchSettings.TransferMaterials;
            }

            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.WorkbenchSettings.TransferMaterials = value;
            }
        }

        /// <summary>
        /// The default is the middle option, numbered 1.
        /// </summary>
        [DefaultValue(MergeBeamOptions.MergeConnectedWithSameProfile)]
        public MergeBeamOptions MergeBeams { get; set; }

        [DefaultValue(false)]
        public bool TransferPhysics { get; set; }

        [DefaultValue(false)]
        public bool TransferMaterials { get; set; }

        internal WorkbenchExportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        /// <summary>
        /// Reads the beam option first, so an unknown stored merge value throws before the two
        /// booleans are read.
        /// </summary>
        internal WorkbenchExportOptions(UserSettings settings)
        {
            this.MergeBeams = MergeBeamsSetting.GetValue(settings);
            TransferPhysics = TransferPhysicsSetting.GetValue(settings);
            TransferMaterials = TransferMaterialsSetting.GetValue(settings);
        }

        /// <summary>
        /// Writes the beam option first. If a value cast outside the enum throws, the two boolean
        /// fields are left as they were.
        /// </summary>
        internal void Apply(UserSettings settings)
        {
            MergeBeamsSetting.SetValue(settings, MergeBeams);
            TransferPhysicsSetting.SetValue(settings, TransferPhysics);
            TransferMaterialsSetting.SetValue(settings, TransferMaterials);
        }
    }
}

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

    /// <summary>
    /// Maps the public Parasolid version to the int kept in the store. Only 23 maps to V23; every
    /// other input falls out of the switch, and the exception built by Error.UnexpectedCase is
    /// thrown.
    /// </summary>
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

        /// <summary>
        /// V23 is the only enum member, so only an undefined cast value reaches the throw.
        /// </summary>
        public static int ToInternal(ParasolidVersion version)
        {
            switch (version)
            {
                case ParasolidVersion.V23: return 23;
            }
            throw Error.UnexpectedCase("Unknown export version.");
        }
    }

    /// <summary>
    /// Same scheme for the CATIA version: 23 is the only accepted number, and anything else throws.
    /// </summary>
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

    /// <summary>
    /// Translates between the public AcisUnits and the internal LengthType. Meters is the only case
    /// in both directions, and any other unit throws.
    /// </summary>
    internal static class AcisUnitsHelper
    {
        /// <summary>
        /// Called only when OverrideUnits is true, so a stored override to any non-Meters unit
        /// makes reading throw.
        /// </summary>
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

    /// <summary>
    /// One-to-one mapping between the three stored MergeBeams values and the three public
    /// MergeBeamOptions. Anything else throws rather than falling back to a default.
    /// </summary>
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
            // Reached for any stored value not listed above.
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
            // Example: a cast value of (MergeBeamOptions)3 matches no case and throws here.
            throw Error.UnexpectedCase("Unknown beam merging.");
        }
    }
}
