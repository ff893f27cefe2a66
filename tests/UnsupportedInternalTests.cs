/*
 * Drives the internal V261 entry points against a live host session and checks each one either
 * hands its values across to the host or stops at the licence refusal. A gated call is recognised
 * by an InvalidOperationException whose message equals Refusal, so the gate is checked by its
 * message text and not by a separate exception type. Tests that create host documents or subscribe
 * to session events close or unsubscribe them before returning, so later tests start from the same
 * session state.
 */
using System;
using OblaLio.Api.V261.Unsupported.Internal;
using OblaLio.Api.V4;
using Xunit;
using HostCommands = OblaLio.UICommands;
using HostTrackMessage = OblaLio.Commands.Scripting.Helpers.APIHelper.FeatureTrackMessageType;

namespace OblaLio.Tests
{
    /// <summary>
    /// V261 Unsupported.Internal: command introspection, write blocks, progress tracking, test trackers, hexa blocking, ray-fire
    /// options and feature-track messages.
    /// </summary>
    public class UnsupportedInternalTests
    {
        /// <summary>
        /// Exact text of the licence refusal; every gated call in this class must fail with this
        /// message, character for character.
        /// </summary>
        const string Refusal = "This copy of OblaLio is not licensed for the specified operation.";

        /// <summary>
        /// Wraps a fresh host UICommand whose two constructor arguments are both the given name, so
        /// each test gets its own command object.
        /// </summary>
        static Command NewCommand(string name)
        {
            // The host command is built directly, so no registered command is needed before Wrap.
            return Command.Wrap(new HostCommands.UICommand(name, name));
        }

        [Fact]
        public void CommandIntrospectionBeamSectionsAndHexaBlockingEndAtTheLicenceGate()
        {
            Command command = NewCommand("Internal.Introspect");
            string location;
            // Each call is packed as an Action so one loop can assert the same refusal for all of
            // them; the null arguments to the beam and blocking calls still end in the refusal, so
            // the gate is reached before those arguments are looked at.
            foreach (Action call in new Action[] {
                () => CommandMethods.IsJournaled(command), () => CommandMethods.GetComment(command),
                () => CommandMethods.IsInRibbon(command, out location), () => CommandMethods.GetRibbonStructure(),
                () => CommandMethods.ForceInitialize(command), () => CommandMethods.SetHelpId(command, "product:topic"),
                () => BeamMethods.GetSectionBody(null), () => IcemBlockingMethods.GetIcemHexaBlocking(null) })
            {
                // Assert.Throws returns the exception, which lets the message be compared in the
                // same statement.
                Assert.Equal(Refusal, Assert.Throws<InvalidOperationException>(call).Message);
            }
        }

        [Fact]
        public void SetHelpIdRejectsAnIdWithoutExactlyOneColon()
        {
            Command command = NewCommand("Internal.HelpId");
            // "topic" has no colon and "a:b:c" has two; both must give the same format message, so
            // only exactly one colon is accepted.
            foreach (string id in new[] { "topic", "a:b:c" })
            {
                ArgumentException e = Assert.Throws<ArgumentException>(() => CommandMethods.SetHelpId(command, id));
                Assert.Equal("Required helpId format: \"product:topic\"", e.Message);
            }
        }

