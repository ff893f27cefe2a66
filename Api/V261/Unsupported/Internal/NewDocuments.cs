namespace OblaLio.Api.V261.Unsupported.Internal
{
    using System.Collections.Generic;

    /// <summary>
    /// Keeps the documents that API calls create, so that those left without a window are closed
    /// when the write block ends.
    /// </summary>
    internal static class NewDocuments
    {
        static readonly List<IDocument> documents = new List<IDocument>();

        public static void Add(IDocument document)
        {
            lock (documents)
                documents.Add(document);
        }

        public static void DeleteUnusedDocuments()
        {
            lock (documents)
            {
                foreach (IDocument document in documents)
                {
                    if (OblaLio.UserInterface.InteractionWindow.GetDocumentWindows(document).Count == 0)
                        DocManager.Instance.CloseDocument(document);
                }
                documents.Clear();
            }
        }
    }
}
