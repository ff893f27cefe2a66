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
            var selection = SelectionResult.Create("none", new List<IDocObject>());
            Assert.Equal("none", selection.Label);
            Assert.Empty(selection.Items);
            var script = new ScriptResult(true, "failed");
            Assert.True(script.HasError);
            Assert.Empty(script.StackTrace);
            Assert.Equal(0.2, new RoundGusset(0.1, 0.2).Depth);
        }

        [Fact]
        public void GridSettingsEqualityIsTolerantOnSizeButExactOnCount()
        {
            Assert.True(GridSettings.CreateFromMinorSize(0.001, 10) == GridSettings.CreateFromMinorSize(0.001 + 1e-12, 10));
            Assert.False(GridSettings.CreateFromMinorSize(0.001, 10) == GridSettings.CreateFromMinorSize(0.001, 8));
            Assert.Throws<InvalidOperationException>(() => GridSettings.CreateFromMinorSize(0.001, 10).GetHashCode());
        }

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

        [Fact]
        public void ProjectionExtentDefaultsToAllFaces()
        {
            Assert.True(ProjectionOptions.Default.ToInternal().AllSurfaces);
            Assert.Equal(OblaLio.Api.V4.Geometry.Accuracy.LinearResolution, ProjectionOptions.Default.ToInternal().SimplifyTolerance);
        }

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
        class MovedFiles : OblaLio.Api.V261.FileLoadResolver
        {
            public override string ResolvePath(string topLevelDocumentPath, string documentPath)
            {
                return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(topLevelDocumentPath), System.IO.Path.GetFileName(documentPath));
            }
        }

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
        [Fact]
        public void CustomPropertiesAreCheckedGatedAndCoerceTheirValues()
        {
            var m = new DesignModel();
            OblaLio.Api.V4.Part part = OblaLio.Api.V4.Part.Wrap(m.Template);
            DesignModel.Refused(() => CustomPartProperty.Create(part, "Mass", 2.0),
                () => CustomComponentProperty.Create(OblaLio.Api.V4.Component.Wrap(m.Component), "Done", true));
            Assert.Throws<ArgumentNullException>(() => CustomPartProperty.Create(null, "Mass", "2"));
            Assert.Throws<ArgumentException>(() => CustomPartProperty.Create(part, " Mass", "2"));

            OblaLio.CustomUserNumberAttribute.Create(m.Template, "Mass", 2.0);
            OblaLio.CustomUserDateAttribute.Create(m.Component, "Due", new DateTime(2026, 1, 2));
            var mass = new CustomPartProperty(m.Template, "Mass");
            var due = new CustomComponentProperty(m.Component, "Due");
            Assert.Equal(2.0, mass.Value);
            mass.Value = "3.5";
            Assert.Equal(3.5, mass.Value);
            mass.Value = "heavy";
            Assert.Equal(3.5, mass.Value);
            due.Value = "2026-03-04";
            Assert.Equal(new DateTime(2026, 3, 4), due.Value);
            DesignModel.Refused(() => mass.Delete(), () => { var n = due.Name; }, () => { var c = new CustomPartPropertyDictionary(m.Template).Count; });
        }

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
