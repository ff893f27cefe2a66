using OblaLio.TranslatorUtilities;

namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// A file type that can be imported.
    /// </summary>
    public enum FileType
    {
    }

    internal static class FileTypeHelper
    {
        internal static FileTypes ToInternal(FileType fileType)
        {
            return (FileTypes)(int)fileType;
        }
    }
}
