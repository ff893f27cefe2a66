namespace OblaLio.Api.V4.Extensibility
{
    using System;
    using System.Threading;

    /// <summary>
    /// Base for add-ins living across a remoting boundary; each add-in is a MarshalByRefObject so
    /// calls reach the application through a proxy.
    /// </summary>
    public abstract class AddInBase : MarshalByRefObject
    {
        /// <summary>
        /// A fresh AddInSingleCall is created on every access, so no state is kept between
        /// registrations.
        /// </summary>
        private static AddInSingleCall SingleCall
        {
            get { return new AddInSingleCall(); }
        }

        #region Constructor

        protected AddInBase()
        {
            // Runs before any derived constructor body, so the API is initialised before the
            // add-in can make calls.
            Api.Initialize();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Returning null gives the remoted object an infinite lease, so its proxy is never
        /// collected while the add-in is idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // Make sure things don't time-out.
            return null;
        }

        public void Register(string assemblyPath, string typeName)
        {
            SingleCall.Register(this, assemblyPath, typeName);
        }

        /// <summary>
        /// A null task is ignored; otherwise the call blocks until the task has finished.
        /// </summary>
        public static void ExecuteWindowsFormsCode(ThreadStart task)
        {
            if (task == null)
            {
                return;
            }

            // In a single-threaded apartment the task can be executed directly.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                // Just execute the task
                task();
            }
            else
            {
                // Otherwise create a single-threaded apartment thread
                // that can be used by Windows Forms.
                Thread thread = new Thread(task);

                // Pass down the important UI information
                thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;

                // The apartment state must be set before Start, or SetApartmentState throws.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // Join keeps the call synchronous, matching the direct STA branch.
                thread.Join();
            }
        }

        #endregion Methods
    }
}
