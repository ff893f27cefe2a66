// Stand-in for the CAD application (host): the test tracker managers, one per document, each keeping the objects added,
// removed and changed that it is told of; the modeler's ray-fire options, which keep their values; and the session's status
// queue, which keeps the messages reported to it.
using System.Collections.Generic;

namespace OblaLio
{
    public class RemoteTrackerManager
    {
        static readonly Dictionary<IDocument, RemoteTrackerManager> managers = new Dictionary<IDocument, RemoteTrackerManager>();

        public RemoteTrackerManager(IDocument document)
        {
            lock (managers)
                managers[document] = this;
        }

        public IList<IEvaluation> Added { get; } = new List<IEvaluation>();
        public IList<IEvaluation> Removed { get; } = new List<IEvaluation>();
        public IList<IEvaluation> Changed { get; } = new List<IEvaluation>();

        public static bool TryGetManager(IDocument document, out RemoteTrackerManager manager)
        {
            lock (managers)
                return managers.TryGetValue(document, out manager);
        }

        public static bool TryRemoveTrackerManager(IDocument document)
        {
            lock (managers)
                return managers.Remove(document);
        }

        public void GetChanges(out IList<IEvaluation> added, out IList<IEvaluation> removed, out IList<IEvaluation> changed)
        {
            added = new List<IEvaluation>(Added);
            removed = new List<IEvaluation>(Removed);
            changed = new List<IEvaluation>(Changed);
        }
    }
}

namespace OblaLio.Modeler
{
    public class RayFireOptions
    {
        public OblaLio.Geometry.Direction Direction { get; set; }
        public double MaxDistance { get; set; }
        public double MinDistance { get; set; }
        public int MaxHits { get; set; }
        public bool PickBackFaces { get; set; }
        public double Radius { get; set; }
        public bool RequestParams { get; set; }
        public bool TightTolerance { get; set; }
        public bool RequestSecondary { get; set; }
    }
}

namespace OblaLio.UserInterface
{
    // The session's status messages, kept in the order they are reported.
    public class StatusQueue
    {
        readonly List<string> messages = new List<string>();

        public IList<string> Messages
        {
            get { lock (messages) return messages.ToArray(); }
        }

        public void ReportStatus(string message)
        {
            lock (messages)
                messages.Add(message);
        }
    }
}
