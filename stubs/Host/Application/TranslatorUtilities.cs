// Stand-in for the CAD application (host): plain file-name and file-type helpers that the API calls.
using System;

namespace OblaLio
{
    public static partial class FileName
    {
        public const string OblaLioFileExtension = ".oblalio";

        public static bool IsOblaLioFile(string path)
        {
            if (path == null)
                return false;
            return path.EndsWith(OblaLioFileExtension, StringComparison.OrdinalIgnoreCase);
        }
    }

    public enum AcisVersionEnum
    {
        V7,
        V15,
        V16,
        V17,
        V18
    }
}

namespace OblaLio.TranslatorUtilities
{
    public static class FileExtensions
    {
        public const string OblaLio = global::OblaLio.FileName.OblaLioFileExtension;
    }

    public enum FileTypes
    {
        UNKNOWN_FILE,
        OBLALIO_FILE,
        CATPART_FILE,
        CATPRODUCT_FILE,
        IGES_FILE,
        STEP_FILE,
        VDA_FILE,
        JT_FILE,
        X_T_FILE,
        X_B_FILE,
        SAT_FILE,
        SAB_FILE,
        THREE_DM_FILE,
        DWG_FILE,
        DXF_FILE,
        VRML_FILE,
        OBJ_FILE,
        XAML_FILE,
        STL_FILE,
        PNG_FILE,
        BMP_FILE,
        JPEG_FILE,
        GIF_FILE,
        TIFF_FILE
    }

    public static class TranUtil
    {
        public struct SuffixAndType
        {
            static readonly SuffixAndType[] table =
            {
                new SuffixAndType(FileExtensions.OblaLio, FileTypes.OBLALIO_FILE),
                new SuffixAndType(".CATPART", FileTypes.CATPART_FILE),
                new SuffixAndType(".CATPRODUCT", FileTypes.CATPRODUCT_FILE),
                new SuffixAndType(".IGS", FileTypes.IGES_FILE),
                new SuffixAndType(".IGES", FileTypes.IGES_FILE),
                new SuffixAndType(".STP", FileTypes.STEP_FILE),
                new SuffixAndType(".STEP", FileTypes.STEP_FILE),
                new SuffixAndType(".VDA", FileTypes.VDA_FILE),
                new SuffixAndType(".JT", FileTypes.JT_FILE),
                new SuffixAndType(".X_T", FileTypes.X_T_FILE),
                new SuffixAndType(".X_B", FileTypes.X_B_FILE),
                new SuffixAndType(".SAT", FileTypes.SAT_FILE),
                new SuffixAndType(".SAB", FileTypes.SAB_FILE),
                new SuffixAndType(".3DM", FileTypes.THREE_DM_FILE),
                new SuffixAndType(".DWG", FileTypes.DWG_FILE),
                new SuffixAndType(".DXF", FileTypes.DXF_FILE),
                new SuffixAndType(".WRL", FileTypes.VRML_FILE),
                new SuffixAndType(".OBJ", FileTypes.OBJ_FILE),
                new SuffixAndType(".XAML", FileTypes.XAML_FILE),
                new SuffixAndType(".STL", FileTypes.STL_FILE),
                new SuffixAndType(".PNG", FileTypes.PNG_FILE),
                new SuffixAndType(".BMP", FileTypes.BMP_FILE),
                new SuffixAndType(".JPG", FileTypes.JPEG_FILE),
                new SuffixAndType(".JPEG", FileTypes.JPEG_FILE),
                new SuffixAndType(".GIF", FileTypes.GIF_FILE),
                new SuffixAndType(".TIF", FileTypes.TIFF_FILE),
                new SuffixAndType(".TIFF", FileTypes.TIFF_FILE)
            };

            readonly string suffix;
            readonly FileTypes type;

            public SuffixAndType(string suffix, FileTypes type)
            {
                this.suffix = suffix;
                this.type = type;
            }

            public static FileTypes FindType(string path, out SuffixAndType found)
            {
                found = default(SuffixAndType);
                if (path == null)
                    return FileTypes.UNKNOWN_FILE;
                foreach (SuffixAndType entry in table)
                {
                    if (path.EndsWith(entry.suffix, StringComparison.OrdinalIgnoreCase))
                    {
                        found = entry;
                        return entry.type;
                    }
                }
                return FileTypes.UNKNOWN_FILE;
            }
        }
    }
}
