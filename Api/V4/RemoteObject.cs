namespace OblaLio.Api.V4
{
    using System;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Base for API objects; routes each call through licence checks, write tracking and thread
    /// selection.
    /// </summary>
    public abstract class RemoteObject : MarshalByRefObject
    {
        internal enum Access
        {
            Read,
            Write,
            PermittedWrite
        }

        internal enum UseThread
        {
            Main,
            Any
        }

        /// <summary>
        /// A parameterless function giving a value; the twin of <see cref="Task"/> for Result.
        /// </summary>
        internal delegate T GetValue<T>();

        /// <summary>
        /// Taken by Execute for reads and writes; taskWithWriterLock lets nested calls from the
        /// owning task through.
        /// </summary>
        private static readonly ReaderWriterLock readerWriterLock = new ReaderWriterLock();
        /// <summary>
        /// Holds the TaskId that currently owns a write, or -1 when no write is running.
        /// </summary>
        private static int taskWithWriterLock = -1;
        /// <summary>
        /// Last id handed out by ExecuteReleasingMainThread.
        /// </summary>
        private static int lastTaskId;
        /// <summary>
        /// Per-thread id; ExecuteOnMainThread and ExecuteReleasingMainThread copy it onto the
        /// thread that actually runs the task.
        /// </summary>
        [ThreadStatic] internal static int TaskId;

        #region Execute methods

        /// <summary>
        /// Checks the licence first, so an unlicensed call throws before any task runs or any state
        /// changes.
        /// </summary>
        internal static void Execute(Access access, UseThread useThread, Task task)
        {
            License.CheckLicenseForApi();

            bool writerLockAcquired = false;
            bool readerLockAcquired = false;
            bool unlockWriteLockOnExit = false;
            TraversalLock traverseThread = null;
            try
            {
                switch (access)
                {
                    case Access.Read:
                        // Because the SKP API provides certain events/notifcations every time a change
                        // is made (e.g. DocObject.Event.OnUpdate), the API code itself can raise <read>
                        // events (e.g. DocObjectIdentifier.Modified) while a change is being made. These
                        // are handled directly by the API code in this case; no deadlock occurs. We
                        // detect this situation by noting which task has a write lock and comparing
                        // it with the ID of the currently running task.
                        if (taskWithWriterLock != TaskId)
                        {
                            readerWriterLock.AcquireReaderLock(Timeout.Infinite);
                            readerLockAcquired = true;
                        }
                        break;

                    case Access.Write:
                        // Ensure that write operations are only performed from within Command.Execute(),
                        // so changes are properly wrapped and can be undone
                        if ((bool) Command.CommandIsInProgress == false)
                        {
                            // Throws before taskWithWriterLock is set, so nothing needs undoing in
                            // finally.
                            throw new InvalidOperationException("Modification API calls are only allowed inside a Command.Execute handler.");
                        }

                        // Lock this if we are going to be modifying a table.  This guards against
                        // the main thread from iterating over the Document's table in an exception way.
                        if (useThread != UseThread.Main)
                        {
                            // Only taken off the main thread; work queued to the main thread
                            // cannot run alongside its own table iteration.
                            traverseThread = new TraversalLock();
                        }
                        break;

                    case Access.PermittedWrite:
                        // Allows specific API calls which are allowed to call Command.Execute()
                        break;
                }
                // A nested write from the task that already owns the write leaves ownership alone,
                // so only the outermost call clears it.
                if (access != Access.Read && taskWithWriterLock != TaskId)
                {
                    readerWriterLock.AcquireWriterLock(Timeout.Infinite);
                    writerLockAcquired = true;
                    taskWithWriterLock = TaskId;
                    unlockWriteLockOnExit = true;
                }

                switch (useThread)
                {
                    case UseThread.Main:
                        // Queue actions for the main thread
                        ExecuteOnMainThread(task);
                        break;
                    case UseThread.Any:
                    default:
                        task();
                        break;
                }
            }
            finally
            {
                if (traverseThread != null)
                {
                    traverseThread.Dispose();
                }
                if (unlockWriteLockOnExit)
                {
                    // Cleared in finally so an exception inside the task cannot leave writes
                    // marked as owned.
                    taskWithWriterLock = -1;
                }
                if (writerLockAcquired)
                {
                    readerWriterLock.ReleaseWriterLock();
                }
                if (readerLockAcquired)
                {
                    readerWriterLock.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// A null task is ignored. Invoke blocks the caller until the main thread has run the task.
        /// </summary>
        internal static void ExecuteOnMainThread(Task task)
        {
            if (task == null)
            {
                return;
            }

            Form mainForm = ApplicationHelper.MainForm;
            try
            {
                if (mainForm.InvokeRequired)
                {
                    // Give the operation's task id to the main thread and wait for the operation to complete
                    int id = TaskId;
                    mainForm.Invoke(new Task(delegate
                        {
                            // Without this the main thread would run with its own TaskId, and
                            // nested reads or writes would not match the owning task.
                            TaskId = id;
                            task();
                        }));
                }
                else
                {
                    // We are already on the main thread
                    task();
                }
            }
            catch (ObjectDisposedException)
            {
                // The main form can be disposed during shut down.
                // If stopped during beginInvoke, EndInvoke throws an ObjectDisposedException
            }
        }

        /// <summary>
        /// Off the main thread the task runs inline; on the main thread it moves to a background
        /// thread so the main thread is free again.
        /// </summary>
        internal static void ExecuteReleasingMainThread(Task task)
        {
            if (task == null)
            {
                return;
            }

            if (ApplicationHelper.MainForm.InvokeRequired)
            {
                task();
            }
            else
            {
                // Assign a new task id for the background thread,
                // returning control to the main thread
                int id = Interlocked.Increment(ref lastTaskId);
                // Does not wait; the caller returns before the task has run.
                ThreadHelper.StartBackgroundThread(delegate
                    {
                        TaskId = id;
                        task();
                    });
            }
        }

        #endregion Execute methods

        #region Result methods

        /// <summary>
        /// Returns default(T) if the task never assigns result, such as when the main form is
        /// disposed during shutdown.
        /// </summary>
        internal static T Result<T>(Access access, UseThread useThread, GetValue<T> getResult)
        {
            T result = default(T);
            Execute(access, useThread, delegate { result = getResult(); });
            return result;
        }

        /// <summary>
        /// Runs on any thread.
        /// </summary>
        internal static T Result<T>(Access access, GetValue<T> getResult)
        {
            return Result(access, UseThread.Any, getResult);
        }

        #endregion Result methods

        #region Methods

        internal static bool IsLocked(Access access)
        {
            switch (access)
            {
                case Access.Read:
                    return readerWriterLock.IsReaderLockHeld;
                case Access.Write:
                case Access.PermittedWrite:
                    return readerWriterLock.IsWriterLockHeld;
                default:
                    return false;
            }
        }

        #endregion Methods
    }
}