        [Fact]
        public void ProgressTrackerStepsWithinItsRangeAndStopsWhenDisposed()
        {
            // A tracker of four steps starting at zero; valid progress runs from 0 to StepCount
            // inclusive, so 4 is accepted while 5 and -1 are out of range.
            using (ProgressTrackerNew tracker = ProgressTrackerNew.Create(4, 0))
            {
                tracker.Title = "Title";
                tracker.Message = "Working";
                tracker.Progress = 4;
                Assert.Equal(4, tracker.StepCount);
                Assert.Equal(4, tracker.Progress);
                Assert.Throws<ArgumentOutOfRangeException>(() => tracker.Progress = 5);
                Assert.Throws<ArgumentOutOfRangeException>(() => tracker.Progress = -1);
                // A null title is rejected with ArgumentNullException, unlike the range errors
                // above.
                Assert.Throws<ArgumentNullException>(() => tracker.Title = null);
                // Once disposed, setting Progress no longer throws and leaves it at 4; the using
                // block then disposes the tracker a second time without error.
                tracker.Dispose();
                tracker.Progress = 9;
                Assert.Equal(4, tracker.Progress);
            }
            // A parallel tracker whose first argument is zero is rejected at creation.
            Assert.Throws<ArgumentException>(() => ProgressTrackerNew.CreateParallel(0, 0, 2));
        }

        [Fact]
        public void TestTrackerManagerWrapsTheChangesOfItsDocumentUntilRemoved()
        {
            // A host document with its own tracker manager; the root part is marked changed on the
            // host side before the V261 manager is fetched.
            OblaLio.IDocument doc = OblaLio.DocManager.Instance.CreateDocument();
            var host = new OblaLio.RemoteTrackerManager(doc);
            OblaLio.IPart part = OblaLio.Design.GetDesign(OblaLio.DocManager.Instance.GetContext(doc)).RootPart;
            host.Changed.Add(part);
            var document = OblaLio.Api.V4.Document.Wrap(doc);

            // The V261 manager reads the host tracker's sets, so the single changed entry is the
            // wrapped root part and the added and removed lists stay empty.
            TestTrackerManager manager = TestTrackerManager.GetTestTrackerManager(document);
            manager.GetChanges(out var added, out var removed, out var changed);
            Assert.Empty(added);
            Assert.Empty(removed);
            Assert.Equal(DocObjectGeneral.Wrap(part), Assert.Single(changed));

            // Removal reports true, and afterwards the document has no manager, so the getter
            // returns null rather than creating one.
            Assert.True(TestTrackerManager.TryRemoveTestTrackerManager(document));
            Assert.Null(TestTrackerManager.GetTestTrackerManager(document));
            // The document is closed so it does not stay open for later tests.
            OblaLio.DocManager.Instance.CloseDocument(doc);
        }

        [Fact]
        public void RayFireOptionsGiveTheHostTheirValues()
        {
            // Only these seven properties are set; TightTolerance and RequestParams stay at their
            // defaults and must arrive at the host as false.
            var options = new RayFireOptions { Direction = OblaLio.Api.V4.Geometry.Direction.DirZ, Radius = 0.5, MaxDistance = 10, MinDistance = 1, MaxHits = 3, PickBackFaces = true, RequestSecondary = true };
            OblaLio.Modeler.RayFireOptions host = RayFireOptions.UnWrap(options);
            // DirZ arrives at the host as a direction whose Z component is 1.
            Assert.Equal(1, host.Direction.Z);
            Assert.Equal(0.5, host.Radius);
            Assert.Equal(10, host.MaxDistance);
            Assert.Equal(1, host.MinDistance);
            Assert.Equal(3, host.MaxHits);
            Assert.True(host.PickBackFaces && host.RequestSecondary);
            Assert.False(host.TightTolerance || host.RequestParams);
        }

