// Stand-in for the CAD application (host): the user's settings - it keeps the STL export tessellation it is given.
using OblaLio.Geometry;

namespace OblaLio
{
    public sealed partial class UserSettings
    {
        static readonly UserSettings defaultSettings = new UserSettings();

        UserSettings()
        {
            // 0.75 mm from the surface and 20 degrees between neighbouring facets until the user
            // sets other values.
            StlTessellation = new TessellationInfo(0.00075, 20.0);
            FileSettings = new FileSettings(this);
        }

        public static UserSettings Default
        {
            get { return defaultSettings; }
        }

        public TessellationInfo StlTessellation { get; set; }

        // The settings of reading and writing files (see V261/FileSettings.cs).
        public FileSettings FileSettings { get; private set; }

        public bool FastImport
        {
            get { return fastImport; }
            set
            {
                fastImport = value;
                OnSettingChanged("FastImport");
            }
        }

        public bool ImportCreatesExternalAssembly
        {
            get { return importCreatesExternalAssembly; }
            set
            {
                importCreatesExternalAssembly = value;
                OnSettingChanged("ImportCreatesExternalAssembly");
            }
        }

        bool fastImport;
        bool importCreatesExternalAssembly;

        // Raised with the setting's name (its path, such as "FileSettings.Stl.Deviation") each
        // time a setting is set.
        public event System.EventHandler<SettingChangedEventArgs> SettingChanged;

        internal void OnSettingChanged(string name)
        {
            var handler = SettingChanged;
            if (handler != null)
                handler(this, new SettingChangedEventArgs(name));
        }
    }
}
