// Stand-in for the CAD application: the callback it asks, when loading a document, where a referenced file now lies.
namespace OblaLio
{
    public interface IFileLoadResolver
    {
        bool Force { get; }

        string ResolvePath(string rootDocumentPath, string path);
    }

    public static class FileLoadResolution
    {
        // The path a referenced file is loaded from: the resolver's answer when it forces one or
        // the file is missing where the document says, otherwise the path as written.
        public static string Resolve(IFileLoadResolver resolver, string rootDocumentPath, string path)
        {
            if (resolver == null)
                return path;
            if (resolver.Force || !System.IO.File.Exists(path))
                return resolver.ResolvePath(rootDocumentPath, path) ?? path;
            return path;
        }
    }
}