        [Fact]
        public void WriteBlockRunsTheTaskInsideACommand()
        {
            // Collects the name of every command the session reports as completed, so the test can
            // check that each write block ran as a command.
            var completed = new System.Collections.Generic.List<string>();
            EventHandler<OblaLio.CommandCommittedEventArgs> done = (s, e) => completed.Add(e.Name);
            OblaLio.UserInterface.Session.Current.CommandCompleted += done;
            bool active = false;
            // The handler is removed in finally so a failed assertion does not leave it attached
            // to the session.
            try
            {
                // The task records whether a write block is active while it runs; after the call
                // returns the flag must be false again.
                WriteBlock.ExecuteWithoutTracking("Internal.Block", new OblaLio.Api.V4.Task(() => active = MelmedexWriteBlockStatic.BlockIsActive));
                // A LockedException raised inside the task does not propagate; its message ends up
                // in the session status queue instead.
                WriteBlock.ExecuteTaskOnMainThread("Internal.Locked", new OblaLio.Api.V4.Task(() => { throw new OblaLio.Api.V261.Unsupported.LockedException("Internal.Locked.Message"); }));
                // A cancelled task is absorbed without an exception but still completes as a
                // command.
                WriteBlock.ExecuteWithoutTrackingMainThread("Internal.Canceled", new OblaLio.Api.V4.Task(() => { throw new OperationCanceledException(); }));
                var report = new CommandException("Internal.Report", StatusMessageType.Warning, new OblaLio.Api.V4.Task(() => { }));
                // A CommandException thrown from the task surfaces as the licence refusal, yet the
                // command named Internal.Report still appears in the completed list.
                Assert.Equal(Refusal, Assert.Throws<InvalidOperationException>(() => WriteBlock.ExecuteWithoutTracking("Internal.Report", new OblaLio.Api.V4.Task(() => { throw report; }))).Message);
                // A name with leading and trailing spaces is rejected before any task runs.
                Assert.Throws<ArgumentException>(() => WriteBlock.ExecuteWithoutTracking(" Internal.Padded ", new OblaLio.Api.V4.Task(() => { })));
            }
            finally
            {
                OblaLio.UserInterface.Session.Current.CommandCompleted -= done;
            }
            Assert.True(active);
            Assert.False(MelmedexWriteBlockStatic.BlockIsActive);
            Assert.Contains("Internal.Locked.Message", OblaLio.UserInterface.Session.Current.StatusQueue.Messages);
            // Each of the four named blocks must have completed as a command, including the ones
            // whose tasks threw.
            foreach (string name in new[] { "Internal.Block", "Internal.Locked", "Internal.Canceled", "Internal.Report" })
                Assert.Contains(name, completed);
        }

        [Fact]
        public void HeavyWeightMapOverABodyEndsAtTheLicenceGate()
        {
            // Three corners of a right triangle in the XY plane; the modulo closes the loop, so
            // the third segment runs from p[2] back to p[0].
            var p = new[] { OblaLio.Geometry.Point3D.Origin, new OblaLio.Geometry.Point3D(1, 0, 0), new OblaLio.Geometry.Point3D(1, 1, 0) };
            var profile = new System.Collections.Generic.List<OblaLio.Geometry.ITrimmedCurve>();
            for (int i = 0; i < 3; i++)
                profile.Add(new OblaLio.Geometry.LineSegment(p[i], p[(i + 1) % 3]));
            var plane = new OblaLio.Geometry.Plane(OblaLio.Geometry.Point3D.Origin, OblaLio.Geometry.Direction.DirX, OblaLio.Geometry.Direction.DirY);
            // CreateSection is non-public, so it is reached by reflection with the plane and the
            // closed profile, and its result is cast to the host solid body type.
            var section = typeof(OblaLio.Api.V4.Modeler.Body).Assembly.GetType("OblaLio.Api.V4.Modeler.BodySingleCall")
                .GetMethod("CreateSection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { plane, profile });
            var body = OblaLio.Api.V4.Modeler.Body.Wrap((OblaLio.Modeler.ISolidBody)section);
            // Building the convert map from an ordinary body stops at the gate inside the
            // constructor.
            Assert.Equal(Refusal, Assert.Throws<InvalidOperationException>(() => new HeavyWeightConvertMap(body)).Message);
        }

        [Fact]
        public void FeatureTrackMessageTypesMapFromTheHost()
        {
            // Each host message type converts to the external value of the same name.
            Assert.Equal(FeatureTrackMessageType.Error, HostTrackMessage.Error.ToExternal());
            Assert.Equal(FeatureTrackMessageType.Warning, HostTrackMessage.Warning.ToExternal());
        }
    }
}
