// Stand-in for the CAD application (host): a progress-tracker task that keeps its step count, step, title, message, popup
// choice and options, and stops tracking when disposed. No progress window is shown.
using System;

namespace OblaLio
{
    public enum ProgressPopupOptions
    {
        NoPopup
    }

    public class ProgressTrackerTask : IDisposable
    {
        public class Options
        {
            public ProgressPopupOptions PopupOptions { get; set; }
            public bool Delay { get; set; }
            public double DelayValue { get; set; }
            public int NumParallelTasks { get; set; }
        }

        bool disposed;

        public ProgressTrackerTask(string title, int stepCount, Options options)
        {
            Title = title;
            StepCount = stepCount;
            TrackerOptions = options;
            ProgressTracker.Instance.running++;
        }

        public Options TrackerOptions { get; private set; }
        public int StepCount { get; private set; }
        public int StepNumber { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }
        public bool ShowPopup { get; private set; }

        public bool HasProgressTracker
        {
            get { return !disposed; }
        }

        public void SetShowPopup(bool value)
        {
            ShowPopup = value;
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void Step(int stepNumber, string message)
        {
            StepNumber = stepNumber;
            Message = message;
        }

        public void Dispose()
        {
            if (!disposed)
                ProgressTracker.Instance.running--;
            disposed = true;
        }
    }

    // Runs while any progress-tracker task is open.
    public sealed class ProgressTracker
    {
        internal int running;

        public static ProgressTracker Instance { get; } = new ProgressTracker();

        public bool IsRunning
        {
            get { return running > 0; }
        }
    }
}
