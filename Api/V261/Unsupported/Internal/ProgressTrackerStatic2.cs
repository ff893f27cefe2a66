/*
 * Creates progress trackers through a single lazily created instance, validating the step count
 * before constructing each tracker.
 */
namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio;
    using OblaLio.Api.V4;
    using OblaLio.Api.V261;
    using OblaLio.Api.V261.Geometry;
    using OblaLio.Api.V261.Unsupported;
    using OblaLio.Api.V261.Unsupported.Internal;
    using OblaLio.Commands.Scripting.Helpers;
    using OblaLio.Geometry;
    using OblaLio.UserInterface;

    class ProgressTrackerStatic2 : RemoteStatic
    {
        static ProgressTrackerStatic2 instance;
        public static ProgressTrackerStatic2 Instance
        {
            get { return instance ?? (instance = SingleCall.Create<ProgressTrackerStatic2>()); }
        }

        public ProgressTrackerNew Create(int stepCount, int delay, int numParallelTasks)
        {
            // Only the step count is checked; delay and the number of parallel tasks pass to the
            // constructor unchecked.
            Argument.ValueIsPositive("stepCount", stepCount);
            return new ProgressTrackerNew(stepCount, delay, numParallelTasks);
        }
    }
}
