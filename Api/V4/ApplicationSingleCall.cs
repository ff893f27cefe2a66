namespace OblaLio.Api.V4 {
    using System;
    using System.Diagnostics;
    using OblaLio.Api.V4.Internal;
    using OblaLio.Api.V261.Modeler;
    using Windows = System.Windows.Forms;

    /// <summary>
    /// Server side of the Application API; a fresh instance is created for every client call, so
    /// shared state lives in the static forwarders.
    /// </summary>
    class ApplicationSingleCall : RemoteObject
    {
        /// <summary>
        /// Static so that subscriptions survive across the per-call instances that add and remove
        /// handlers.
        /// </summary>
        static readonly ContextMenuOpeningForwarder contextMenuOpeningForwarder = new ContextMenuOpeningForwarder();
        static readonly SessionRolledForwarder sessionRolledForwarder = new SessionRolledForwarder();
        static readonly SessionChangedForwarder sessionChangedForwarder = new SessionChangedForwarder();

        public void Add_ContextMenuOpening(EventHandlerShim<MenuEventArgs> handler)
        {
            contextMenuOpeningForwarder.AddShim(handler);
        }

        public void Remove_ContextMenuOpening(EventHandlerShim<MenuEventArgs> handler)
        {
            contextMenuOpeningForwarder.RemoveShim(handler);
        }

        public void Add_SessionRolled(EventHandlerShim<EventArgs> handler)
        {
            sessionRolledForwarder.AddShim(handler);
        }

        public void Remove_SessionRolled(EventHandlerShim<EventArgs> handler)
        {
            sessionRolledForwarder.RemoveShim(handler);
        }

        public void Add_SessionChanged(EventHandlerShim<SessionChangedEventArgs> handler)
        {
            sessionChangedForwarder.AddShim(handler);
        }

        public void Remove_SessionChanged(EventHandlerShim<SessionChangedEventArgs> handler)
        {
            sessionChangedForwarder.RemoveShim(handler);
        }

        class ContextMenuOpeningForwarder : EventForwarder<object, MenuEventArgs>
        {
            protected override void AddHandler()
            {
                MenuManager.Instance.ContextMenuInitialized += HandleEvent;
            }

            protected override void RemoveHandler()
            {
                MenuManager.Instance.ContextMenuInitialized -= HandleEvent;
            }

            void HandleEvent(object sender, OblaLio.MenuEventArgs args)
            {
                // Forwarding runs through ExecuteReleasingMainThread, so add-in handlers are not
                // called directly inside the host's event dispatch.
                ExecuteReleasingMainThread((Task)delegate
                {
                    var wrappedArgs = new MenuEventArgs(args);
                    ForwardEvent(typeof(Application), wrappedArgs);
                });
            }
        }

        class SessionRolledForwarder : EventForwarder<object, EventArgs>
        {
            protected override void AddHandler()
            {
                // Subscribes to the session that is current when the first handler is added;
                // RemoveHandler unsubscribes from whatever session is current then.
                OblaLio.UserInterface.Session.Current.Rolled += HandleEvent;
            }

            protected override void RemoveHandler()
            {
                OblaLio.UserInterface.Session.Current.Rolled -= HandleEvent;
            }

            void HandleEvent(object sender, EventArgs args)
            {
                ExecuteReleasingMainThread((Task)delegate
                {
                    ForwardEvent(typeof(Application), EventArgs.Empty);
                });
            }
        }

        class SessionChangedForwarder : EventForwarder<object, SessionChangedEventArgs>
        {
            protected override void AddHandler()
            {
                OblaLio.UserInterface.Session.Current.CommandCompleted += HandleEvent;
            }

            protected override void RemoveHandler()
            {
                OblaLio.UserInterface.Session.Current.CommandCompleted -= HandleEvent;
            }

            void HandleEvent(object sender, OblaLio.CommandCommittedEventArgs args)
            {
                // Only successful commands are forwarded; failed or cancelled commands raise no
                // SessionChanged.
                if (args.Succeeded == true)
                {
                    ExecuteReleasingMainThread((Task)delegate
                    {
                        var wrappedArgs = new SessionChangedEventArgs(args);
                        ForwardEvent(typeof(Application), wrappedArgs);
                    });
                }
            }
        }

        public global::System.Diagnostics.Process MainProcess
        {
            get
            {
                // Runs inside the host, so the current process is the application's own process.
                return Process.GetCurrentProcess();
            }
        }

        static IApplication Subject {
            get {
                return ApplicationManager.Application;
            }
        }

        public Windows.IWin32Window MainWindow {

            get {
                return Result(Access.Read, UseThread.Main,
                              (GetValue<Windows.IWin32Window>)delegate {
                                                                 // Wraps only the raw handle, which is serializable
                                                                 // and can cross the process boundary.
                                                                 return new Win32Window(Subject.MainWindow);
                });
            }
        }

        public void BringToFront() {
            Execute(Access.PermittedWrite, UseThread.Main, (Task)delegate {
                        Subject.BringToFront();
            });
        }

        public void ReportStatus(string message, StatusMessageType type, TaskShim shim) {
            // The client's task travels as a shim and is invoked back through it when the host
            // runs the status task.
            Execute(Access.PermittedWrite, UseThread.Main, () => Subject.ReportStatus(message, type, new OblaLio.Task(()=>shim.Execute())));
        }

        public bool CheckLicense(string name) {
            return Result(Access.Read, UseThread.Any,
                          delegate {
                              return Subject.CheckLicense(name);
                          });
        }

        public Options UserOptions {
            get {
                return Result(Access.Read, UseThread.Any,
                              (GetValue<Options>)delegate {
                                  // The application keeps the angle in degrees; the API gives it
                                  // in radians.
                                  OblaLio.Geometry.TessellationInfo stl = UserSettings.Default.StlTessellation;
                                  return new Options(new TessellationOptions(stl.SurfaceDeviation, stl.AngleDeviation * Math.PI / 180.0, stl.CurveDeviation,
                                                                             stl.MaximumAspectRatio, stl.MaximumEdgeLength, stl.Watertight));
                              });
            }
            set {
                Argument.ObjectIsNotNull("value", value);
                Execute(Access.PermittedWrite, UseThread.Main, (Task)delegate {
                            UserSettings.Default.StlTessellation = value.Export.Stl.Tessellation.ToInternal();
                });
            }
        }

        public ApplicationVersion Version {
            get {
                return Result(Access.Read, UseThread.Any,
                              (GetValue<ApplicationVersion>)delegate {
                                  // The release number is fixed at 6; only the service pack is
                                  // read from the running build.
                                  return new ApplicationVersion(6, OblaLio.UserInterface.BuildVersion.Instance.ServicePack);
                              });
            }
        }
    }
}
