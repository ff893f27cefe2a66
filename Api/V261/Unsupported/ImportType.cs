using OblaLio.Translator;

namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// How a file type is imported.
    /// </summary>
    public enum ImportType
    {
    }

    internal static class ImportTypeHelper
    {
        internal static ImportTypes ToInternal(ImportType importType)
        {
            return (ImportTypes)(int)importType;
        }
    }
}
