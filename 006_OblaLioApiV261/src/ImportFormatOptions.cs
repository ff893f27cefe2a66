using System;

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
