// Stand-in for the CAD application: the record of the file a document was imported from.
using System;

namespace OblaLio
{
    public class DocumentImportData
    {
        public string Path { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
