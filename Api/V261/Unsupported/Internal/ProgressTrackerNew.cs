using System;
using OblaLio.Geometry;
using IDisposable = System.IDisposable;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Creates a progress tracking object that reports progress to 
    /// the status bar and optionally to a popup window.
    /// </summary>
    public class ProgressTrackerNew : RemoteObject, IDisposable
    {
        #region Member variables

        private bool usePopupWindow;
        private ProgressTrackerTask _trackerTask;

        static ProgressTrackerStatic2 Static
        {
            get { return ProgressTrackerStatic2.Instance; }
        }

        ProgressTrackerTask Tracker
        {
            get { return _trackerTask; }
        }

        // Local copies of title and message so that setting after
        //  popup is step has no affect. (backwards compat)
        string title = string.Empty;
        string message = string.Empty;
        #endregion

        #region Constructors

        internal ProgressTrackerNew(int stepCount, int delay, int numParallelTasks)
        {
            var options = new ProgressTrackerTask.Options()
            {
                PopupOptions = ProgressPopupOptions.NoPopup,
            };

            if (delay > 0)
            {
                options.Delay = true;
                options.DelayValue = delay / 1000.0;
            }
            else
            {
                options.Delay = false;
            }

            options.NumParallelTasks = numParallelTasks;

            _trackerTask = new ProgressTrackerTask(null, stepCount, options);
        }

        /// <summary>
        /// Default Constructor, creates tracker using default values.
        /// </summary>
        /// <param name="stepCount">The total number of steps the operation takes.
        /// <para>If set to 0, the progress bar
        /// will go through an indeterminate animation until the calling program ends.</para></param>
        /// <returns>A new progress tracker instance.</returns>
        public static ProgressTrackerNew Create(int stepCount)
        {
            return Create(stepCount, 500);
        }

        /// <summary>
        /// Constructor that takes an initial delay.
        /// </summary>
        /// <param name="stepCount">The total number of steps the operation takes.
        /// <para>If set to 0, the progress bar
        /// will go through an indeterminate animation until the calling program ends.</para></param>
        /// <param name="delay">The amount of time, in milliseconds, before the creation of the tracker UI. (default is 500 milliseconds). </param>
        /// <returns>A new progress tracker instance.</returns>
        public static ProgressTrackerNew Create(int stepCount, int delay)
        {
            var result = Static.Create(stepCount, delay, 0);

            // Keep the result alive until the garbage collector knows that it is no longer being referenced (e.g.: refactor API3 methods).
            // Due to how the ExecuteCall method uses threading and a SynchronizationContext to manage the creation of a ProgressTrackerNew instance, the
            // ProgressTrackerStatic2 instance (called above <Static.Create(stepCount, delay)) can sometimes be finalized before the new ProgressTrackerNew has completed
            // creation. This causes a semi-random disposal of the ProgressTrackerNew resulting in strange behaviors. Making a call to the KeepAlive ensures that the
            // ProgressTrackerStatic2 instance is not finalized until after the ProgressTrackerNew is running.
            Api.KeepAlive(result, true);
            
            return result;
        }

        /// <summary>
        /// Constructor that creates a ProgressTrackerNew object capable of pseudo-parallel execution.
        /// </summary>
        /// <param name="stepCount">The total number of steps the operation takes.</param>
        /// <param name="delay">The delay in milliseconds before the popup window appears, if enabled.</param>
        /// <param name="numParallelTasks">The number of parallel operations that will occur.</param>
        /// <returns>A new instance of the ProgressTrackerNew class.</returns>
        public static ProgressTrackerNew CreateParallel(int stepCount, int delay, int numParallelTasks)
        {
            var result = Static.Create(stepCount, delay, numParallelTasks);

            Api.KeepAlive(result, true);

            return result;
        }

        #endregion

        /// <summary>
        /// Recommended to set the delay to 0 if reporting parallel tracking. There is 
        /// no benefit to having a status bar that is indicating a parallel operation track.
        /// </summary>
        public bool UsePopupWindow
        {
            get { return usePopupWindow; }
            set
            {
                usePopupWindow = value;
                Tracker.SetShowPopup(value);
            }
        }

        /// <summary>
        /// Set the title of the popup window. Title is a string of variable length. You can include line-feed characters to position the message lines. Line-feed characters must be added explicitly, no automatic word wrap is performed in the popup window display. Do not include new-line characters as titles will always display on a single line.
        /// </summary>
        public string Title
        {
            get { return title; }
            set
            {
                Argument.ObjectIsNotNull("value", value);
                title = value;
                Tracker.SetTitle(title);
            }
        }

        /// <summary>
        /// Set the message of the popup window. Message is a string of variable length. You can include line-feed characters to position the message lines. Line-feed characters must be added explicitly, no automatic word wrap is performed in the popup window display. Do not include new-line characters as messages will always display on a single line.
        /// </summary>
        public string Message
        {
            get { return message; }
            set
            {
                Argument.ObjectIsNotNull("value", value);
                message = value;
                Tracker.SetMessage(message);
            }
        }

        public int StepCount
        {
            get { return Tracker.StepCount; }
        }

        public int Progress
        {
            get { return Tracker.StepNumber; }
            set
            {
                if (!Tracker.HasProgressTracker)
                    return;

                if (!ProgressIsInRange(value))
                    throw new ArgumentOutOfRangeException("value", string.Format("Value must not be less than 0 or greater than StepCount ({0}).", StepCount));

                Tracker.Step(value, Message);
            }
        }

        bool ProgressIsInRange(int position)
        {
            if (0 <= position && position <= StepCount)
                return true;

            return false;
        }

        public void Dispose()
        {
            Tracker.Dispose();
        }
    }
}
