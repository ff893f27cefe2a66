/*
 * Tests reach the add-in's private capsules and their non-public OnUpdate and OnExecute handlers
 * through reflection, and rethrow the handler's own exception so that a licence refusal can be
 * matched by its exact message. Beside the gated paths, they check the unit types and tessellation
 * options that the upload builds on, and a binary STL export of the shared test model, read back
 * byte by byte. The Account test swaps Console.Out to catch what the print service plug-in writes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Xunit;

namespace OblaLio.Tests
{
    using OblaLio.Api.V4;
    using OblaLio.Api.V15;
    using OblaLio.Api.V15.Extensibility;
    using OblaLio.Api.V15._3DPrinterOS;
    using OblaLio.Api.V261;
    using OblaLio.Api.V261.Modeler;
    using OblaLio.Numeric;
    using OblaLio.UICommands;

    /// <summary>
    /// The 3D-printing add-in as the host drives it: its life cycle, its buttons' update and
    /// execute handlers (which end at the licence gate, except Account), the unit and tessellation
    /// rules its upload rests on, and the cancelable handler shim of V15.
    /// </summary>
    public class AddInTests
    {
        /// <summary>
        /// Message of the licence gate's InvalidOperationException, compared in full, so any other
        /// message fails the test.
        /// </summary>
        const string Refusal = "This copy of OblaLio is not licensed for the specified operation.";

        /// <summary>
        /// Assert.Throws accepts only the exact type, not a subclass of InvalidOperationException.
        /// </summary>
        static void AssertRefused(Action call)
        {
            InvalidOperationException e = Assert.Throws<InvalidOperationException>(call);
            Assert.Equal(Refusal, e.Message);
        }

        // The add-in's capsules in their order: the tab, the group, then Upload, Print, Queue, Account.
        static CommandCapsule[] Capsules(_3DPrinterOSAddIn addIn)
        {
            // Reads the private field by reflection, so renaming that field breaks every test that
            // uses this helper.
            return (CommandCapsule[])typeof(_3DPrinterOSAddIn).GetField("capsules", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(addIn);
        }

        // Calls a capsule's handler as the command's Updating or Executing event does.
        static void Call(CommandCapsule capsule, string handler, params object[] args)
        {
            try
            {
                // Invoke wraps whatever the handler throws in a TargetInvocationException.
                typeof(CommandCapsule).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(capsule, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception with its original stack trace, so callers
                // see InvalidOperationException and not the reflection wrapper.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static Command NewCommand()
        {
            // Builds the Command argument the handlers take by wrapping a new UICommand.
            return Command.Wrap(new UICommand("Test.Button", "Button"));
        }

        [Fact]
        public void LifeCycleEndsAtTheGateButTheRibbonNamesEveryCommand()
        {
            var addIn = new _3DPrinterOSAddIn();
            // Connect and Initialize both stop at the licence gate, yet GetCustomUI below still
            // answers.
            AssertRefused(() => addIn.Connect());
            AssertRefused(() => addIn.Initialize());

            // Collects, in document order, the command attribute of every ribbon element that has
            // one.
            string[] ribbonCommands = XDocument.Parse(addIn.GetCustomUI()).Descendants()
                .Select(e => (string)e.Attribute("command")).Where(name => name != null).ToArray();
            FieldInfo name = typeof(CommandCapsule).GetField("name", BindingFlags.NonPublic | BindingFlags.Instance);
            // The ribbon must name the capsules' private names one for one and in the same order;
            // an extra, missing or reordered button fails.
            Assert.Equal(Capsules(addIn).Select(capsule => (string)name.GetValue(capsule)), ribbonCommands);

            // Disconnect is expected not to throw even though Connect was refused.
            addIn.Disconnect();
        }

        [Fact]
        public void ButtonUpdateEndsAtTheGate()
        {
            CommandCapsule[] capsules = Capsules(new _3DPrinterOSAddIn());
            Command command = NewCommand();
            // The tab at index 0 updates without throwing; the group at index 1 is skipped, and
            // every button from index 2 on is refused.
            Call(capsules[0], "OnUpdate", command);
            foreach (CommandCapsule button in capsules.Skip(2))
                AssertRefused(() => Call(button, "OnUpdate", command));
        }

        [Fact]
        public void UploadPrintAndQueueEndAtTheGate()
        {
            CommandCapsule[] capsules = Capsules(new _3DPrinterOSAddIn());
            // Skip(2).Take(3) picks Upload, Print and Queue; Account is left out because its
            // handler does not end at the gate.
            foreach (CommandCapsule button in capsules.Skip(2).Take(3))
                AssertRefused(() => Call(button, "OnExecute", NewCommand(), new ExecutionContext(), Rectangle.Empty));
            // The static upload entry point, called directly with mode 0, is refused too.
            AssertRefused(() => _3DPrinterOSAddIn.upload(0));
        }

        [Fact]
        public void AccountOpensThePlugInAccountForm()
        {
            // Index 5 is the Account capsule.
            CommandCapsule account = Capsules(new _3DPrinterOSAddIn())[5];
            // Keeps the real writer so that the finally block restores it even when the handler
            // throws.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Call(account, "OnExecute", NewCommand(), new ExecutionContext(), Rectangle.Empty);
            }
            finally
            {
                Console.SetOut(console);
            }
            // The plug-in reports the account form only on the console, so the captured text is
            // what is checked.
            Assert.Contains("account form", output.ToString());
        }

        [Fact]
        public void UploadUnitsMapToMetresAndInches()
        {
            var metric = new MetricUnits(MetricLengthUnit.Meters, MetricMassUnit.Kilograms, AngleUnit.Degrees);
            // Each unit of the newer API maps onto the matching LengthType, MassType and
            // AngularUnits of the older one.
            Assert.Equal(LengthType.Meters, metric.LengthType);
            Assert.Equal(MassType.Kilograms, metric.MassType);
            Assert.Equal(AngularUnits.Degrees, metric.AngularUnits);

            var imperial = new ImperialUnits(ImperialLengthUnit.Inches, ImperialMassUnit.Pounds, AngleUnit.Degrees);
            Assert.Equal(LengthType.Inches, imperial.LengthType);
            Assert.Equal(MassType.Pounds, imperial.MassType);
            Assert.Equal(AngularUnits.Degrees, imperial.AngularUnits);

            // Units read from a document whose mass is of the other system have no mass of their own.
            var mixed = new ImperialUnits(LengthType.Inches, MassType.Kilograms, AngularUnits.Radians);
            // Radians given as the older AngularUnits read back as the newer AngleUnit.
            Assert.Equal(AngleUnit.Radians, mixed.Angle);
            // Reading Mass of such units throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => mixed.Mass);
            // ToString still works and leaves the mass and its type blank.
            Assert.Contains("Mass: , MassType:  , Angle: Radians", mixed.ToString());
        }

        [Fact]
        public void StlTessellationReachesTheApplicationInDegrees()
        {
            // The values upload reads back from the plug-in: 0.1 mm and 28.64788976 degrees.
            var options = new TessellationOptions(0.1 / 1000.0, Math.Round(28.64788976 * Math.PI / 180.0, 8));
            // 0.1 / 1000 turns 0.1 mm into 0.0001; 28.64788976 degrees times pi / 180 is about
            // 0.5, rounded to 8 places, and ToInternal must give back degrees within 6 places.
            OblaLio.Geometry.TessellationInfo info = options.ToInternal();
            Assert.Equal(0.0001, info.SurfaceDeviation, 12);
            Assert.Equal(28.64788976, info.AngleDeviation, 6);
            // The curve deviation gets the same value as the surface tolerance.
            Assert.Equal(0.0001, info.CurveDeviation, 12);

            // A negative tolerance from the plug-in is refused.
            Assert.ThrowsAny<ArgumentException>(() => new TessellationOptions(-0.0001, 0.5));
        }

        [Fact]
        public void ExportWritesTheBodiesFacetsAsBinaryStlInTheActiveLengthUnit()
        {
            // The unit block of the model lies in a component moved 10 along X.
            var model = new DesignModel();
            // Setting Units on this object changes the active length unit that the export writes
            // in.
            IDocumentUnits units = DocumentUnitHelper.GetDocumentUnits(DocManager.Instance.GetContext(model.Doc));
            string path = Path.Combine(Path.GetTempPath(), "AddInTests.STL");
            // Each pair is a length unit and its size in metres, by which the expected corners are
            // divided.
            foreach (var unit in new[] { Tuple.Create(LengthType.Meters, 1.0), Tuple.Create(LengthType.Inches, 0.0254) })
            {
                units.Units = OblaLio.Numeric.Units.Create(unit.Item1, MassType.Kilograms, AngularUnits.Degrees);
                OblaLio.ApplicationManager.Application.Export(model.Doc, path, null);
                byte[] stl = File.ReadAllBytes(path);
                // Binary STL: an 80-byte header and a 4-byte triangle count, then 50 bytes per
                // triangle; a box has 12 triangles, so 84 + 600 bytes.
                Assert.Equal(84 + 50 * 12, stl.Length);
                Assert.Equal(12u, BitConverter.ToUInt32(stl, 80));
                // Expected bounds in metres: the unit box moved 10 along X spans 10 to 11 on X and
                // 0 to 1 on Y and Z.
                double[] low = { 10, 0, 0 }, high = { 11, 1, 1 };
                for (int axis = 0; axis < 3; axis++)
                {
                    // Value i is vertex i % 3 of triangle i / 3; each record starts with a 12-byte
                    // normal, so for i = 4 and axis 1 the float is at 84 + 50 + 24 + 4 = 162.
                    float[] values = Enumerable.Range(0, 36).Select(i => BitConverter.ToSingle(stl, 84 + 50 * (i / 3) + 12 * (i % 3 + 1) + 4 * axis)).ToArray();
                    // In inches the X minimum is 10 / 0.0254, about 393.701, checked to 3
                    // decimals.
                    Assert.Equal(low[axis] / unit.Item2, values.Min(), 3);
                    Assert.Equal(high[axis] / unit.Item2, values.Max(), 3);
                }
            }
            // Reached only when every assertion passed; a failing run leaves the file in the temp
            // folder.
            File.Delete(path);
        }

        [Fact]
        public void CancelledEventSkipsTheLaterHandlers()
        {
            var called = new System.Collections.Generic.List<string>();
            var status = new CancelStatus();
            // Both shims are given this one args object and so share its CancelStatus.
            var args = new CancelHandlerArgs<EventArgs>("sender", EventArgs.Empty, status);
            var cancelling = new CancelHandlerShim<EventArgs>((sender, e, s) => { called.Add("first " + sender); s.IsCanceled = true; });
            var later = new CancelHandlerShim<EventArgs>((sender, e, s) => called.Add("later"));

            cancelling.ForwardEvent(args);
            // The status is already canceled here, so this shim does not call its handler.
            later.ForwardEvent(args);

            // Only the first handler ran, with the sender string that the args carry.
            Assert.Equal(new[] { "first sender" }, called);
            Assert.True(status.IsCanceled);
        }
    }
}
