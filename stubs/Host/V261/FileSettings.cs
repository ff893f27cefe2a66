// Stand-in for the CAD application: the user's settings for reading and writing files. Each group keeps the values it is given and reports every change to its user settings by the setting's path.
using System;
using System.Collections.Generic;
using OblaLio.Numeric;

namespace OblaLio
{
    public class SettingChangedEventArgs : EventArgs
    {
        public SettingChangedEventArgs(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    // A group of settings under a path, such as "FileSettings.Stl".
    public abstract class SettingsGroup
    {
        readonly UserSettings owner;
        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        protected SettingsGroup(UserSettings owner, string path)
        {
            this.owner = owner;
            this.path = path;
        }

        protected T Get<T>(string name, T defaultValue)
        {
            object value;
            return values.TryGetValue(name, out value) ? (T)value : defaultValue;
        }

        // The change is reported under the setting's path, and under the full names given too.
        protected void Set<T>(string name, T value, params string[] alsoReportedAs)
        {
            values[name] = value;
            if (owner == null)
                return;
            owner.OnSettingChanged(path + "." + name);
            foreach (string reported in alsoReportedAs)
                owner.OnSettingChanged(reported);
        }

        internal UserSettings Owner
        {
            get { return owner; }
        }
    }

    public class FileSettings : SettingsGroup
    {
        internal FileSettings(UserSettings owner)
            : base(owner, "FileSettings")
        {
            LightWeight = new LightWeightFileSettings(owner);
            FeatherWeight = new FeatherWeightFileSettings(owner);
            ImportProcessing = new ImportProcessingSettings(owner);
            ComponentSettings = new ComponentFileSettings(owner);
            Acis = new AcisFileSettings(owner);
            Catia = new CatiaFileSettings(owner);
            Parasolid = new ParasolidFileSettings(owner);
            Step = new StepFileSettings(owner);
            Stl = new StlFileSettings(owner, "FileSettings.Stl");
            Obj = new ObjFileSettings(owner, "FileSettings.Obj");
            Fmd = new FmdFileSettings(owner);
            Mcnp = new McnpFileSettings(owner);
            WorkbenchSettings = new WorkbenchFileSettings(owner);
        }

        public LightWeightFileSettings LightWeight { get; private set; }
        public FeatherWeightFileSettings FeatherWeight { get; private set; }
        public ImportProcessingSettings ImportProcessing { get; private set; }
        public ComponentFileSettings ComponentSettings { get; private set; }
        public AcisFileSettings Acis { get; private set; }
        public CatiaFileSettings Catia { get; private set; }
        public ParasolidFileSettings Parasolid { get; private set; }
        public StepFileSettings Step { get; private set; }
        public StlFileSettings Stl { get; private set; }
        public ObjFileSettings Obj { get; private set; }
        public FmdFileSettings Fmd { get; private set; }
        public McnpFileSettings Mcnp { get; private set; }
        public WorkbenchFileSettings WorkbenchSettings { get; private set; }

        public bool LightweightImport
        {
            get { return Get("LightweightImport", false); }
            set { Set("LightweightImport", value); }
        }
    }

    public class LightWeightFileSettings : SettingsGroup
    {
        internal LightWeightFileSettings(UserSettings owner) : base(owner, "FileSettings.LightWeight") { }

        public bool ImportLightWeightAssemblies { get { return Get("ImportLightWeightAssemblies", false); } set { Set("ImportLightWeightAssemblies", value); } }
        public bool ImportSaveHeavyLoadLight { get { return Get("ImportSaveHeavyLoadLight", false); } set { Set("ImportSaveHeavyLoadLight", value); } }
        public bool ImportLightWeightAssembliesAndGeometry { get { return Get("ImportLightWeightAssembliesAndGeometry", false); } set { Set("ImportLightWeightAssembliesAndGeometry", value); } }
    }

    public class FeatherWeightFileSettings : SettingsGroup
    {
        internal FeatherWeightFileSettings(UserSettings owner) : base(owner, "FileSettings.FeatherWeight") { }

        public bool ImportFeatherWeight { get { return Get("ImportFeatherWeight", false); } set { Set("ImportFeatherWeight", value); } }
    }

    public class ImportProcessingSettings : SettingsGroup
    {
        internal ImportProcessingSettings(UserSettings owner) : base(owner, "FileSettings.ImportProcessing") { }

        public bool CleanAndSimplifyGeometry { get { return Get("CleanAndSimplifyGeometry", false); } set { Set("CleanAndSimplifyGeometry", value); } }
        public bool ImproveImportedBodies { get { return Get("ImproveImportedBodies", false); } set { Set("ImproveImportedBodies", value, "FileSettings.ImportProcessing.ImproveImportedData"); } }
        public bool StitchNearbySurfacesTogether { get { return Get("StitchNearbySurfacesTogether", false); } set { Set("StitchNearbySurfacesTogether", value); } }
        public double StitchTolerance { get { return Get("StitchTolerance", OblaLio.Geometry.Accuracy.LengthAccuracy); } set { Set("StitchTolerance", value); } }
        public bool ImportFreeCurves { get { return Get("ImportFreeCurves", false); } set { Set("ImportFreeCurves", value); } }
        public bool ImportPoints { get { return Get("ImportPoints", false); } set { Set("ImportPoints", value); } }
        public bool ImportObjectNames { get { return Get("ImportObjectNames", false); } set { Set("ImportObjectNames", value); } }
        public bool ImportPlanes { get { return Get("ImportPlanes", false); } set { Set("ImportPlanes", value); } }
        public bool ImportAxes { get { return Get("ImportAxes", false); } set { Set("ImportAxes", value); } }
        public bool ImportCoordinateSystems { get { return Get("ImportCoordinateSystems", false); } set { Set("ImportCoordinateSystems", value); } }
        public bool ImportComponentProperties { get { return Get("ImportComponentProperties", false); } set { Set("ImportComponentProperties", value); } }
        public int BodyHealingLevel { get { return Get("BodyHealing", 0); } set { Set("BodyHealing", value); } }
        public bool ImportMaterials { get { return Get("ImportMaterials", false); } set { Set("ImportMaterials", value); } }
        public bool ImportEmptyParts { get { return Get("ImportEmptyParts", false); } set { Set("ImportEmptyParts", value); } }
        public double LargeImportFileSize { get { return Get("LargeImportFileSize", 1.0); } set { Set("LargeImportFileSize", value); } }
        public bool LargeImportEmptyParts { get { return Get("LargeImportEmptyComponents", false); } set { Set("LargeImportEmptyComponents", value); } }
        public double? LargeImportMinimumSize { get { return Get<double?>("LargeImportMinimumSizeSetting", null); } set { Set("LargeImportMinimumSizeSetting", value); } }
    }

    public class ComponentFileSettings : SettingsGroup
    {
        internal ComponentFileSettings(UserSettings owner) : base(owner, "FileSettings.ComponentSettings") { }

        public bool AllowHiddenImport { get { return Get("AllowHiddenImport", false); } set { Set("AllowHiddenImport", value, "FileSettings.ImportProcessing.ImportHiddenComponentsAndGeometry"); } }
    }

    public class AcisFileSettings : SettingsGroup
    {
        internal AcisFileSettings(UserSettings owner) : base(owner, "FileSettings.Acis") { }

        public bool OverrideUnits { get { return Get("OverrideUnits", false); } set { Set("OverrideUnits", value); } }
        public LengthType NewUnits { get { return Get("NewUnits", LengthType.Meters); } set { Set("NewUnits", value); } }
    }

    // Export versions are kept as the version number.
    public class CatiaFileSettings : SettingsGroup
    {
        internal CatiaFileSettings(UserSettings owner) : base(owner, "FileSettings.Catia") { }

        public int ExportVersion { get { return Get("ExportVersion", 23); } set { Set("ExportVersion", value); } }
        public bool ExportTrimControlPointsOutsideFaceBoundaries { get { return Get("ExportTrimControlPointsOutsideFaceBoundaries", true); } set { Set("ExportTrimControlPointsOutsideFaceBoundaries", value); } }
    }

    public class ParasolidFileSettings : SettingsGroup
    {
        internal ParasolidFileSettings(UserSettings owner) : base(owner, "FileSettings.Parasolid") { }

        public int ExportVersion { get { return Get("ExportVersion", 23); } set { Set("ExportVersion", value); } }
    }

    public class StepFileSettings : SettingsGroup
    {
        internal StepFileSettings(UserSettings owner) : base(owner, "FileSettings.Step") { }

        public bool ExportFaceAndEdgeObjectIds { get { return Get("ExportFaceAndEdgeObjectIds", false); } set { Set("ExportFaceAndEdgeObjectIds", value); } }
    }

    // Tessellation of exported meshes: deviation (metres), angle (degrees), aspect ratio and
    // maximum edge length (0: none).
    public class MeshFileSettings : SettingsGroup
    {
        internal MeshFileSettings(UserSettings owner, string path) : base(owner, path) { }

        public double Deviation { get { return Get("Deviation", 0.00075); } set { Set("Deviation", value); } }
        public double Angle { get { return Get("Angle", 20.0); } set { Set("Angle", value); } }
        public int AspectRatio { get { return Get("AspectRatio", 0); } set { Set("AspectRatio", value); } }
        public double MaxEdgeLength { get { return Get("MaxEdgeLength", 0.0); } set { Set("MaxEdgeLength", value); } }
    }

    public enum StlOutputOption
    {
        SingleFile,
        FilePerPart,
        FilePerBody
    }

    public class StlFileSettings : MeshFileSettings
    {
        internal StlFileSettings(UserSettings owner, string path) : base(owner, path) { }

        // The medium quality preset: the settings as they start.
        public static StlFileSettings Medium
        {
            get { return new StlFileSettings(null, "Medium"); }
        }

        public bool IsBinary { get { return Get("IsBinary", false); } set { Set("IsBinary", value); } }
        public StlOutputOption OutputOption { get { return Get("OutputOption", StlOutputOption.SingleFile); } set { Set("OutputOption", value); } }
    }

    public class ObjFileSettings : MeshFileSettings
    {
        internal ObjFileSettings(UserSettings owner, string path) : base(owner, path) { }

        public static ObjFileSettings Medium
        {
            get { return new ObjFileSettings(null, "Medium"); }
        }
    }

    public class FmdFileSettings : SettingsGroup
    {
        internal FmdFileSettings(UserSettings owner) : base(owner, "FileSettings.Fmd") { }

        public double Deviation { get { return Get("Deviation", 0.00075); } set { Set("Deviation", value); } }
        public double Angle { get { return Get("Angle", 8.0); } set { Set("Angle", value); } }
        public int AspectRatio { get { return Get("AspectRatio", -3); } set { Set("AspectRatio", value); } }
        public double MaxEdgeLength { get { return Get("MaxEdgeLength", 0.0); } set { Set("MaxEdgeLength", value); } }
    }

    public class McnpFileSettings : SettingsGroup
    {
        internal McnpFileSettings(UserSettings owner) : base(owner, "FileSettings.Mcnp") { }

        public double SurfaceEntryTolerance { get { return Get("SurfaceEntryTolerance", 0.000001); } set { Set("SurfaceEntryTolerance", value); } }
        public uint MinimumCellId { get { return Get("MinimumCellId", 0u); } set { Set("MinimumCellId", value); } }
        public uint MinimumSurfaceId { get { return Get("MinimumSurfaceId", 0u); } set { Set("MinimumSurfaceId", value); } }
        public uint MinimumTransformId { get { return Get("MinimumTransformId", 0u); } set { Set("MinimumTransformId", value); } }
        public bool EnableLogging { get { return Get("EnableLogging", true); } set { Set("EnableLogging", value); } }
        public string LogFilePath { get { return Get("LogFilePath", ""); } set { Set("LogFilePath", value); } }
    }

    public enum MergeBeams
    {
        None,
        ConnectedWithSameProfile,
        WithSameProfile
    }

    public class WorkbenchFileSettings : SettingsGroup
    {
        internal WorkbenchFileSettings(UserSettings owner) : base(owner, "FileSettings.WorkbenchSettings") { }

        public MergeBeams MergeBeams { get { return Get("MergeBeams", OblaLio.MergeBeams.ConnectedWithSameProfile); } set { Set("MergeBeams", value); } }
        public bool PhysicsDefinition { get { return Get("PhysicsDefinition", false); } set { Set("PhysicsDefinition", value); } }
        public bool TransferMaterials { get { return Get("TransferMaterials", false); } set { Set("TransferMaterials", value); } }
    }
}
