// Stand-in for the CAD application (host): the journal of the session - it keeps the entries recorded in it.
using System.Collections.Generic;

namespace OblaLio.UserInterface
{
    public sealed class Journal
    {
        static readonly Journal current = new Journal();
        readonly List<string> entries = new List<string>();

        Journal()
        {
        }

        public static Journal Current
        {
            get { return current; }
        }

        // Replaying the journal loads the add-in of this manifest under this name.
        public void RecordAutoLoadAddIn(string name, string manifest)
        {
            entries.Add("AutoLoadAddIn " + name + "\n" + manifest);
        }
    }
}
