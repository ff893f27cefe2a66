namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// Tracks the changes that modeler operations make to topology.
    /// </summary>
    public class Tracker
    {
        private readonly OblaLio.Modeler.ITracker tracker;

        internal Tracker(OblaLio.Modeler.ITracker tracker)
        {
            this.tracker = tracker;
        }

        internal OblaLio.Modeler.ITracker InternalTracker
        {
            get { return tracker; }
        }
    }
}
