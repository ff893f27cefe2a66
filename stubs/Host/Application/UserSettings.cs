// Stand-in for the CAD application (host): the user's settings - it keeps the STL export tessellation it is given.
using OblaLio.Geometry;

namespace OblaLio
{
    public sealed class UserSettings
    {
        static readonly UserSettings defaultSettings = new UserSettings();

        UserSettings()
        {
            // 0.75 mm from the surface and 20 degrees between neighbouring facets until the user
            // sets other values.
            StlTessellation = new TessellationInfo(0.00075, 20.0);
        }

        public static UserSettings Default
        {
            get { return defaultSettings; }
        }

        public TessellationInfo StlTessellation { get; set; }
    }
}
