using System;
using System.ComponentModel;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    /// <summary>
    /// Represents settings used during the import of 3D files.
    /// </summary>
    /// <seealso cref="AcisImportOptions" />
    /// <seealso cref="CatiaImportOptions" />
    /// <seealso cref="StlImportOptions" />
    /// <seealso cref="ObjImportOptions" />
    /// <seealso cref="WorkbenchImportOptions" />
    public class ImportOptions : OblaLio.Api.V4.RemoteObject, OblaLio.Api.V261.IOptions
    {
        private static class CreateExternalAssemblySetting
        {
            public const string Name = "ImportCreatesExternalAssembly";
            public static bool GetValue(UserSettings settings)
            {
                return settings.ImportCreatesExternalAssembly;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.ImportCreatesExternalAssembly = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether the file will be imported into an external assembly.
        /// </summary>
        [DefaultValue(false)]
        public bool CreateExternalAssembly
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="CreateExternalAssembly" /> is changed.
        /// </summary>
        /// <seealso cref="CreateExternalAssembly" />
        /// <seealso cref="ImportParameters.CreateExternalAssembly" />
        public static event EventHandler<EventArgs> CreateExternalAssemblyChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged("ImportCreatesExternalAssembly", new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged("ImportCreatesExternalAssembly", new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class UseMatchingDocumentsSetting
        {
            public const string Name = "FastImport";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FastImport;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FastImport = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether files that have been previously imported during the current application session are re-used on subsequent imports.
        /// </summary>
        [DefaultValue(false)]
        public bool UseMatchingDocuments
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="UseMatchingDocuments" /> is changed.
        /// </summary>
        /// <seealso cref="UseMatchingDocuments" />
        /// <seealso cref="ImportParameters.UseMatchingDocuments" />
        public static event EventHandler<EventArgs> UseMatchingDocumentsChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged("FastImport", new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged("FastImport", new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class CompletenessSetting
        {
            public static ImportCompleteness GetValue(UserSettings settings)
            {
                FileSettings fileSettings = settings.FileSettings;
                LightWeightFileSettings lightWeight = fileSettings.LightWeight;
                if (lightWeight.ImportLightWeightAssemblies)
                {
                    if (lightWeight.ImportSaveHeavyLoadLight)
                    {
                        return ImportCompleteness.StructureAndRenderingWithBackup;
                    }
                    if (lightWeight.ImportLightWeightAssembliesAndGeometry)
                    {
                        return ImportCompleteness.StructureAndRendering;
                    }
                    if (fileSettings.FeatherWeight.ImportFeatherWeight)
                    {
                        return ImportCompleteness.Structure;
                    }
                }
                return ImportCompleteness.Everything;
            }
            public static void SetValue(UserSettings settings, ImportCompleteness value)
            {
                FileSettings fileSettings = settings.FileSettings;
                LightWeightFileSettings lightWeight = fileSettings.LightWeight;
                bool importLightWeight = value != ImportCompleteness.Everything;
                lightWeight.ImportLightWeightAssemblies = importLightWeight;
                if (importLightWeight)
                {
                    lightWeight.ImportSaveHeavyLoadLight = (value == ImportCompleteness.StructureAndRenderingWithBackup);
                    lightWeight.ImportLightWeightAssembliesAndGeometry = (value == ImportCompleteness.StructureAndRendering);
                    fileSettings.FeatherWeight.ImportFeatherWeight = (value == ImportCompleteness.Structure);
                }
            }
            private static readonly string[] names = new string[]
            {
                "FileSettings.LightWeight.ImportLightWeightAssemblies",
                "FileSettings.LightWeight.ImportSaveHeavyLoadLight",
                "FileSettings.LightWeight.ImportLightWeightAssembliesAndGeometry",
                "FileSettings.FeatherWeight.ImportFeatherWeight"
            };
            public static readonly string Name = string.Join("|", names);
        }
        
        /// <summary>
        /// Gets or sets the completeness of the current import file.
        /// </summary>
        [DefaultValue(ImportCompleteness.Everything)]
        public ImportCompleteness Completeness
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="Completeness" /> is changed.
        /// </summary>
        /// <seealso cref="Completeness" />
        /// <seealso cref="ImportParameters.Completeness" />
        public static event EventHandler<EventArgs> CompletenessChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(CompletenessSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(CompletenessSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class CleanUpBodiesSetting
        {
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.CleanAndSimplifyGeometry && settings.FileSettings.ImportProcessing.ImproveImportedBodies;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.CleanAndSimplifyGeometry = value;
                if (value)
                {
                    settings.FileSettings.ImportProcessing.ImproveImportedBodies = true;
                }
            }
            private static readonly string[] names = new string[]
            {
                "FileSettings.ImportProcessing.CleanAndSimplifyGeometry",
                "FileSettings.ImportProcessing.ImproveImportedBodies"
            };
            public static readonly string Name = string.Join("|", names);
        }
        
        /// <summary>
        /// Gets or sets whether imported bodies will be cleaned up, simplified, and checked for errors.
        /// </summary>
        [DefaultValue(false)]
        public bool CleanUpBodies
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="CleanUpBodies" /> is changed.
        /// </summary>
        /// <seealso cref="CleanUpBodies" />
        /// <seealso cref="ImportParameters.CleanUpBodies" />
        public static event EventHandler<EventArgs> CleanUpBodiesChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(CleanUpBodiesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(CleanUpBodiesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class StitchSurfacesSetting
        {
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.StitchNearbySurfacesTogether && settings.FileSettings.ImportProcessing.ImproveImportedBodies;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.StitchNearbySurfacesTogether = value;
                if (value)
                {
                    settings.FileSettings.ImportProcessing.ImproveImportedBodies = true;
                }
            }
            private static readonly string[] names = new string[]
            {
                "FileSettings.ImportProcessing.StitchNearbySurfacesTogether",
                "FileSettings.ImportProcessing.ImproveImportedBodies"
            };
            public static readonly string Name = string.Join("|", names);
        }
        
        /// <summary>
        /// Gets or sets whether nearby surface bodies will be stitched together, using the <see cref="StitchTolerance" /> option.
        /// </summary>
        [DefaultValue(false)]
        public bool StitchSurfaces
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="StitchSurfaces" /> is changed.
        /// </summary>
        /// <seealso cref="StitchSurfaces" />
        /// <seealso cref="ImportParameters.StitchSurfaces" />
        public static event EventHandler<EventArgs> StitchSurfacesChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(StitchSurfacesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(StitchSurfacesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class StitchToleranceSetting
        {
            public const string Name = "FileSettings.ImportProcessing.StitchTolerance";
            public static double GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.StitchTolerance;
            }
            public static void SetValue(UserSettings settings, double value)
            {
                settings.FileSettings.ImportProcessing.StitchTolerance = (value == 0.0) ? OblaLio.Geometry.Accuracy.LengthAccuracy : value;
            }
        }
        
        /// <summary>
        /// Gets or sets the distance that bodies can be apart from each other but still stitch to each other. A value of zero uses the default length accuracy.
        /// </summary>
        [DefaultValue(0)]
        public double StitchTolerance
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="StitchTolerance" /> is changed.
        /// </summary>
        /// <seealso cref="StitchTolerance" />
        /// <seealso cref="ImportParameters.StitchTolerance" />
        public static event EventHandler<EventArgs> StitchToleranceChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged("FileSettings.ImportProcessing.StitchTolerance", new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged("FileSettings.ImportProcessing.StitchTolerance", new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportCurvesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportFreeCurves";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportFreeCurves;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportFreeCurves = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether free-standing curves in an imported file will be brought into the document.
        /// </summary>
        [DefaultValue(false)]
        public bool ImportCurves
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportCurves" /> is changed.
        /// </summary>
        /// <seealso cref="ImportCurves" />
        /// <seealso cref="ImportParameters.ImportCurves" />
        public static event EventHandler<EventArgs> ImportCurvesChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportCurvesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportCurvesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportPointsSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportPoints";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportPoints;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportPoints = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether free-standing points in an imported file will be brought into the document.
        /// </summary>
        [DefaultValue(false)]
        public bool ImportPoints
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportPoints" /> is changed.
        /// </summary>
        /// <seealso cref="ImportPoints" />
        /// <seealso cref="ImportParameters.ImportPoints" />
        public static event EventHandler<EventArgs> ImportPointsChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportPointsSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportPointsSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportNamesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportObjectNames";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportObjectNames;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportObjectNames = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether object names in the imported file will be brought into the document.
        /// </summary>
        [DefaultValue(false)]
        public bool ImportNames
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportNames" /> is changed.
        /// </summary>
        /// <seealso cref="ImportNames" />
        /// <seealso cref="ImportParameters.ImportNames" />
        public static event EventHandler<EventArgs> ImportNamesChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportNamesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportNamesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportAsLightweightSetting
        {
            public const string Name = "FileSettings.LightweightImport";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.LightweightImport;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.LightweightImport = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether imported models will be created as lightweight references rather than heavyweight components.
        /// </summary>
        [DefaultValue(false)]
        public bool ImportAsLightweight
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportAsLightweight" /> is changed.
        /// </summary>
        /// <seealso cref="ImportAsLightweight" />
        /// <seealso cref="ImportParameters.ImportAsLightweight" />
        public static event EventHandler<EventArgs> ImportAsLightweightChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportAsLightweightSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportAsLightweightSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportPlanesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportPlanes";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportPlanes;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportPlanes = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether imported planes will be brought into the document.
        /// </summary>
        /// <seealso cref="ImportParameters.ImportPlanes" />
        [DefaultValue(false)]
        public bool ImportPlanes
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportPlanes" /> is changed.
        /// </summary>
        /// <seealso cref="ImportPlanes" />
        /// <seealso cref="ImportParameters.ImportPlanes" />
        public static event EventHandler<EventArgs> ImportPlanesChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportPlanesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportPlanesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportAxesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportAxes";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportAxes;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportAxes = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether imported axes will be brought into the document.
        /// </summary>
        /// <seealso cref="ImportParameters.ImportAxes" />
        [DefaultValue(false)]
        public bool ImportAxes
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportAxes" /> is changed.
        /// </summary>
        /// <seealso cref="ImportAxes" />
        /// <seealso cref="ImportParameters.ImportAxes" />
        public static event EventHandler<EventArgs> ImportNamesAxes
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportAxesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportAxesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportCoordinateSystemsSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportCoordinateSystems";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportCoordinateSystems;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportCoordinateSystems = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether imported coordinate systems will be brought into the document.
        /// </summary>
        /// <seealso cref="ImportParameters.ImportCoordinateSystems" />
        [DefaultValue(false)]
        public bool ImportCoordinateSystems
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportCoordinateSystems" /> is changed.
        /// </summary>
        /// <seealso cref="ImportCoordinateSystems" />
        /// <seealso cref="ImportParameters.ImportCoordinateSystems" />
        public static event EventHandler<EventArgs> ImportCoordinateSystemsChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportCoordinateSystemsSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportCoordinateSystemsSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportComponentPropertiesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportComponentProperties";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportComponentProperties;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportComponentProperties = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether component properties such as density and joints will be imported.
        /// </summary>
        [DefaultValue(true)]
        public bool ImportComponentProperties
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportComponentProperties" /> is changed.
        /// </summary>
        /// <seealso cref="ImportComponentProperties" />
        /// <seealso cref="ImportParameters.ImportComponentProperties" />
        public static event EventHandler<EventArgs> ImportComponentPropertiesChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportComponentPropertiesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportComponentPropertiesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportHiddenComponentsAndGeometrySetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportHiddenComponentsAndGeometry";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ComponentSettings.AllowHiddenImport;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ComponentSettings.AllowHiddenImport = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether hidden components and geometry will be imported.
        /// </summary>
        [DefaultValue(false)]
        public bool ImportHiddenComponentsAndGeometry
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportHiddenComponentsAndGeometry" /> is changed.
        /// </summary>
        /// <seealso cref="ImportHiddenComponentsAndGeometry" />
        /// <seealso cref="ImportParameters.ImportHiddenComponentsAndGeometry" />
        public static event EventHandler<EventArgs> ImportHiddenComponentsAndGeometryChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportHiddenComponentsAndGeometrySetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportHiddenComponentsAndGeometrySetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImproveImportedDataSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImproveImportedData";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImproveImportedBodies;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImproveImportedBodies = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether imported bodies will be fixed in cases where graphics looks out of sync with the mathematical definition.
        /// </summary>
        [DefaultValue(true)]
        public bool ImproveImportedData
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImproveImportedData" /> is changed.
        /// </summary>
        /// <seealso cref="ImproveImportedData" />
        /// <seealso cref="ImportParameters.ImproveImportedData" />
        public static event EventHandler<EventArgs> ImproveImportedDataChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImproveImportedDataSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImproveImportedDataSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class HealBodiesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.BodyHealing";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.BodyHealingLevel > 0;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                int healingLevel = 0;
                if (value)
                {
                    healingLevel = 1;
                }
                settings.FileSettings.ImportProcessing.BodyHealingLevel = healingLevel;
            }
        }
        
        /// <summary>
        /// Gets or sets whether imported bodies will be healed during import.
        /// </summary>
        [DefaultValue(false)]
        public bool HealBodies
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="HealBodies" /> is changed.
        /// </summary>
        /// <seealso cref="HealBodies" />
        /// <seealso cref="ImportParameters.HealBodies" />
        public static event EventHandler<EventArgs> HealBodiesChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(HealBodiesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(HealBodiesSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportMaterialsSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportMaterials";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportMaterials;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportMaterials = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether materials will be imported.
        /// </summary>
        [DefaultValue(false)]
        public bool ImportMaterials
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportMaterials" /> is changed.
        /// </summary>
        /// <seealso cref="ImportMaterials" />
        /// <seealso cref="ImportParameters.ImportMaterials" />
        public static event EventHandler<EventArgs> ImportMaterialsChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportMaterialsSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportMaterialsSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class ImportEmptyComponentsSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportEmptyParts";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportEmptyParts;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportEmptyParts = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether components in the imported file will be brought into the document even if they lack geometry.
        /// </summary>
        /// <seealso cref="LargeImportEmptyComponents" />
        [DefaultValue(false)]
        public bool ImportEmptyComponents
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="ImportEmptyComponents" /> is changed.
        /// </summary>
        /// <seealso cref="ImportEmptyComponents" />
        /// <seealso cref="ImportParameters.ImportEmptyComponents" />
        public static event EventHandler<EventArgs> ImportEmptyComponentsChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(ImportEmptyComponentsSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(ImportEmptyComponentsSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class LargeImportFileSizeSetting
        {
            public const string Name = "FileSettings.ImportProcessing.LargeImportFileSize";
            public static double GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.LargeImportFileSize;
            }
            public static void SetValue(UserSettings settings, double value)
            {
                settings.FileSettings.ImportProcessing.LargeImportFileSize = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the size in MB of a CAD file above which <see cref="LargeImportEmptyComponents" /> applies during import.
        /// </summary>
        /// <seealso cref="LargeImportEmptyComponents" />
        /// <seealso cref="LargeImportMinimumSize" />
        [DefaultValue(1)]
        public double LargeImportFileSize
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="LargeImportFileSize" /> is changed.
        /// </summary>
        /// <seealso cref="LargeImportFileSize" />
        /// <seealso cref="ImportParameters.LargeImportFileSize" />
        public static event EventHandler<EventArgs> LargeImportFileSizeChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(LargeImportFileSizeSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(LargeImportFileSizeSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class LargeImportEmptyComponentsSetting
        {
            public const string Name = "FileSettings.ImportProcessing.LargeImportEmptyComponents";
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.LargeImportEmptyParts;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.LargeImportEmptyParts = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether components in imported files that are equal to or exceed the value of <see cref="LargeImportFileSize" /> setting (in MB) will be brought into the document even if they lack geometry.
        /// </summary>
        /// <seealso cref="LargeImportFileSize" />
        /// <seealso cref="LargeImportMinimumSize" />
        [DefaultValue(false)]
        public bool LargeImportEmptyComponents
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="LargeImportEmptyComponents" /> is changed.
        /// </summary>
        /// <seealso cref="LargeImportEmptyComponents" />
        /// <seealso cref="ImportParameters.LargeImportEmptyComponents" />
        public static event EventHandler<EventArgs> LargeImportEmptyComponentsChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(LargeImportEmptyComponentsSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(LargeImportEmptyComponentsSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        private static class LargeImportMinimumSizeSetting
        {
            public const string Name = "FileSettings.ImportProcessing.LargeImportMinimumSizeSetting";
            public static Nullable<double> GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.LargeImportMinimumSize;
            }
            public static void SetValue(UserSettings settings, Nullable<double> value)
            {
                settings.FileSettings.ImportProcessing.LargeImportMinimumSize = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the minimum size of an import file that will have the <see cref="LargeImportEmptyComponents" /> option applied.
        /// </summary>
        /// <seealso cref="LargeImportEmptyComponents" />
        [DefaultValue((string) null)]
        public Nullable<double> LargeImportMinimumSize
        {
            get;
            set;
        }
        
        /// <summary>
        /// Occurs when a setting that affects the value of <see cref="LargeImportMinimumSize" /> is changed.
        /// </summary>
        /// <seealso cref="LargeImportMinimumSize" />
        /// <seealso cref="ImportParameters.LargeImportMinimumSize" />
        public static event EventHandler<EventArgs> LargeImportMinimumSizeChanged
        {
            add
            {
                OptionsStatic.Instance.Add_SettingChanged(LargeImportMinimumSizeSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
            remove
            {
                OptionsStatic.Instance.Remove_SettingChanged(LargeImportMinimumSizeSetting.Name, new EventHandlerShim<EventArgs>(value));
            }
        }
        
        /// <summary>
        /// Gets the options used when importing ACIS files.
        /// </summary>
        public AcisImportOptions Acis
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets the options used when importing CATIA files.
        /// </summary>
        public CatiaImportOptions Catia
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets the options used when importing STL files.
        /// </summary>
        public StlImportOptions Stl
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets the options used when importing OBJ files.
        /// </summary>
        public ObjImportOptions Obj
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets or sets the options used when importing Workbench files.
        /// </summary>
        public WorkbenchImportOptions Workbench
        {
            get;
            set;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportOptions" /> class.
        /// </summary>
        public static ImportOptions Create()
        {
            return ApplicationStatic.Instance.CreateImportOptions();
        }
        
        internal ImportOptions()
        {
            OptionsHelper.SetDefaults(this);
            Acis = new AcisImportOptions();
            Catia = new CatiaImportOptions();
            Stl = new StlImportOptions();
            Obj = new ObjImportOptions();
            Workbench = new WorkbenchImportOptions();
        }
        
        internal ImportOptions(UserSettings settings)
        {
            CreateExternalAssembly = CreateExternalAssemblySetting.GetValue(settings);
            UseMatchingDocuments = UseMatchingDocumentsSetting.GetValue(settings);
            Completeness = CompletenessSetting.GetValue(settings);
            CleanUpBodies = CleanUpBodiesSetting.GetValue(settings);
            StitchSurfaces = StitchSurfacesSetting.GetValue(settings);
            StitchTolerance = StitchToleranceSetting.GetValue(settings);
            ImportCurves = ImportCurvesSetting.GetValue(settings);
            ImportPoints = ImportPointsSetting.GetValue(settings);
            ImportNames = ImportNamesSetting.GetValue(settings);
            ImportAsLightweight = ImportAsLightweightSetting.GetValue(settings);
            ImportPlanes = ImportPlanesSetting.GetValue(settings);
            ImportAxes = ImportAxesSetting.GetValue(settings);
            ImportCoordinateSystems = ImportCoordinateSystemsSetting.GetValue(settings);
            ImportComponentProperties = ImportComponentPropertiesSetting.GetValue(settings);
            ImportHiddenComponentsAndGeometry = ImportHiddenComponentsAndGeometrySetting.GetValue(settings);
            ImproveImportedData = ImproveImportedDataSetting.GetValue(settings);
            HealBodies = HealBodiesSetting.GetValue(settings);
            ImportMaterials = ImportMaterialsSetting.GetValue(settings);
            ImportEmptyComponents = ImportEmptyComponentsSetting.GetValue(settings);
            LargeImportFileSize = LargeImportFileSizeSetting.GetValue(settings);
            LargeImportEmptyComponents = LargeImportEmptyComponentsSetting.GetValue(settings);
            LargeImportMinimumSize = LargeImportMinimumSizeSetting.GetValue(settings);
            Acis = new AcisImportOptions(settings);
            Catia = new CatiaImportOptions(settings);
            Stl = new StlImportOptions(settings);
            Obj = new ObjImportOptions(settings);
            Workbench = new WorkbenchImportOptions(settings);
        }
        
        internal void Apply(UserSettings settings)
        {
            CreateExternalAssemblySetting.SetValue(settings, CreateExternalAssembly);
            UseMatchingDocumentsSetting.SetValue(settings, UseMatchingDocuments);
            CompletenessSetting.SetValue(settings, Completeness);
            CleanUpBodiesSetting.SetValue(settings, CleanUpBodies);
            StitchSurfacesSetting.SetValue(settings, StitchSurfaces);
            StitchToleranceSetting.SetValue(settings, StitchTolerance);
            ImportCurvesSetting.SetValue(settings, ImportCurves);
            ImportPointsSetting.SetValue(settings, ImportPoints);
            ImportNamesSetting.SetValue(settings, ImportNames);
            ImportAsLightweightSetting.SetValue(settings, ImportAsLightweight);
            ImportPlanesSetting.SetValue(settings, ImportPlanes);
            ImportAxesSetting.SetValue(settings, ImportAxes);
            ImportCoordinateSystemsSetting.SetValue(settings, ImportCoordinateSystems);
            ImportComponentPropertiesSetting.SetValue(settings, ImportComponentProperties);
            ImportHiddenComponentsAndGeometrySetting.SetValue(settings, ImportHiddenComponentsAndGeometry);
            ImproveImportedDataSetting.SetValue(settings, ImproveImportedData);
            HealBodiesSetting.SetValue(settings, HealBodies);
            ImportMaterialsSetting.SetValue(settings, ImportMaterials);
            ImportEmptyComponentsSetting.SetValue(settings, ImportEmptyComponents);
            LargeImportFileSizeSetting.SetValue(settings, LargeImportFileSize);
            LargeImportEmptyComponentsSetting.SetValue(settings, LargeImportEmptyComponents);
            LargeImportMinimumSizeSetting.SetValue(settings, LargeImportMinimumSize);
            Acis.Apply(settings);
            Catia.Apply(settings);
            Stl.Apply(settings);
            Obj.Apply(settings);
            Workbench.Apply(settings);
        }
        
        /// <exclude />
        IOptions IOptions.Capture(UserSettings settings)
        {
            return new ImportOptions(settings);
        }
        
        /// <exclude />
        void IOptions.Apply(UserSettings settings)
        {
            Apply(settings);
        }
    }
}

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// How much of a file an import brings in.
    /// </summary>
    public enum ImportCompleteness
    {
        /// <summary>Everything: structure, rendering and geometry.</summary>
        Everything,
        /// <summary>The structure alone.</summary>
        Structure,
        /// <summary>The structure and its rendering.</summary>
        StructureAndRendering,
        /// <summary>The structure and its rendering, with the full data saved as a backup.</summary>
        StructureAndRenderingWithBackup
    }

    /// <summary>
    /// Options used when importing files of one format.
    /// </summary>
    public class AcisImportOptions : RemoteObject
    {
        internal AcisImportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        internal AcisImportOptions(UserSettings settings)
        {
        }

        internal void Apply(UserSettings settings)
        {
        }
    }

    /// <summary>
    /// Options used when importing files of one format.
    /// </summary>
    public class CatiaImportOptions : RemoteObject
    {
        internal CatiaImportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        internal CatiaImportOptions(UserSettings settings)
        {
        }

        internal void Apply(UserSettings settings)
        {
        }
    }

    /// <summary>
    /// Options used when importing STL files.
    /// </summary>
    public class StlImportOptions : RemoteObject
    {
        internal StlImportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        internal StlImportOptions(UserSettings settings)
        {
        }

        internal void Apply(UserSettings settings)
        {
        }
    }

    /// <summary>
    /// Options used when importing OBJ files.
    /// </summary>
    public class ObjImportOptions : RemoteObject
    {
        internal ObjImportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        internal ObjImportOptions(UserSettings settings)
        {
        }

        internal void Apply(UserSettings settings)
        {
        }
    }

    /// <summary>
    /// Options used when importing files of one format.
    /// </summary>
    public class WorkbenchImportOptions : RemoteObject
    {
        internal WorkbenchImportOptions()
        {
            OptionsHelper.SetDefaults(this);
        }

        internal WorkbenchImportOptions(UserSettings settings)
        {
        }

        internal void Apply(UserSettings settings)
        {
        }
    }
}
