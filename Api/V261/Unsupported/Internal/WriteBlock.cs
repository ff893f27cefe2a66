namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Provides the functionality to execute a Task as a single undoable command.
    /// </summary>
    public class WriteBlock
    {
        static MelmedexWriteBlockStatic MelmedexWriteBlockStatic
        {
            get { return MelmedexWriteBlockStatic.Instance; }
        }

        /// <summary>
        /// Executes the code given in the task as a single undoable/redoable command in the main thread.
        /// </summary>
        /// <param name="text">Label for the command in addition to the string "Run Script:"</param>
        /// <param name="task">The client code that should be executed as a single undoable/redoable command.</param>
        public static void ExecuteTaskOnMainThread(string text, Task task)
        {
            if (task == null)
                return;

            MelmedexWriteBlockStatic.ExecuteTaskOnMainThread(text, new TaskShim(task), false);
        }

        /// <summary>
        /// Executes the code given in the task as a single undoable/redoable command without tracking any changes.
        /// </summary>
        /// <param name="text">Label for the command in addition to the string "Run Script:"</param>
        /// <param name="task">The client code that should be executed as a single undoable/redoable command.</param>
        public static void ExecuteWithoutTracking(string text, Task task)
        {
            if (task == null)
                return;

            MelmedexWriteBlockStatic.ExecuteWithoutTracking(text, new TaskShim(task), false);
        }

        /// <summary>
        /// Executes the code given in the task as a single undoable/redoable command
        /// on the main thread without tracking any changes.
        /// </summary>
        /// <param name="text">Label for the command in addition to the string "Run Script:"</param>
        /// <param name="task">The client code that should be executed as a single undoable/redoable command.</param>
        public static void ExecuteWithoutTrackingMainThread(string text, Task task)
        {
            if (task == null)
                return;

            MelmedexWriteBlockStatic.ExecuteWithoutTrackingMainThread(text, new TaskShim(task), false);
        }
    }
}
