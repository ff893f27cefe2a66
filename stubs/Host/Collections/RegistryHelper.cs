// Stand-in for the CAD application (host): reads a path value from a registry key.
using System;
using Microsoft.Win32;

namespace OblaLio
{
    public static class RegistryHelper
    {
        public static string ExpandPath(RegistryKey key, string valueName)
        {
            if (key == null) throw new ArgumentNullException("key");
            string path = key.GetValue(valueName) as string;
            if (path == null) return null;
            return Environment.ExpandEnvironmentVariables(path.Trim().Trim('"'));
        }
    }
}
