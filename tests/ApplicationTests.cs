/*
 * Exercises the API's application entry points, remoting server, add-in base, commands and events
 * against the host session that runs inside the test process. Calls that reach the host are
 * expected to throw the licence refusal, checked by Check.Refused, after any argument validation,
 * checked by Check.BadArgument. Event tests go through Check.Reaches, which subscribes recorders,
 * raises a host event and polls for the expected call. EnsureServer registers the remoting
 * services at most once per process under a lock. CommandTests and EventTests share the "Host
 * session" collection, so xUnit does not run them in parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace OblaLio.Tests
{
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Extensibility;
    using OblaLio.Api.V4.Internal;
    using H = OblaLio;
    using HostCommand = OblaLio.UICommands.UICommand;
    using HostWindow = OblaLio.UserInterface.GraphicsWindow;
    using Session = OblaLio.UserInterface.Session;

    /// <summary>
    /// The licence refusal, argument checks, and a host event reaching an API handler.
    /// </summary>
    static class Check
    {
        /// <summary>
        /// Must match the host's refusal text exactly, because Refused compares with Assert.Equal;
        /// any rewording of the message fails every gated-call test.
        /// </summary>
        const string Refusal = "This copy of OblaLio is not licensed for the specified operation.";

        /// <summary>
        /// Assert.Throws demands exactly InvalidOperationException, not a subclass, so the test
        /// fails if the gate starts throwing a derived type.
        /// </summary>
        public static void Refused(Action call)
        {
            Assert.Equal(Refusal, Assert.Throws<InvalidOperationException>(call).Message);
        }

        /// <summary>
        /// ThrowsAny also accepts ArgumentNullException and ArgumentOutOfRangeException, so only
        /// the reported parameter name is pinned, not which kind of argument check fired.
        /// </summary>
        public static void BadArgument(string paramName, Action call)
        {
            Assert.Equal(paramName, Assert.ThrowsAny<ArgumentException>(call).ParamName);
        }

        /// <summary>
        /// Collects each sender and argument pair a handler receives; the list is locked because
        /// forwarded events may arrive on a background thread while Saw is polled from the test
        /// thread.
        /// </summary>
        public sealed class Recorder<T> where T : EventArgs
        {
            readonly List<KeyValuePair<object, T>> calls = new List<KeyValuePair<object, T>>();

            public void Record(object sender, T args)
            {
                lock (calls)
                    calls.Add(new KeyValuePair<object, T>(sender, args));
            }

            /// <summary>
            /// Called repeatedly by the SpinUntil polling in Reaches, so the predicate runs once
            /// per recorded call on every poll.
            /// </summary>
            public bool Saw(Func<object, T, bool> match)
            {
                lock (calls)
                    return calls.Exists(call => match(call.Key, call.Value));
            }
        }

        /// <summary>
        /// Adds and removes one handler, adds a second, then raises the host event: the second
        /// handler must be reached (forwarders may call it on a background thread), the removed
        /// one not.
        /// </summary>
        public static Recorder<T> Reaches<T>(Action<EventHandler<T>> add, Action<EventHandler<T>> remove, Func<Func<object, T, bool>> raise, bool removeAfter = true)
            where T : EventArgs
        {
            // The removed recorder is added and removed before anything fires, so if it ever
            // records a matching call, removal was ignored.
            var removed = new Recorder<T>();
            var kept = new Recorder<T>();
            add(removed.Record);
            remove(removed.Record);
            add(kept.Record);
            // raise fires the host event and returns the predicate that identifies the expected
            // call; it runs only after both subscriptions, so the kept handler is already in
            // place.
            Func<object, T, bool> raised = raise();
            // Polls for up to 5000 ms instead of checking once, since a forwarder may deliver on
            // another thread after raise returns.
            Assert.True(SpinWait.SpinUntil(() => kept.Saw(raised), 5000), "The handler was not reached.");
            // Uses the same predicate as the kept check, so unrelated events that the removed
            // recorder might see do not count against it.
            Assert.False(removed.Saw(raised), "A removed handler was reached.");
            // Callers pass false where removing after the raise is not possible, as for a closed
            // window; the kept recorder is returned either way for further checks.
            if (removeAfter)
                remove(kept.Record);
            return kept;
        }
    }

    /// <summary>
    /// The application, the API's start-up, remoting and the add-in base. The application is the
    /// process running the API (no client is set up in the main domain); the calls that reach the
    /// host end at the licence gate.
    /// </summary>
    public class ApplicationTests
    {
        /// <summary>
        /// Guards the check-then-register in EnsureServer so concurrent tests register the services
        /// only once.
        /// </summary>
        static readonly object serverLock = new object();

        /// <summary>
        /// The V4.AddInSingleCall entry serves as the marker that InitializeServer already ran;
        /// registration persists for the domain, so later callers return early.
        /// </summary>
        static void EnsureServer()
        {
            lock (serverLock)
            {
                foreach (WellKnownServiceTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownServiceTypes())
                {
                    if (entry.ObjectUri == "V4.AddInSingleCall")
                        return;
                }
                Remoting.InitializeServer();
            }
        }

        /// <summary>
        /// Empty subclass; constructing it runs AddInBase's constructor, after which the add-in
        /// test expects the API to be initialized.
        /// </summary>
        class AddIn : AddInBase
        {
        }

        [Fact]
        public void TheApplicationIsTheProcessRunningTheApi()
        {
            // In the test process, MainProcess and Start(0) are both expected to resolve to the
            // current process.
            int id = Process.GetCurrentProcess().Id;
            Assert.Equal(id, Application.MainProcess.Id);
            Assert.Equal(id, Application.Start(0).Id);
            Api.Initialize();
            Assert.True(Api.IsInitialized);
        }

        [Fact]
        public void ApplicationCallsEndAtTheLicenceGate()
        {
            // Property reads are wrapped in lambdas with a throwaway local so the getter actually
            // runs and hits the gate.
            Check.Refused(() => { var w = Application.MainWindow; });
            Check.Refused(Application.BringToFront);
            Check.Refused(() => Application.ReportStatus("ready", StatusMessageType.Information, delegate { }));
            Check.Refused(() => Application.CheckLicense("API"));
            Check.Refused(() => { var v = Application.Version; });
        }

        [Fact]
        public void TheServerPublishesEveryServiceAtTheUrlTheClientBuilds()
        {
            // The services may or may not already be registered, depending on which test ran
            // first.
            EnsureServer();
            var services = new List<WellKnownServiceTypeEntry>();
            foreach (WellKnownServiceTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownServiceTypes())
            {
                // Only entries whose type lives in the API assembly are counted, so other
                // registrations in the domain do not change the total.
                if (entry.ObjectType.Assembly == typeof(Api).Assembly)
                    services.Add(entry);
            }
            // Adding or removing a single-call service class changes this count, so it has to be
            // updated along with the registration list.
            Assert.Equal(28, services.Count);
            // The URI convention is "V4." plus the service class name, e.g. ApplicationSingleCall
            // is published as V4.ApplicationSingleCall, the same string the client appends.
            Assert.All(services, entry => Assert.Equal("V4." + entry.ObjectType.Name, entry.ObjectUri));
            // SingleCall mode creates a new server object for every call, so a service keeps no
            // state between calls.
            Assert.All(services, entry => Assert.Equal(WellKnownObjectMode.SingleCall, entry.Mode));

            int id = Process.GetCurrentProcess().Id;
            // Builds the URL the way a client does: the ipc URL root for this process id followed
            // by the object URI.
            string url = IpcHelper.FormatUrlRoot(id) + "V4.ApplicationSingleCall";
            // The ipc channel must list exactly that URL, which shows client and server agree on
            // the root format.
            Assert.Contains(url, ((IChannelReceiver)ChannelServices.GetChannel("ipc")).GetUrlsForUri("V4.ApplicationSingleCall"));
            // GetObject only creates a proxy; the MainProcess read below is the first call that
            // actually crosses the channel.
            var proxy = (ApplicationSingleCall)Activator.GetObject(typeof(ApplicationSingleCall), url);
            Assert.True(RemotingServices.IsTransparentProxy(proxy));
            Assert.Equal(id, proxy.MainProcess.Id);
            // The gate also applies through remoting: the refusal comes back through the proxy
            // with its message intact.
            Check.Refused(() => proxy.CheckLicense("API"));
        }

        /// <summary>
        /// Runs inside the child domain through DoCallBack; its results travel back in AppDomain
        /// data slots that the test reads with GetData.
        /// </summary>
        static void InitializeInThisDomain()
        {
            try
            {
                Api.Initialize();
            }
            catch (Exception)
            {
                // The failure is recorded as a flag instead of rethrown, so the next line still
                // stores the IsInitialized value.
                AppDomain.CurrentDomain.SetData("failed", true);
            }
            AppDomain.CurrentDomain.SetData("initialized", Api.IsInitialized);
        }

        [Fact]
        public void WithoutAHostProcessTheClientSetupFailsAndTheApiStaysUninitialized()
        {
            // No process named OblaLio runs here, so the client finds no server.
            Assert.Throws<NullReferenceException>(() => Remoting.InitializeClient());

            // The server is registered in this domain first; remoting configuration is per domain,
            // so the new domain does not see it and must still fail.
            EnsureServer();
            string folder = System.IO.Path.GetDirectoryName(typeof(ApplicationTests).Assembly.Location);
            // ApplicationBase points at the test folder so the child domain can load this assembly
            // and the API beside it.
            AppDomain domain = AppDomain.CreateDomain("add-in", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                domain.DoCallBack(InitializeInThisDomain);
                Assert.Equal(true, domain.GetData("failed"));
                Assert.Equal(false, domain.GetData("initialized"));
            }
            finally
            {
                // Unloaded in finally so a failed assertion does not leave the child domain
                // loaded.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void AnAddInInitializesTheApiAndRunsFormsCodeOnAnStaThread()
        {
            // Constructing the add-in is what initializes the API here; Register then reaches the
            // gate.
            var addIn = new AddIn();
            Assert.True(Api.IsInitialized);
            Check.Refused(() => addIn.Register("AddIn.dll", "AddIn"));

            // A null delegate must be accepted without throwing.
            AddInBase.ExecuteWindowsFormsCode(null);
            Thread runner = null;
            ApartmentState state = ApartmentState.Unknown;
            string culture = null;
            // The worker sets a French UI culture first, so the check can show that culture is
            // carried over to whichever thread runs the code.
            var mta = new Thread(() =>
            {
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fr-FR");
                AddInBase.ExecuteWindowsFormsCode(delegate
                {
                    runner = Thread.CurrentThread;
                    state = runner.GetApartmentState();
                    culture = runner.CurrentUICulture.Name;
                });
            });
            // Forced to MTA, so the delegate has to run on a different STA thread; the assertions
            // after Join rely on the delegate having finished before ExecuteWindowsFormsCode
            // returns.
            mta.SetApartmentState(ApartmentState.MTA);
            mta.Start();
            mta.Join();
            // NotSame shows a separate thread was used; the next two checks show it was STA and
            // inherited fr-FR.
            Assert.NotSame(mta, runner);
            Assert.Equal(ApartmentState.STA, state);
            Assert.Equal("fr-FR", culture);

            // On a thread that is already STA, the delegate is expected to run inline on the
            // calling thread itself.
            var sta = new Thread(() => { AddInBase.ExecuteWindowsFormsCode(delegate { runner = Thread.CurrentThread; }); });
            sta.SetApartmentState(ApartmentState.STA);
            sta.Start();
            sta.Join();
            Assert.Same(sta, runner);
        }

        [Fact]
        public void AHolderSponsorsEachLeaseOnceUntilRemovedClearedOrDisposed()
        {
            // Marshaling gives the object a lease from the lifetime service; Disconnect in finally
            // takes it off the channel again.
            var held = new ApplicationSingleCall();
            RemotingServices.Marshal(held);
            try
            {
                var holder = new RemoteObjectHolder();
                Assert.Throws<ArgumentNullException>(() => holder.Add(null));
                holder.Add(held);
                // The same object added twice is kept once: the first Remove returns true and the
                // second returns false.
                holder.Add(held);
                Assert.True(holder.Remove(held));
                Assert.False(holder.Remove(held));
                holder.Add(held);
                // Clear drops every entry, so a later Remove of the same object finds nothing.
                holder.Clear();
                Assert.False(holder.Remove(held));
                // After Dispose the holder refuses further adds with ObjectDisposedException.
                holder.Dispose();
                Assert.Throws<ObjectDisposedException>(() => holder.Add(held));

                // The shared Sponsor renews a lease by its full initial lease time.
                var lease = (ILease)RemotingServices.GetLifetimeService(held);
                Assert.Equal(lease.InitialLeaseTime, Sponsor.Instance.Renewal(lease));
            }
            finally
            {
                RemotingServices.Disconnect(held);
            }
        }
    }

    /// <summary>
    /// Commands and context menus: the calls that reach the host end at the licence gate after
    /// their argument checks; ExecuteTask, menu arguments and the command events run without it.
    /// </summary>
    [Collection("Host session")]
    public class CommandTests
    {
        [Fact]
        public void ExecuteTaskRunsTheTaskAsAHostCommand()
        {
            // Collects the name of every command the session reports as completed while the
            // handler is attached.
            var completed = new List<string>();
            EventHandler<H.CommandCommittedEventArgs> record = (s, e) => { lock (completed) completed.Add(e.Name); };
            Session.Current.CommandCompleted += record;
            try
            {
                bool inCommand = false;
                // CommandIsInProgress is read from inside the task to show that the task runs
                // within an open host command.
                Command.ExecuteTask("ta.Task", delegate { inCommand = (bool)Command.CommandIsInProgress; });
                Assert.True(inCommand);
                Assert.Contains("ta.Task", completed);

                // An exception from the task propagates unchanged, yet the command is still
                // reported as completed and no command stays open afterwards.
                Assert.Throws<DivideByZeroException>(() => Command.ExecuteTask("ta.Failing", delegate { throw new DivideByZeroException(); }));
                Assert.Contains("ta.Failing", completed);
                Assert.False((bool)Command.CommandIsInProgress);

                // A null task opens no command at all, so no completion is reported for its name.
                Command.ExecuteTask("ta.Nothing", null);
                Assert.DoesNotContain("ta.Nothing", completed);
                // Command text with a leading space is rejected under the parameter name
                // commandText.
                Check.BadArgument("commandText", () => Command.ExecuteTask(" ta.Task", delegate { }));
            }
            finally
            {
                // Unsubscribed in finally so the shared session stops calling into this test's
                // list.
                Session.Current.CommandCompleted -= record;
            }
        }

        [Fact]
        public void CommandCallsEndAtTheLicenceGateAfterTheirArgumentChecks()
        {
            // Names are validated before the gate: a trailing space is an argument error, while a
            // well-formed name reaches the refusal.
            Check.BadArgument("name", () => Command.Create(""));
            Check.BadArgument("name", () => Command.Create("ta.New "));
            Check.Refused(() => Command.Create("ta.New"));
            Check.BadArgument("name", () => Command.GetCommand(" New"));
            Check.Refused(() => Command.GetCommand("New"));
            // Lookup by shortcut has nothing to validate and goes straight to the gate.
            Check.Refused(() => Command.GetCommand(Keys.Control | Keys.N));
            Check.Refused(() => { var all = Command.AllCommands; });
            Check.BadArgument("commandName", () => Command.Execute(null));
            Check.Refused(() => Command.Execute("New"));

            // Wrap needs no licence; each member used on the wrapper below is refused, except an
            // empty Name, which fails its argument check first.
            Command command = Command.Wrap(new HostCommand("ta.Gated", "Gated"));
            Check.Refused(command.Execute);
            Check.Refused(() => command.Text = "Text");
            Check.Refused(() => { var hint = command.Hint; });
            Check.Refused(() => command.Image = new Bitmap(1, 1));
            Check.Refused(() => command.IsEnabled = false);
            Check.Refused(() => { var isChecked = command.IsChecked; });
            Check.Refused(() => command.Shortcuts = new[] { Keys.F9 });
            Check.BadArgument("value", () => command.Name = "");
            Check.Refused(() => command.Name = "ta.Renamed");
            Check.Refused(command.Delete);
            Check.Refused(() => { var deleted = command.IsDeleted; });

            var strip = new ContextMenuStrip();
            Check.Refused(() => command.AddToContextMenu(strip, 0));
            var menu = new ContextMenu(strip);
            // A null command is rejected before the gate is reached.
            Assert.Throws<ArgumentNullException>(() => menu.AddCommand(null));
            Check.Refused(() => menu.AddCommand(command));
            // Both menu paths are refused before anything is added, so the strip stays empty.
            Assert.Equal(0, strip.Items.Count);
        }

        [Fact]
        public void MenuArgumentsNameTheMenuAndWrapTheTarget()
        {
            var strip = new ContextMenuStrip();
            // Every host menu id converts to an API MenuId of the same name, so the two enums must
            // stay aligned member by member.
            foreach (H.MenuId id in Enum.GetValues(typeof(H.MenuId)))
                Assert.Equal(id.ToString(), new MenuEventArgs(new H.MenuEventArgs(new H.MenuInfo(id, strip), null)).MenuId.ToString());

            // A real document supplies a root part to use as the menu target.
            H.IDocument doc = H.DocManager.Instance.CreateDocument();
            H.IPart part = H.Design.GetDesign(H.DocManager.Instance.GetContext(doc)).RootPart;
            var args = new MenuEventArgs(new H.MenuEventArgs(new H.MenuInfo(H.MenuId.StructureTree, strip), part));
            // A part target is wrapped with DocObjectGeneral.Wrap, which compares equal to a
            // separate wrap of the same part.
            Assert.Equal(DocObjectGeneral.Wrap(part), args.Target);
            // A target that is not a document object, here a string, becomes a null Target.
            Assert.Null(new MenuEventArgs(new H.MenuEventArgs(new H.MenuInfo(H.MenuId.Layer, strip), "text")).Target);
            H.DocManager.Instance.CloseDocument(doc);
        }

        [Fact]
        public void CommandEventsReachTheirHandlersWhenTheHostCommandRuns()
        {
            // Two host commands show that events are filtered per command: running other must not
            // reach the handlers of command.
            var host = new HostCommand("ta.Events", "Events");
            var other = new HostCommand("ta.Other", "Other");
            Command command = Command.Wrap(host);
            Func<Func<object, EventArgs, bool>> run = () =>
            {
                // other runs first, so a handler that ignored which command fired would record it
                // before host.
                other.OnExecuteFromTheApi();
                host.OnExecuteFromTheApi();
                return (s, e) => command.Equals(s);
            };
            var executed = Check.Reaches<EventArgs>(h => command.Executed += h, h => command.Executed -= h, run);
            // Comparing each sender with a wrap of other shows the Executed handler only ever saw
            // its own command.
            Assert.False(executed.Saw((s, e) => Command.Wrap(other).Equals(s)));

            // The static CommandExecuted uses the Command type as sender and carries the command
            // as Subject.
            Check.Reaches<SubjectEventArgs<Command>>(h => Command.CommandExecuted += h, h => Command.CommandExecuted -= h, () =>
            {
                host.OnExecuteFromTheApi();
                return (s, e) => Equals(s, typeof(Command)) && e.Subject == command;
            });

            bool inUpdate = false;
            // The probe records whether the host is inside an API command-update pass while the
            // Updating handlers run.
            EventHandler<EventArgs> probe = (s, e) => inUpdate = HostCommand.IsInApiCommandUpdate;
            command.Updating += probe;
            // Subscribing to Updating is expected to switch the host command to UsesUpdateState,
            // which is asserted just below.
            Check.Reaches<EventArgs>(h => command.Updating += h, h => command.Updating -= h, run);
            command.Updating -= probe;
            Assert.True(host.UsesUpdateState);
            Assert.True(inUpdate);
            // The update flag has to clear once handlers return; polled because delivery may
            // finish on another thread.
            Assert.True(SpinWait.SpinUntil(() => !HostCommand.IsInApiCommandUpdate, 5000));

            // Executing opens a host command named after the command's text, which is gated, so
            // here its handlers are never called.
            var executing = new Check.Recorder<EventArgs>();
            // Subscribing and unsubscribing Executing must not throw, even though running it is
            // gated.
            command.Executing += executing.Record;
            command.Executing -= executing.Record;
            // The shim is called directly to show where forwarding an Executing event ends: at the
            // refusal.
            var shim = new CommandExecutingEventHandlerShim(executing.Record);
            Check.Refused(() => shim.ForwardEvent(command, EventArgs.Empty));
            // A sender that is not a Command, here the Command type itself, fails the shim's cast.
            Assert.Throws<InvalidCastException>(() => shim.ForwardEvent(typeof(Command), EventArgs.Empty));
            Assert.False(executing.Saw((s, e) => true));
        }
    }

    /// <summary>
    /// Application, document and window events: a host event raised on the stand-in reaches the
    /// API handler through the event forwarders; subscribing needs no licence.
    /// </summary>
    [Collection("Host session")]
    public class EventTests
    {
        /// <summary>
        /// A session command whose Run returns false; it shows that a failed command raises no
        /// matching SessionChanged.
        /// </summary>
        class FailingCommand : H.Commands.SessionCommand
        {
            public FailingCommand(string text)
                : base(text)
            {
            }

            protected override bool Run()
            {
                return false;
            }
        }

        [Fact]
        public void ApplicationEventsReachTheirHandlers()
        {
            Check.Reaches<MenuEventArgs>(h => Application.ContextMenuOpening += h, h => Application.ContextMenuOpening -= h, () =>
            {
                // Opening the Groups context menu raises ContextMenuOpening with
                // typeof(Application) as sender.
                H.MenuManager.Instance.InitializeContextMenu(H.MenuId.Groups, new ContextMenuStrip(), null);
                return (s, e) => Equals(s, typeof(Application)) && e.MenuId == MenuId.Groups;
            });
            Check.Reaches<EventArgs>(h => Application.SessionRolled += h, h => Application.SessionRolled -= h, () =>
            {
                // Rolling the session raises SessionRolled with the same static sender.
                Session.Current.Roll();
                return (s, e) => Equals(s, typeof(Application));
            });
            var changed = Check.Reaches<SessionChangedEventArgs>(h => Application.SessionChanged += h, h => Application.SessionChanged -= h, () =>
            {
                // The failing command runs first; the predicate accepts only the successful
                // ta.Changed command that added an undo step.
                Session.Current.ExecuteCommand(new FailingCommand("ta.Failed"));
                Session.Current.StartCommand("ta.Changed");
                Session.Current.EndCommand();
                return (s, e) => Equals(s, typeof(Application)) && e.Name == "ta.Changed" && e.UndoStepAdded;
            });
            // The failed command is never reported to the kept handler.
            Assert.False(changed.Saw((s, e) => e.Name == "ta.Failed"));
            // An add-in in another domain or process gets the arguments serialized, as remoting sends them.
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // A BinaryFormatter round trip shows the arguments can be serialized and keep their
            // Name.
            Assert.True(changed.Saw((s, e) =>
            {
                var stream = new System.IO.MemoryStream();
                formatter.Serialize(stream, e);
                stream.Position = 0;
                return ((SessionChangedEventArgs)formatter.Deserialize(stream)).Name == "ta.Changed";
            }));
        }

        [Fact]
        public void DocumentEventsReachTheirHandlers()
        {
            H.DocManager docs = H.DocManager.Instance;
            // Each raise creates a fresh document and returns a predicate for it, so the Added and
            // Completed checks each look for their own document.
            Func<Func<object, SubjectEventArgs<Document>, bool>> create = () =>
            {
                Document created = Document.Wrap(docs.CreateDocument());
                return (s, e) => Equals(s, typeof(Document)) && e.Subject == created;
            };
            Check.Reaches<SubjectEventArgs<Document>>(h => Document.DocumentAdded += h, h => Document.DocumentAdded -= h, create);
            // DocumentCompleted is expected for a freshly created document as well.
            Check.Reaches<SubjectEventArgs<Document>>(h => Document.DocumentCompleted += h, h => Document.DocumentCompleted -= h, create);
            Check.Reaches<SubjectEventArgs<Document>>(h => Document.DocumentRemoved += h, h => Document.DocumentRemoved -= h, () =>
            {
                H.IDocument removed = docs.CreateDocument();
                // Created and closed within one raise; a wrap made afterwards still equals the
                // event's Subject, since wrappers compare by their host document.
                docs.CloseDocument(removed);
                return (s, e) => Equals(s, typeof(Document)) && e.Subject == Document.Wrap(removed);
            });

            // The other document is closed first to show Closed fires only for the wrapped one.
            H.IDocument closing = docs.CreateDocument(), other = docs.CreateDocument();
            Document document = Document.Wrap(closing);
            var closed = Check.Reaches<EventArgs>(h => document.Closed += h, h => document.Closed -= h, () =>
            {
                docs.CloseDocument(other);
                docs.CloseDocument(closing);
                return (s, e) => document.Equals(s);
            });
            Assert.False(closed.Saw((s, e) => Document.Wrap(other).Equals(s)));
        }

        [Fact]
        public void WindowEventsReachTheirHandlers()
        {
            H.IDocument doc = H.DocManager.Instance.CreateDocument();
            H.IPart part = H.Design.GetDesign(H.DocManager.Instance.GetContext(doc)).RootPart;
            // added is set by the WindowAdded raise and closed by the WindowRemoved raise, so
            // those two checks must stay in this order.
            HostWindow host = HostWindow.Create(doc, part), added = null;
            Window window = Window.Wrap(host);
            Func<object, EventArgs, bool> fromWindow = (s, e) => window.Equals(s);

            Check.Reaches<EventArgs>(h => Window.ActiveWindowChanged += h, h => Window.ActiveWindowChanged -= h, () =>
            {
                // Setting the host's active window raises ActiveWindowChanged with typeof(Window)
                // as sender.
                H.UserInterface.InteractionWindow.ActiveWindow = host;
                return (s, e) => Equals(s, typeof(Window));
            });
            Check.Reaches<EventArgs>(h => window.SelectionChanged += h, h => window.SelectionChanged -= h, () =>
            {
                // Replacing the selection on the root context raises SelectionChanged on the
                // wrapper.
                host.RootContext.Selection = new H.IEvaluation[] { part };
                return fromWindow;
            });
            Check.Reaches<EventArgs>(h => window.PreselectionChanged += h, h => window.PreselectionChanged -= h, () =>
            {
                host.RootContext.Preselection = part;
                return fromWindow;
            });
            Check.Reaches<SubjectEventArgs<Window>>(h => Window.WindowAdded += h, h => Window.WindowAdded -= h, () =>
            {
                added = HostWindow.Create(doc, part);
                return (s, e) => Equals(s, typeof(Window)) && e.Subject == Window.Wrap(added);
            });
            Check.Reaches<SubjectEventArgs<Window>>(h => Window.WindowRemoved += h, h => Window.WindowRemoved -= h, () =>
            {
                added.Close();
                return (s, e) => Equals(s, typeof(Window)) && e.Subject == Window.Wrap(added);
            });
            // A closed window can no longer be unwrapped, so its Closed handler stays.
            Check.Reaches<EventArgs>(h => window.Closed += h, h => window.Closed -= h, () =>
            {
                // Closing the host window raises Closed; false keeps the handler, as described
                // above.
                host.Close();
                return fromWindow;
            }, false);
            H.DocManager.Instance.CloseDocument(doc);
        }
    }
}
