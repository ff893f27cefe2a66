/*
 * Exercises the V261 API layer against the host: each test class builds host objects, wraps or
 * converts them through the API, and asserts what comes back, including the exception type and
 * message on bad input. Many tests build a DesignModel, whose Template, Component, Body and Datum
 * members supply the host objects, and pass actions to DesignModel.Refused for members the API
 * gates. Handler tests subclass API handler types and give them to forwarders, so a host-side call
 * such as BarcodeTool.Create, MoveTool.Move or CustomSelection.Select reaches the add-in code and
 * gets its answers back converted. In the options tests, one settings object within a test is
 * written by Apply and read by the next Capture or settings constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V261;
using OblaLio.Api.V261.Modeler;
using OblaLio.Api.V4;
using Xunit;
using HostModeler = OblaLio.Modeler;
using GridSettings = OblaLio.Api.V4.GridSettings;
using UnitsSystem = OblaLio.Api.V261.UnitsSystem;

namespace OblaLio.Tests
{
    /// <summary>
    /// V261 units systems: host units to API units and back; an unknown value is an unexpected case.
    /// </summary>
    public class V261UnitsTests
    {
        /// <summary>
        /// Create picks the units class from the host length type. Inches give ImperialUnits whose
        /// mass is pounds. Centimeters with grams and radians give MetricUnits whose Length, Mass
        /// and Angle echo those choices. The last two asserts go the other way, from an API unit
        /// back to the host enum.
        /// </summary>
        [Fact]
        public void UnitsSystemsMapHostUnitsBothWays()
        {
            var imperial = Assert.IsType<ImperialUnits>(UnitsSystem.Create(Numeric.LengthType.Inches));
            Assert.Equal(UnitsSystemType.Imperial, imperial.Type);
            Assert.Equal(Numeric.MassType.Pounds, imperial.MassType);
            var metric = Assert.IsType<MetricUnits>(UnitsSystem.Create(Numeric.LengthType.Centimeters, Numeric.MassType.Grams, Numeric.AngularUnits.Radians));
            Assert.Equal(MetricLengthUnit.Centimeters, metric.Length);
            Assert.Equal(MetricMassUnit.Grams, metric.Mass);
            Assert.Equal(AngleUnit.Radians, metric.Angle);
            Assert.Equal(Numeric.LengthType.Centimeters, new MetricUnits(MetricLengthUnit.Centimeters, MetricMassUnit.Grams, AngleUnit.Degrees).LengthType);
            Assert.Equal(Numeric.AngularUnits.Degrees, AngleUnit.Degrees.ToInternal());
        }

        /// <summary>
        /// An out-of-range angle value (99) makes ToExternal throw InvalidOperationException with a
        /// fixed message. Create, by contrast, answers null for a length it has no units system for
        /// (miles here), so its callers check for null instead of catching.
        /// </summary>
        [Fact]
        public void AnUnknownUnitIsAnUnexpectedCase()
        {
            var e = Assert.Throws<InvalidOperationException>(() => ((Numeric.AngularUnits)99).ToExternal());
            Assert.Equal("Unknown angle unit.", e.Message);
            Assert.Null(UnitsSystem.Create(Numeric.LengthType.Miles));
        }
    }

    /// <summary>
    /// V261 value types.
    /// </summary>
    public class V261ValueTests
    {
        /// <summary>
        /// Each line checks one value type. The grid pair is equal because a major size of 0.01
        /// split 4 ways is a minor size of 0.0025. Swapping DisplayImage's arguments 1 and 2
        /// changes the hash, so the hash depends on their order. A separator goes into a
        /// ContextSubMenu as a null item. RoundGusset's Depth is its second argument.
        /// </summary>
        [Fact]
        public void ValueTypesKeepAndCompareTheirValues()
        {
            Assert.True(GridSettings.CreateFromMajorSize(0.01, 4) == GridSettings.CreateFromMinorSize(0.0025, 4));
            Assert.Equal(new DisplayImage(1, 2), new DisplayImage(1, 2));
            Assert.NotEqual(new DisplayImage(1, 2).GetHashCode(), new DisplayImage(2, 1).GetHashCode());
            var bounds = new Bounds<int>(3, 7);
            Assert.Equal(7, bounds.End);
            var menu = ContextSubMenu.Create();
            menu.AddSeparator();
            Assert.Equal(new string[] { null }, menu.Items);
            // An empty list gives an empty Items. With the two arguments shown, ScriptResult's
            // first argument sets HasError and StackTrace is empty.
            var selection = SelectionResult.Create("none", new List<IDocObject>());
            Assert.Equal("none", selection.Label);
            Assert.Empty(selection.Items);
            var script = new ScriptResult(true, "failed");
            Assert.True(script.HasError);
            Assert.Empty(script.StackTrace);
            Assert.Equal(0.2, new RoundGusset(0.1, 0.2).Depth);
        }

        /// <summary>
        /// Sizes compare within a tolerance, so 0.001 and 0.001 plus 1e-12 are equal. Counts must
        /// match exactly, so 10 against 8 is unequal. GetHashCode throws InvalidOperationException,
        /// which keeps GridSettings out of hashed collections; a tolerant equality could not give
        /// all equal values matching hashes.
        /// </summary>
        [Fact]
        public void GridSettingsEqualityIsTolerantOnSizeButExactOnCount()
        {
            Assert.True(GridSettings.CreateFromMinorSize(0.001, 10) == GridSettings.CreateFromMinorSize(0.001 + 1e-12, 10));
            Assert.False(GridSettings.CreateFromMinorSize(0.001, 10) == GridSettings.CreateFromMinorSize(0.001, 8));
            Assert.Throws<InvalidOperationException>(() => GridSettings.CreateFromMinorSize(0.001, 10).GetHashCode());
        }

        /// <summary>
        /// Region mesh info over int values. The constructor passes 3 to the base, and the three
        /// members return fixed numbers, so the test below can check what the untyped interface
        /// gives back.
        /// </summary>
        class RegionCount : OblaLio.Api.V261.Analysis.RegionMeshInfoBase<int>
        {
            public RegionCount() : base(3) { }
            public override int Id => 3;
            public override int NodeCount => 8;
            public override int NumNodes() => 8;
        }

        /// <summary>
        /// Through the non-generic IRegionMeshInfo the int values come back as objects. That is why
        /// they are compared against an object array holding boxed 3, 8 and 8.
        /// </summary>
        [Fact]
        public void RegionMeshInfoReadsEachValueAsAnObject()
        {
            OblaLio.Api.V261.Analysis.IRegionMeshInfo info = new RegionCount();
            Assert.Equal(new object[] { 3, 8, 8 }, new[] { info.Id, info.NodeCount, info.NumNodes() });
        }

        /// <summary>
        /// Items reports IsReadOnly. A null list is rejected with ArgumentNullException rather than
        /// treated as empty.
        /// </summary>
        [Fact]
        public void SelectionResultItemsAreReadOnly()
        {
            var selection = SelectionResult.Create("x", new List<IDocObject>());
            Assert.True(selection.Items.IsReadOnly);
            Assert.Throws<ArgumentNullException>(() => SelectionResult.Create("x", null));
        }
    }

    /// <summary>
    /// V261 modeler options and results: projection options, boolean failures, check messages.
    /// </summary>
    public class V261ModelerTests
    {
        /// <summary>
        /// ToInternal turns the projection options into the host imprint struct. ClosestFaces
        /// clears AllSurfaces, and the two true flags leave WrapCurves, ExtendCurves and Simplify
        /// all set. BooleanException.Throw builds the exception from the failure info, so an
        /// InsideOut failure with the one point (1, 2, 3) gives FaultType InsideOut and a single
        /// problem point whose Z is 3. Check message types and IDs map from host to API through
        /// GetExternal.
        /// </summary>
        [Fact]
        public void ModelerOptionsAndResultsMapToAndFromTheHost()
        {
            HostModeler.ImprintOptionsStruct imprint = new ProjectionOptions(ProjectionExtent.ClosestFaces, true, true).ToInternal();
            Assert.False(imprint.AllSurfaces);
            Assert.True(imprint.WrapCurves && imprint.ExtendCurves && imprint.Simplify);
            var info = new HostModeler.BooleanFailureInfo(HostModeler.BooleanFailure.InsideOut, new HostModeler.ITopology[0], new HostModeler.ITopology[0], new[] { new Geometry.Point3D(1, 2, 3) });
            var e = Assert.Throws<BooleanException>(() => BooleanException.Throw(info));
            Assert.Equal(BooleanException.BooleanFailureType.InsideOut, e.FaultType);
            Assert.Equal("Result will become inside out.", e.Message);
            Assert.Equal(3, e.ProblemPoints.Single().Z);
            Assert.Equal(CheckMessage.CheckMessageType.Warning, OblaLio.CheckMessageType.Warning.GetExternal());
            Assert.Equal(CheckMessage.CheckMessageID.WarningGeometryNonG1, OblaLio.CheckMessageID.WarningGeometryNonG1.GetExternal());
        }

        /// <summary>
        /// The default extent is all faces, so AllSurfaces is set. The simplify tolerance comes
        /// from the V4 linear resolution.
        /// </summary>
        [Fact]
        public void ProjectionExtentDefaultsToAllFaces()
        {
            Assert.True(ProjectionOptions.Default.ToInternal().AllSurfaces);
            Assert.Equal(OblaLio.Api.V4.Geometry.Accuracy.LinearResolution, ProjectionOptions.Default.ToInternal().SimplifyTolerance);
        }

        /// <summary>
        /// Throw returns normally for NoFailure, so any failure info can be passed through it
        /// without a prior check. An unknown failure value (99) falls back to the general Failure
        /// kind with the message shown.
        /// </summary>
        [Fact]
        public void BooleanFailuresWithoutAFaultDoNotThrowAndUnknownOnesAreGeneral()
        {
            var none = new HostModeler.BooleanFailureInfo(HostModeler.BooleanFailure.NoFailure, new HostModeler.ITopology[0], new HostModeler.ITopology[0], new Geometry.Point3D[0]);
            BooleanException.Throw(none);
            var odd = new HostModeler.BooleanFailureInfo((HostModeler.BooleanFailure)99, new HostModeler.ITopology[0], new HostModeler.ITopology[0], new Geometry.Point3D[0]);
            var e = Assert.Throws<BooleanException>(() => BooleanException.Throw(odd));
            Assert.Equal(BooleanException.BooleanFailureType.Failure, e.FaultType);
            Assert.Equal("General Failure.", e.Message);
        }

        /// <summary>
        /// Every member of both API enums is sent to the host with GetInternal and back with
        /// GetExternal, and each must come out unchanged. A member added on either side without a
        /// mapping therefore fails here. An unknown host value throws ArgumentOutOfRangeException,
        /// unlike the units mapping, which throws InvalidOperationException.
        /// </summary>
        [Fact]
        public void CheckMessageKindsRoundTripAndUnknownKindsAreRejected()
        {
            foreach (CheckMessage.CheckMessageType type in Enum.GetValues(typeof(CheckMessage.CheckMessageType)))
                Assert.Equal(type, type.GetInternal().GetExternal());
            foreach (CheckMessage.CheckMessageID id in Enum.GetValues(typeof(CheckMessage.CheckMessageID)))
                Assert.Equal(id, id.GetInternal().GetExternal());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((OblaLio.CheckMessageType)99).GetExternal());
        }
    }

    /// <summary>
    /// The script object type map: host object types to the API types scripts see.
    /// </summary>
    public class V261ScriptTests
    {
        /// <summary>
        /// GetTypeMap keys are host types and its values are the API types scripts see. Collection
        /// types are keyed too, so an IList of host faces maps to an IList of V4 design faces.
        /// Block materials map to the V261 interface, while parts and named selections map to V4
        /// ones.
        /// </summary>
        [Fact]
        public void TypeMapGivesTheApiTypeOfEachHostType()
        {
            Dictionary<Type, Type> map = ScriptObjectHelper.GetTypeMap();
            Assert.Equal(typeof(IDesignBody), map[typeof(OblaLio.INominalBody)]);
            Assert.Equal(typeof(OblaLio.Api.V4.IPart), map[typeof(OblaLio.IPart)]);
            Assert.Equal(typeof(IList<OblaLio.Api.V4.IDesignFace>), map[typeof(IList<OblaLio.INominalFace>)]);
            Assert.Equal(typeof(OblaLio.Api.V261.IBlockMaterial), map[typeof(OblaLio.IBlockMaterial)]);
            Assert.Equal(typeof(OblaLio.Api.V4.IGroup), map[typeof(OblaLio.INamedSelection)]);
        }
    }
}

namespace OblaLio.Tests
{
    /// <summary>
    /// Callbacks the application makes into add-in handlers, through the API's forwarders.
    /// </summary>
    public class V261HandlerTests
    {
        /// <summary>
        /// A resolver that keeps the file name of the missing document and looks for it in the
        /// folder of the top-level document.
        /// </summary>
        class MovedFiles : OblaLio.Api.V261.FileLoadResolver
        {
            public override string ResolvePath(string topLevelDocumentPath, string documentPath)
            {
                return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(topLevelDocumentPath), System.IO.Path.GetFileName(documentPath));
            }
        }

        /// <summary>
        /// The forwarder is what the host holds. Force reads false for a resolver that only
        /// overrides ResolvePath. With top level /new/a.scdoc and missing /missing/old/b.scdoc,
        /// MovedFiles takes the folder /new and the name b.scdoc. The expected value also uses
        /// Path.Combine, so the separator matches the platform.
        /// </summary>
        [Fact]
        public void TheApplicationReachesTheAddInsFileLoadResolver()
        {
            IFileLoadResolver forwarder = new OblaLio.Api.V261.FileLoadResolverForwarder(new MovedFiles());
            Assert.False(forwarder.Force);
            Assert.Equal(System.IO.Path.Combine("/new", "b.scdoc"), FileLoadResolution.Resolve(forwarder, "/new/a.scdoc", "/missing/old/b.scdoc"));
        }
    }
}

namespace OblaLio.Tests
{
    /// <summary>
    /// Custom part and component properties: creation ends at the gate after its checks; the
    /// value is read from the host property and a new value is coerced to the property's kind.
    /// </summary>
    public class V261CustomPropertyTests
    {
        /// <summary>
        /// Both creations are refused even for valid arguments. Yet a null part still throws
        /// ArgumentNullException, and a name with a leading space throws ArgumentException, so bad
        /// arguments are reported rather than the refusal.
        /// </summary>
        [Fact]
        public void CustomPropertiesAreCheckedGatedAndCoerceTheirValues()
        {
            var m = new DesignModel();
            OblaLio.Api.V4.Part part = OblaLio.Api.V4.Part.Wrap(m.Template);
            DesignModel.Refused(() => CustomPartProperty.Create(part, "Mass", 2.0),
                () => CustomComponentProperty.Create(OblaLio.Api.V4.Component.Wrap(m.Component), "Done", true));
            Assert.Throws<ArgumentNullException>(() => CustomPartProperty.Create(null, "Mass", "2"));
            Assert.Throws<ArgumentException>(() => CustomPartProperty.Create(part, " Mass", "2"));

            // Attributes made directly on the host can still be read and written through the API
            // wrappers. Setting a string converts it to the attribute's kind: "3.5" becomes the
            // number 3.5 on the number attribute, and a date string becomes a DateTime on the date
            // attribute.
            OblaLio.CustomUserNumberAttribute.Create(m.Template, "Mass", 2.0);
            OblaLio.CustomUserDateAttribute.Create(m.Component, "Due", new DateTime(2026, 1, 2));
            var mass = new CustomPartProperty(m.Template, "Mass");
            var due = new CustomComponentProperty(m.Component, "Due");
            Assert.Equal(2.0, mass.Value);
            mass.Value = "3.5";
            Assert.Equal(3.5, mass.Value);
            // A string that does not parse throws FormatException and leaves the stored value as
            // it was, still 3.5.
            Assert.Throws<FormatException>(() => mass.Value = "heavy");
            Assert.Equal(3.5, mass.Value);
            due.Value = "2026-03-04";
            Assert.Equal(new DateTime(2026, 3, 4), due.Value);
            Assert.Throws<FormatException>(() => due.Value = "soon");
            // Deleting, reading the name and counting the dictionary are all refused, while the
            // Value reads and writes above went through.
            DesignModel.Refused(() => mass.Delete(), () => { var n = due.Name; }, () => { var c = new CustomPartPropertyDictionary(m.Template).Count; });
        }

        /// <summary>
        /// After the host attribute is deleted, a wrapper made by that name finds nothing: reading
        /// Value throws ArgumentException. Setting null is rejected with ArgumentNullException.
        /// </summary>
        [Fact]
        public void AValueOfADeletedPropertyIsRefused()
        {
            var m = new DesignModel();
            OblaLio.CustomUserTextAttribute.Create(m.Template, "Note", "a").Delete();
            var note = new CustomPartProperty(m.Template, "Note");
            Assert.Throws<ArgumentException>(() => note.Value);
            Assert.Throws<ArgumentNullException>(() => note.Value = null);
        }
    }
}

namespace OblaLio.Tests
{
    /// <summary>
    /// Value formatting: converters in the units of a window's document, measurement units of
    /// lengths, areas, volumes, angles, masses and plain numbers.
    /// </summary>
    public class V261FormattingTests
    {
        /// <summary>
        /// Makes a new document and a graphics window on its design's root part. The converters
        /// below take their units from this window; the asserts show those are millimetres and
        /// degrees.
        /// </summary>
        static OblaLio.Api.V4.Window NewWindow()
        {
            IDocument doc = DocManager.Instance.CreateDocument();
            return OblaLio.Api.V4.Window.Wrap(OblaLio.UserInterface.GraphicsWindow.Create(doc, Design.GetDesign(DocManager.Instance.GetContext(doc)).RootPart));
        }

        /// <summary>
        /// The window's length unit is millimetres, so -0.0125 formats as 12.5mm: by default the
        /// sign is dropped. A converter built with false keeps it and gives -12.5mm. The angle
        /// converter gives 90° for -π/2. Parsing keeps the sign: "-2" reads as -0.002 metres and
        /// "45" as π/4 radians. A null window is rejected.
        /// </summary>
        [Fact]
        public void ConvertersFormatAndParseInTheWindowUnits()
        {
            var window = NewWindow();
            double value;
            Assert.Equal("12.5mm", new LengthConverter(window).Format(-0.0125));
            Assert.Equal("-12.5mm", new LengthConverter(window, false).Format(-0.0125));
            Assert.Equal("90°", new AngleConverter(window).Format(-Math.PI / 2));
            Assert.True(new LengthConverter(window).TryParse("-2", out value));
            Assert.Equal(-0.002, value, 12);
            Assert.True(new AngleConverter(window, false).TryParse("45", out value));
            Assert.Equal(Math.PI / 4, value, 12);
            Assert.Equal("mm", window.Units.Length.Symbol);
            Assert.Throws<ArgumentNullException>(() => new LengthConverter(null));
        }

        /// <summary>
        /// Area and volume factors are the length factor squared and cubed. Centimetres are 100 per
        /// metre, so the factor is 1e4 for area and 1e6 for volume. Formatting multiplies, so
        /// 0.0002 times 1e4 gives 2cm². Parsing divides, so "3 cm²" gives 3e-4 and a bare 5 in
        /// volume units gives 5e-6.
        /// </summary>
        [Fact]
        public void MeasurementUnitsScaleAreasAndVolumesByPowersOfTheLength()
        {
            Numeric.Units units = Numeric.Units.Create(Numeric.LengthType.Centimeters, Numeric.MassType.Grams, Numeric.AngularUnits.Radians);
            var area = new MeasurementUnit(units, UnitType.Area);
            var volume = new MeasurementUnit(units, UnitType.Volume);
            double value;
            Assert.Equal(1e4, area.ConversionFactor, 6);
            Assert.Equal(1e6, volume.ConversionFactor, 6);
            Assert.Equal("cm\u00b3", volume.Symbol);
            Assert.Equal("2cm\u00b2", area.Format(0.0002));
            Assert.True(area.TryParse("3 cm\u00b2", out value));
            Assert.Equal(3e-4, value, 12);
            Assert.True(volume.TryParse("5", out value));
            Assert.Equal(5e-6, value, 12);
            // Mass formats 0.5 as 500g, with 1000 grams to each base unit. An angle in radians
            // prints with six decimals, 1.570796 for π/2.
            var mass = new MeasurementUnit(units, UnitType.Mass);
            Assert.Equal("500g", mass.Format(0.5));
            Assert.Equal("rad", new MeasurementUnit(units, UnitType.Angle).Symbol);
            Assert.Equal("1.570796rad", new MeasurementUnit(units, UnitType.Angle).Format(Math.PI / 2));
            // MeasurementUnit.System has factor 1 and an empty symbol, and its parser evaluates
            // arithmetic. "2*(1+2)" gives 6, while the incomplete "2*" fails and TryParse returns
            // false.
            Assert.Equal("ConversionFactor: 1, Symbol: ", MeasurementUnit.System.ToString());
            Assert.True(MeasurementUnit.System.TryParse("2*(1+2)", out value));
            Assert.Equal(6, value);
            Assert.False(MeasurementUnit.System.TryParse("2*", out value));
        }
    }
}

namespace OblaLio.Tests
{
    /// <summary>
    /// Import and export options: defaults, capture from and apply to the user's settings with
    /// their mapping and range checks, and the change events.
    /// </summary>
    public class V261OptionsTests
    {
        /// <summary>
        /// New import options import everything, carry a large-file size of 1.0, have no minimum
        /// size and have non-null STL options. The test changes four options, subscribes a counter
        /// to each of the 22 events, applies the options to the settings, and expects every event
        /// to have fired at least once.
        /// </summary>
        [Fact]
        public void ImportOptionsApplyToTheSettingsAndCaptureThemBack()
        {
            UserSettings settings = UserSettings.Default;
            ImportOptions options = ImportOptions.Create();
            Assert.Equal(ImportCompleteness.Everything, options.Completeness);
            Assert.Equal(1.0, options.LargeImportFileSize);
            Assert.Null(options.LargeImportMinimumSize);
            Assert.NotNull(options.Stl);
            options.Completeness = ImportCompleteness.StructureAndRendering;
            options.CleanUpBodies = true;
            options.HealBodies = true;
            options.StitchTolerance = 0;
            int changes = 0;
            var fired = new HashSet<string>();
            // The events are static, so handlers are added with a null target. Each closure
            // records its event's name. The same delegate instances are kept in the dictionary so
            // they can be removed after Apply.
            System.Reflection.EventInfo[] events = typeof(ImportOptions).GetEvents();
            var counters = events.ToDictionary(ev => ev, ev => (EventHandler<EventArgs>)((sender, e) => { changes++; fired.Add(ev.Name); }));
            foreach (var ev in events)
                ev.AddEventHandler(null, counters[ev]);
            ((IOptions)options).Apply(settings);
            foreach (var ev in events)
                ev.RemoveEventHandler(null, counters[ev]);
            Assert.Equal(22, events.Length);
            Assert.Equal(events.Select(ev => ev.Name).OrderBy(name => name), fired.OrderBy(name => name));
            // StructureAndRendering turns on lightweight import, and CleanUpBodies turns on body
            // improvement. HealBodies becomes healing level 1, and a stitch tolerance of 0 is
            // stored as the length accuracy.
            Assert.True(settings.FileSettings.LightWeight.ImportLightWeightAssembliesAndGeometry);
            Assert.True(settings.FileSettings.ImportProcessing.ImproveImportedBodies);
            Assert.Equal(1, settings.FileSettings.ImportProcessing.BodyHealingLevel);
            Assert.Equal(OblaLio.Geometry.Accuracy.LengthAccuracy, settings.FileSettings.ImportProcessing.StitchTolerance);
            // Capture reads the settings back into options. The chosen completeness and both
            // cleanup flags survive the round trip.
            var captured = (ImportOptions)((IOptions)options).Capture(settings);
            Assert.Equal(ImportCompleteness.StructureAndRendering, captured.Completeness);
            Assert.True(captured.CleanUpBodies && captured.HealBodies);
            int later = changes;
            ((IOptions)captured).Apply(settings);
            Assert.Equal(later, changes);

            // STL export starts with a surface deviation of 0.00075. The tessellation angle goes
            // to the settings in degrees, so π/9 radians is stored as 20.0. Options built from the
            // settings read the granularity back. The same settings object also gives another
            // exporter's options their values, V23 for the version shown.
            var stl = new StlExportOptions();
            Assert.Equal(0.00075, stl.Tessellation.SurfaceDeviation);
            stl.Format = StlExportFormat.Binary;
            stl.FileGranularity = StlFileGranularity.FilePerBody;
            stl.Tessellation = new OblaLio.Api.V261.Modeler.TessellationOptions(0.001, Math.PI / 9);
            stl.Apply(settings);
            Assert.True(settings.FileSettings.Stl.IsBinary);
            Assert.Equal(StlOutputOption.FilePerBody, settings.FileSettings.Stl.OutputOption);
            Assert.Equal(20.0, settings.FileSettings.Stl.Angle, 9);
            Assert.Equal(StlFileGranularity.FilePerBody, new StlExportOptions(settings).FileGranularity);
            Assert.Equal(ParasolidVersion.V23, new ParasolidExportOptions(settings).Version);
            // The nested NoMerge choice is stored as the settings' MergeBeams.None. The last
            // exporter's options start with logging enabled.
            var workbench = new WorkbenchExportOptions { MergeBeams = WorkbenchExportOptions.MergeBeamOptions.NoMerge };
            workbench.Apply(settings);
            Assert.Equal(MergeBeams.None, settings.FileSettings.WorkbenchSettings.MergeBeams);
            Assert.True(new McnpExportOptions().EnableLogging);
        }

        /// <summary>
        /// Apply checks ranges and throws ArgumentException naming the field. A deviation of 1e-5
        /// is below the minimum. An angle of π/2, about 1.571, is above the maximum, which starts
        /// 0.52. An aspect ratio of 5 passes, is read back by the settings constructor and is
        /// written back unchanged.
        /// </summary>
        [Fact]
        public void FacetExportChecksItsRangesAndKeepsAPositiveAspectRatio()
        {
            UserSettings settings = UserSettings.Default;
            var fmd = new FmdExportOptions { Deviation = 1e-5 };
            Assert.StartsWith("Deviation out of range. The minimum value is", Assert.Throws<ArgumentException>(() => fmd.Apply(settings)).Message);
            fmd = new FmdExportOptions { Angle = Math.PI / 2 };
            Assert.StartsWith("Angle out of range. The maximum value is 0.52", Assert.Throws<ArgumentException>(() => fmd.Apply(settings)).Message);
            fmd = new FmdExportOptions { AspectRatio = 5 };
            fmd.Apply(settings);
            var captured = new FmdExportOptions(settings);
            Assert.Equal(5, captured.AspectRatio);
            captured.Apply(settings);
            Assert.Equal(5, settings.FileSettings.Fmd.AspectRatio);
            settings.FileSettings.Fmd.AspectRatio = -3;
        }
    }
}

namespace OblaLio.Tests
{
    /// <summary>
    /// The barcode and move tools of the application ask the add-in's handlers through the API's
    /// forwarders: values are converted both ways.
    /// </summary>
    public class V261ToolHandlerTests
    {
        /// <summary>
        /// A handler that answers the size query. It records the barcode type it was asked about,
        /// leaves module width and font size null, and sets width and height to 0.01.
        /// </summary>
        class SizedBarcode : BarcodeToolHandler
        {
            public BarcodeType AskedType;

            public override BarcodeType Type { get { return BarcodeType.DataMatrix; } }
            public override string Data { get { return "A-17"; } }
            public override double ModuleWidth { get { return 0.0005; } }

            public override bool TryGetSize(BarcodeType type, out double? moduleWidth, out double? width, out double? height, out double? fontSize)
            {
                AskedType = type;
                moduleWidth = null;
                width = height = 0.01;
                fontSize = null;
                return true;
            }
        }

        /// <summary>
        /// A handler that does not override TryGetSize, so the tool gets no size from it.
        /// </summary>
        class PlainBarcode : BarcodeToolHandler
        {
            public override BarcodeType Type { get { return BarcodeType.Code128; } }
            public override string Data { get { return "42"; } }
            public override double ModuleWidth { get { return 0.0003; } }
        }

        /// <summary>
        /// Keeps the transformations from its first call and returns them on every later call, so
        /// each move repeats the first one. It also records every object passed in.
        /// </summary>
        class RepeatFirstMove : MoveToolHandler
        {
            public OblaLio.Api.V261.Geometry.Transformations First;
            public List<IDocObject> Moved = new List<IDocObject>();

            public override OblaLio.Api.V261.Geometry.Transformations GetOverrideTransformations(ICollection<IDocObject> objects, OblaLio.Api.V261.Geometry.Transformations transformations)
            {
                Moved.AddRange(objects);
                return First ?? (First = transformations);
            }
        }

        /// <summary>
        /// The forwarder converts barcode types both ways. The host barcode gets DataMatrix from
        /// the handler, and the handler was asked for sizes with DataMatrix too. The module width
        /// 0.0005 matches the ModuleWidth property, as TryGetSize left it null. The height is the
        /// 0.01 that TryGetSize returned.
        /// </summary>
        [Fact]
        public void TheBarcodeToolGetsTheHandlersBarcode()
        {
            var handler = new SizedBarcode();
            OblaLio.Annotations.Barcode barcode = OblaLio.Annotations.BarcodeTool.Create(new CustomBarcodeToolHandlerForwarder(handler));
            Assert.Equal(OblaLio.Annotations.BarcodeType.DataMatrix, barcode.Type);
            Assert.Equal(BarcodeType.DataMatrix, handler.AskedType);
            Assert.Equal("A-17", barcode.Data);
            Assert.Equal(0.0005, barcode.ModuleWidth);
            Assert.Equal(0.01, barcode.Height);

            // With no size answer from the handler, Width stays null rather than taking a value.
            barcode = OblaLio.Annotations.BarcodeTool.Create(new CustomBarcodeToolHandlerForwarder(new PlainBarcode()));
            Assert.Equal(OblaLio.Annotations.BarcodeType.Code128, barcode.Type);
            Assert.Null(barcode.Width);
        }

        /// <summary>
        /// Two moves are made, by (1,0,0) and then by (0,5,0), and the handler replaces the second
        /// with the first. Each call passes the one datum, so Moved ends with two entries. The
        /// datum's origin ending at (2,0,0), with y still 0, fits the first translation being
        /// applied twice.
        /// </summary>
        [Fact]
        public void TheMoveToolAppliesTheHandlersTransformations()
        {
            var m = new DesignModel();
            var handler = new RepeatFirstMove();
            var forwarder = new CustomMoveToolHandlerForwarder(handler);
            var objects = new List<IEvaluation> { m.Datum };
            OblaLio.MoveTool.Move(forwarder, objects, new OblaLio.Geometry.Transformations(new[] { OblaLio.Geometry.Matrix.CreateTranslation(new OblaLio.Geometry.Vector(1, 0, 0)) }));
            OblaLio.MoveTool.Move(forwarder, objects, new OblaLio.Geometry.Transformations(new[] { OblaLio.Geometry.Matrix.CreateTranslation(new OblaLio.Geometry.Vector(0, 5, 0)) }));
            Assert.Equal(2, handler.Moved.Count);
            Assert.Same(m.Datum, DocObjectGeneral.Unwrap("x", handler.Moved[0]));
            Assert.Equal(new OblaLio.Geometry.Point3D(2, 0, 0), ((OblaLio.Datum)m.Datum).Plane.Frame.Origin);
        }
    }
}

namespace OblaLio.Tests
{
    /// <summary>
    /// Custom selection handlers and add-in tools: the application asks through the API's
    /// forwarders and the window passes mouse events to the tool through its mouse handler.
    /// </summary>
    public class V261SelectionAndToolTests
    {
        /// <summary>
        /// Offers one result labelled Body holding the picked body and a toolbar layout naming the
        /// count. It never activates a tool on selection, and it hands back a new Picker for full
        /// edit.
        /// </summary>
        class BodyPicks : SelectionHandler<IDesignBody>
        {
            public override ICollection<SelectionResult> CreateSelectionResults(IDesignBody selectedObject)
            {
                return new[] { SelectionResult.Create("Body", new IDocObject[] { selectedObject }) };
            }

            public override string GetToolbarLayout(ICollection<IDesignBody> selectedObjects)
            {
                return "bodies:" + selectedObjects.Count;
            }

            public override bool ActivateToolOnSelection(IDesignBody selectedObject)
            {
                return false;
            }

            public override Tool GetToolOnFullEdit(IDesignBody selectedObject)
            {
                return new Picker();
            }
        }

        /// <summary>
        /// A tool that records the last mouse-down point and ray, and returns true only for the
        /// left button.
        /// </summary>
        class Picker : Tool
        {
            public System.Drawing.Point Point;
            public OblaLio.Api.V4.Geometry.Line Ray;

            public override bool OnMouseDown(System.Drawing.Point cursorPoint, OblaLio.Api.V4.Geometry.Line cursorRay, System.Windows.Forms.MouseButtons button)
            {
                Point = cursorPoint;
                Ray = cursorRay;
                return button == System.Windows.Forms.MouseButtons.Left;
            }
        }

        /// <summary>
        /// Selecting a body asks the handler. The expected answer is one result whose single item
        /// is that same body, layout bodies:1 for one body, and no tool activation. A datum is not
        /// an IDesignBody, so Select returns null. Full edit is refused.
        /// </summary>
        [Fact]
        public void TheApplicationAsksTheSelectionHandlerAboutObjectsOfItsType()
        {
            var m = new DesignModel();
            var forwarder = new CustomSelectionForwarder<IDesignBody>(new BodyPicks());
            CustomSelection selection = CustomSelection.Select(forwarder, m.Body);
            Assert.Equal("Body", selection.Results.Single().Label);
            Assert.Same(m.Body, selection.Results.Single().Items.Single());
            Assert.Equal("bodies:1", selection.ToolbarLayout);
            Assert.False(selection.ActivatesTool);
            Assert.Null(CustomSelection.Select(forwarder, m.Datum));
            DesignModel.Refused(() => CustomSelection.FullEdit(forwarder, m.Body));
        }

        /// <summary>
        /// Initialize attaches the tool to the window, and its host side is the AddInTool reached
        /// through InnerTool. The ray passed in at (10, 2, 5) reaches the tool with origin (0, 2,
        /// 5): x drops by 10 when the ray is put into the coordinates of the window's template
        /// occurrence. A right click returns false because Picker handles only the left button. A
        /// move returns false because Picker does not override it. The mouse handler does not
        /// update selection first.
        /// </summary>
        [Fact]
        public void TheWindowPassesMouseEventsToTheToolInTheSubjectsCoordinates()
        {
            var m = new DesignModel();
            var window = OblaLio.Api.V4.Window.Wrap(OblaLio.UserInterface.GraphicsWindow.Create(m.Doc, m.Occ(m.Template)));
            var tool = new Picker();
            tool.Initialize(window);
            var host = (OblaLio.UserInterface.AddInTool)tool.InnerTool.InteractionTool;
            var ray = new OblaLio.Geometry.Line(new OblaLio.Geometry.Point3D(10, 2, 5), OblaLio.Geometry.Direction.DirZ);
            Assert.True(host.MouseDown(new System.Drawing.Point(3, 4), ray, System.Windows.Forms.MouseButtons.Left));
            Assert.Equal(new System.Drawing.Point(3, 4), tool.Point);
            DesignModel.AssertPoint(0, 2, 5, tool.Ray.Origin);
            Assert.False(host.MouseDown(new System.Drawing.Point(3, 4), ray, System.Windows.Forms.MouseButtons.Right));
            Assert.False(host.MouseMove(new System.Drawing.Point(5, 5), ray, System.Windows.Forms.MouseButtons.None));
            Assert.False(host.MouseHandler.UpdateSelectionFirst);
        }
    }
}

namespace OblaLio.Tests
{
    /// <summary>
    /// Coordinate systems as occurrences (V261's wrapper, the one copy): gated members end at
    /// the gate; the default coordinate system is read-only before the gate.
    /// </summary>
    public class V261CoordinateSystemTests
    {
        /// <summary>
        /// A wrapped occurrence of the axes reports IsReadOnly false. Even so, every member tried
        /// here is refused: axes, frame, shape, handedness, suppression, visibility and children.
        /// </summary>
        [Fact]
        public void CoordinateSystemOccurrencesAreGatedAndTheDefaultOneIsReadOnly()
        {
            var m = new DesignModel();
            var occurrence = (CoordinateSystemGeneral)DocObjectGeneral.Wrap(m.Occ(m.Axes));
            Assert.False(occurrence.IsReadOnly);
            DesignModel.Refused(() => { var a = occurrence.Axes; }, () => occurrence.GetAxis(AxisType.AxisZ),
                () => { var h = occurrence.IsLeftHanded; }, () => occurrence.Type = OblaLio.Api.V261.CoordinateType.Cylindrical,
                () => { var f = occurrence.Frame; }, () => { var s = occurrence.Shape; }, () => { var s = occurrence.IsSuppressed; },
                () => ((OblaLio.Api.V4.IHasVisibility)occurrence).IsVisible(null), () => occurrence.GetChildren<ICoordinateAxis>());

            // The template's implicit coordinate system wraps as read-only, and each change throws
            // InvalidOperationException with the one message shown. The last two asserts map
            // coordinate types both ways between host and API.
            var implicitSystem = (CoordinateSystemGeneral)DocObjectGeneral.Wrap(ImplicitCoordinateSystem.Create(m.Template));
            Assert.True(implicitSystem.IsReadOnly);
            foreach (Action change in new Action[] { () => implicitSystem.IsLeftHanded = true, () => implicitSystem.IsSuppressed = true,
                () => implicitSystem.SetVisibility(null, false), () => implicitSystem.Transform(OblaLio.Api.V4.Geometry.Matrix.Identity) })
                Assert.Equal("The object is read-only.", Assert.Throws<InvalidOperationException>(change).Message);
            Assert.Equal(OblaLio.CoordinateType.Cylindrical, OblaLio.Api.V261.CoordinateType.Cylindrical.ToInternal());
            Assert.Equal(OblaLio.Api.V261.CoordinateType.Cartesian, OblaLio.CoordinateType.Cartesian.ToExternal());
        }
    }
}

namespace OblaLio.Tests
{
    /// <summary>
    /// The segment sorter chains loose segments, in any order and direction, into one polyline.
    /// </summary>
    public class V261SegmentSorterTests
    {
        /// <summary>
        /// Three segments are given as point pairs: (1,0)-(2,0), then (3,1)-(2,0) reversed, then
        /// (0,0)-(1,0). The sorter joins them at shared ends into x values 0, 1, 2 and 3. It turns
        /// the middle segment around, so (3,1) comes last, with Y 1.
        /// </summary>
        [Fact]
        public void LooseSegmentsAreChainedIntoOnePolyline()
        {
            var points = new[]
            {
                new OblaLio.Geometry.Point3D(1, 0, 0), new OblaLio.Geometry.Point3D(2, 0, 0),
                new OblaLio.Geometry.Point3D(3, 1, 0), new OblaLio.Geometry.Point3D(2, 0, 0),
                new OblaLio.Geometry.Point3D(0, 0, 0), new OblaLio.Geometry.Point3D(1, 0, 0),
            };
            List<OblaLio.Api.V4.Geometry.Point> polyline = new SegmentSorter().Sort(points);
            Assert.Equal(new double[] { 0, 1, 2, 3 }, polyline.Select(p => p.X));
            Assert.Equal(1, polyline[3].Y);
        }
    }
}

namespace OblaLio.Tests
{
    /// <summary>
    /// Block materials: masters and occurrences get their own wrappers; their volumes and names
    /// end at the gate.
    /// </summary>
    public class V261BlockMaterialTests
    {
        /// <summary>
        /// A volume is added to the material before wrapping. The master wraps to the V261
        /// BlockMaterial and its occurrence to BlockMaterialGeneral. Wrapping the same occurrence
        /// twice gives the same instance, so the wrapper is reused. Volumes, names and the
        /// occurrence's master are all refused.
        /// </summary>
        [Fact]
        public void BlockMaterialsWrapAsMastersAndOccurrencesAndAreGated()
        {
            var m = new DesignModel();
            OblaLio.BlockMaterial steel = OblaLio.BlockMaterial.Create(Blocking.Create(m.Template), "Steel");
            OblaLio.BlockVolume.Create(steel);
            var master = Assert.IsType<OblaLio.Api.V261.BlockMaterial>(DocObject.Wrap(steel));
            var occurrence = Assert.IsType<BlockMaterialGeneral>(DocObjectGeneral.Wrap(m.Occ<OblaLio.IEvaluation>(steel)));
            Assert.Same(occurrence, DocObjectGeneral.Wrap(m.Occ<OblaLio.IEvaluation>(steel)));
            DesignModel.Refused(() => { var v = master.BlockVolumes; }, () => { var n = master.Name; },
                () => { var v = occurrence.BlockVolumes; }, () => { var n = occurrence.Name; }, () => { var p = occurrence.Master; });
        }
    }
}

namespace OblaLio.Tests
{
    /// <summary>
    /// Design bodies as occurrences (V261's wrapper, the one copy): gated members end at the gate
    /// after their checks; mass properties, collisions and separations are computed from the
    /// master's body placed by the occurrence's transform.
    /// </summary>
    public class V261DesignBodyTests
    {
        /// <summary>
        /// Wraps a host body as a body occurrence by casting it to INominalBodyOcc, so each body
        /// passed in must implement that type.
        /// </summary>
        static DesignBodyGeneral Wrap(INominalBody body)
        {
            return new DesignBodyGeneral((OblaLio.Modeler.INominalBodyOcc)body);
        }

        /// <summary>
        /// Faces, suppression, visibility, volume, children, uniting and the bounding box are all
        /// refused. Bad arguments still throw ArgumentException: a scale factor of 0, and an
        /// extreme-point query that gives DirX twice.
        /// </summary>
        [Fact]
        public void DesignBodyOccurrencesAreGatedAndComputeFromTheirPlacedMaster()
        {
            var m = new DesignModel();
            var occurrence = Assert.IsType<DesignBodyGeneral>(DocObjectGeneral.Wrap(m.Occ(m.Body)));
            DesignModel.Refused(() => { var f = occurrence.Faces; }, () => { var s = occurrence.IsSuppressed; },
                () => occurrence.GetVisibility(null), () => { var v = occurrence.Shape.Volume; },
                () => occurrence.GetChildren<OblaLio.Api.V4.IDesignFace>(), () => occurrence.Unite(new IDesignBody[0]),
                () => occurrence.Shape.GetBoundingBox(OblaLio.Api.V4.Geometry.Matrix.Identity, true));
            Assert.Throws<ArgumentException>(() => occurrence.Scale(OblaLio.Api.V4.Geometry.Frame.World, 0, 1, 1));
            Assert.Throws<ArgumentException>(() => occurrence.Shape.GetExtremePoint(OblaLio.Api.V4.Geometry.Direction.DirX, OblaLio.Api.V4.Geometry.Direction.DirX, OblaLio.Api.V4.Geometry.Direction.DirZ));

            // Mass properties come from the placed body: volume 1 and center x 10.5. The body
            // built from Block(10.5) intersects it, and the one built from Block(20) does not.
            // Their closest separation measures 9 along x, from point A to point B.
            VolumeOrAreaProperties mass = occurrence.MassProperties.Subject;
            Assert.Equal(1, mass.Volume, 9);
            Assert.Equal(10.5, mass.CenterOfMass.X, 9);

            var overlapping = Wrap(NominalBody.CreateComplete(m.Main, DesignModel.Block(10.5), "Overlapping", null));
            var apart = Wrap(NominalBody.CreateComplete(m.Main, DesignModel.Block(20), "Apart", null));
            Assert.Equal(OblaLio.Api.V10.Geometry.Collision.Intersect, OblaLio.Api.V261.Geometry.TrimmedSpaceHelper.GetCollision(occurrence.Shape, overlapping.Shape));
            Assert.Equal(OblaLio.Api.V10.Geometry.Collision.None, OblaLio.Api.V261.Geometry.TrimmedSpaceHelper.GetCollision(occurrence.Shape, apart.Shape));
            OblaLio.Api.V10.Geometry.Separation separation = OblaLio.Api.V261.Geometry.TrimmedGeometryHelper.GetClosestSeparation(occurrence.Shape, apart.Shape);
            Assert.Equal(9, separation.PointB.X - separation.PointA.X, 9);
        }
    }
}
