/*
 * Serializable record of a document's import path and timestamp, read from the document once, when
 * constructed.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace OblaLio.Api.V261
{
    [Serializable]
    public class ImportData
    {
        internal ImportData(IDocument doc)
        {
            this.Path = doc.ImportData.Path;
            this.Date = doc.ImportData.Timestamp;
        }
        public string Path { get; }
        public DateTime Date { get; }
    }
}
