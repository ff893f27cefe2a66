/*
 * Checks how the V261 unsupported types and helpers pass values between the public API and the
 * host modeler, using small hand-built geometry such as planar sheets, a 2 by 1 rectangle, a
 * radius-2 circle and a unit block. Result types are built from host objects and read back through
 * their wrappers, while option types are filled in on the API side and unwrapped to host objects.
 * For several method groups the static facade stops at the licence gate, while an instance of the
 * matching Static class performs the same operation directly, and both paths are asserted side by
 * side. Tests that need a document create one and close it before returning.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using OblaLio.Api.V261.Unsupported;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;
using Xunit;
using Host = OblaLio.Geometry;
using HostModeler = OblaLio.Modeler;
using BooleanFailureType = OblaLio.Api.V261.Modeler.BooleanException.BooleanFailureType;
using TessellationOptions = OblaLio.Api.V261.Modeler.TessellationOptions;

namespace OblaLio.Tests
{
    /// <summary>
    /// V261 Unsupported option and result types: their mapping to and from the host.
    /// </summary>
    public class UnsupportedResultTests
    {
        [Fact]
        public void BooleanFailureInfoMapsTheFailureItsPointsAndNotes()
        {
            // A host VoidInSolid failure with empty topology lists, one problem point and a note.
            var host = new HostModeler.BooleanFailureInfo(HostModeler.BooleanFailure.VoidInSolid, new List<HostModeler.ITopology>(), new List<HostModeler.ITopology>(), new List<Host.Point3D> { new Host.Point3D(1, 2, 3) }) { Notes = "void" };
            BooleanFailureInfo info = BooleanFailureInfo.Wrap(host);
            // VoidInSolid is reported under the API name SolidHasVoid, and the empty topology
            // lists leave Entities empty.
            Assert.Equal(BooleanFailureType.SolidHasVoid, info.ErrorType);
            Assert.Equal(3, Assert.Single(info.ProblemPoints).Z);
            Assert.Equal("void", info.Notes);
            Assert.Empty(info.Entities);
        }

        [Fact]
        public void OffsetAndThickenErrorsMapTheirKindsAndHintPoints()
        {
            // Offset and thicken errors keep the kind of the same name; the single hint point
            // comes through with its coordinates intact.
            var offset = OffsetErrorInfo.Wrap(new HostModeler.OffsetErrorInfo(HostModeler.OffsetErrorInfo.ErrorType.CannotOffset, "no", new List<Host.Point3D> { new Host.Point3D(0, 1, 0) }, new List<HostModeler.ITopology>()));
            Assert.Equal(OffsetErrorInfo.ErrorType.CannotOffset, offset.Error);
            Assert.Equal(1, Assert.Single(offset.HintPoints).Y);
            var thicken = ThickenErrorInfo.Wrap(new HostModeler.ThickenErrorInfo(HostModeler.ThickenErrorInfo.ErrorType.BadSense, "sense", new List<Host.Point3D>(), new List<HostModeler.ITopology>()));
            Assert.Equal(ThickenErrorInfo.ErrorType.BadSense, thicken.Error);
            Assert.Equal("sense", thicken.Message);
        }

        [Fact]
        public void OptionsGiveTheHostTheirValues()
        {
            // Options start from Create, and each UnWrap call yields a host object carrying the
            // values set so far.
            var merge = MergeBodiesOptions.Create();
            merge.Tolerance = 0.002;
            merge.Merge = true;
            Assert.Equal(0.002, MergeBodiesOptions.UnWrap(merge).Tolerance);
            Assert.True(MergeBodiesOptions.UnWrap(merge).Merge);
            // The first numeric argument becomes SurfaceDeviation and the fourth becomes
            // MaximumAspectRatio in the derived body options.
            var tess = new TessellationOptions2(null, 0.001, 0.2, 2, 0.05);
            TessellationOptions body = tess.BodyOptions();
            Assert.Equal(0.001, body.SurfaceDeviation);
            Assert.Equal(2, body.MaximumAspectRatio);
            // Changing the fourth argument to 0.5 and the fifth to 0 makes the constructor throw
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => new TessellationOptions2(null, 0.001, 0.2, 0.5, 0));
        }

        [Fact]
        public void SweepOptionsAndOutcomeMapToAndFromTheHost()
        {
            // Only FitTolerance and the orientation method are set; Merge true and 600 orientation
            // samples are the values Create leaves in place.
            var options = SweepOptions.Create();
            options.FitTolerance = 0.001;
            options.OrientationAngleMethod = SweepOptions.OrientationMethod.Parametric;
            HostModeler.SweepOptions host = SweepOptions.UnWrap(options);
            // Compared to 12 decimal places so the check survives any floating-point conversion on
            // the way to the host.
            Assert.Equal(0.001, host.FitTolerance, 12);
            Assert.True(host.Merge);
            Assert.Equal(600, host.NumberOfOrientationSamples);
            Assert.Equal(HostModeler.SweepOptions.OrientationMethod.Parametric, host.OrientationAngleMethod);
            // A GaussFactor of 10 is outside the accepted range and throws at the setter.
            Assert.Throws<ArgumentOutOfRangeException>(() => options.GaussFactor = 10);

            // A host failure with the UnexpectedPath code, one problem point and a note.
            var failure = new HostModeler.SweepFailureInfo { ErrorCode = HostModeler.SweepError.UnexpectedPath, ProblemPoints = new List<Host.Point3D> { new Host.Point3D(4, 0, 0) }, Notes = "path" };
            // The outcome carries no body and this failure info; the wrapper reports the code as
            // BadPath and Success as false.
            SweepOutcome outcome = SweepOutcome.Wrap(new HostModeler.SweepOutcome(null, failure, true));
            Assert.Equal(SweepOutcome.ErrorType.BadPath, outcome.ErrorCode);
            Assert.False(outcome.Success);
            Assert.Equal(4, Assert.Single(outcome.ProblemPoints).X);
            Assert.Equal("path", outcome.Notes);
            Assert.Null(outcome.ResultBody);
            // With no failure info at all the error code falls back to the generic Failure.
            Assert.Equal(SweepOutcome.ErrorType.Failure, SweepOutcome.Wrap(new HostModeler.SweepOutcome(null, null, false)).ErrorCode);
        }

        [Fact]
        public void FaceEvaluationMapsPointNormalAndUV()
        {
            // The face and the secondary topology are null; only the UV, point and normal are
            // given.
            var host = new HostModeler.FaceEvaluation(null, new Host.ParamUV(0.25, 0.5), new Host.Point3D(1, 2, 3), Host.Direction.DirZ, null);
            FaceEvaluation eval = FaceEvaluation.Wrap(host);
            Assert.True(eval.HasPoint);
            Assert.Equal(2, eval.Point.Y);
            Assert.Equal(0.5, eval.UV.V);
            Assert.Equal(1, eval.Normal.Z);
            Assert.Null(eval.SecondaryTopology);
        }
    }

    /// <summary>
    /// V261 Unsupported face methods: radius, sample grid and tags of a host face, reached without the gate.
    /// </summary>
    public class UnsupportedFaceMethodsTests
    {
        /// <summary>
        /// Builds a 2 by 1 rectangle in the XY plane through the non-public CreateSection and
        /// returns its first face wrapped; null is returned only if the sheet has no faces.
        /// </summary>
        static Face Sheet()
        {
            Type singleCall = typeof(Body).Assembly.GetType("OblaLio.Api.V4.Modeler.BodySingleCall");
            var corners = new[] { Host.Point3D.Origin, new Host.Point3D(2, 0, 0), new Host.Point3D(2, 1, 0), new Host.Point3D(0, 1, 0) };
            var profile = new List<Host.ITrimmedCurve>();
            for (int i = 0; i < 4; i++)
                profile.Add(new Host.LineSegment(corners[i], corners[(i + 1) % 4]));
            var plane = new Host.Plane(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY);
            var sheet = (HostModeler.ISolidBody)singleCall.GetMethod("CreateSection", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { plane, profile });
            foreach (HostModeler.IFace face in sheet.Faces)
                return Face.Wrap(face);
            return null;
        }

        [Fact]
        public void SampleGridCoversTheFaceAndAPlaneHasNoRadius()
        {
            Face face = Sheet();
            // Two intervals in each direction give three samples per direction, so the grid is 3
            // by 3.
            IList<IList<FaceEvaluation>> grid = FaceMethods.FindFaceSampleGrid(face, 2, 2);
            Assert.Equal(3, grid.Count);
            Assert.All(grid, row => Assert.Equal(3, row.Count));
            // The centre sample sits at the middle of the 2 by 1 rectangle, (1, 0.5); the normal
            // is checked only by size, since its sign is not fixed.
            FaceEvaluation middle = grid[1][1];
            Assert.True(middle.HasPoint);
            Assert.Equal(1, middle.Point.X, 9);
            Assert.Equal(0.5, middle.Point.Y, 9);
            Assert.Equal(1, Math.Abs(middle.Normal.Z), 9);
            Assert.Equal(face, middle.Face);
            // A plane has no curvature, so the minimum radius search returns nothing.
            Assert.Empty(FaceMethods.FindMinRadius(face));
        }

        [Fact]
        public void TagAttributesAreSetReadAndCleaned()
        {
            Face face = Sheet();
            // The ref argument receives the tag name only when a tag is present; before
            // SetTagAttribute the read returns false.
            string name = null;
            Assert.False(FaceMethods.GetTagAttribute(face, ref name));
            Assert.True(FaceMethods.SetTagAttribute(face, "hole"));
            Assert.True(FaceMethods.GetTagAttribute(face, ref name));
            Assert.Equal("hole", name);
            // Cleaning removes the tag, so a later read returns false again.
            Assert.True(FaceMethods.CleanTagAttribute(face));
            Assert.False(FaceMethods.GetTagAttribute(face, ref name));
        }
    }

    /// <summary>
    /// V261 Unsupported curve methods: lengths, extension, projection and planarity, reached without the gate.
    /// </summary>
    public class UnsupportedCurveMethodsTests
    {
        /// <summary>
        /// Radius-2 circle at the origin in the XY plane; a parameter span of t covers an arc
        /// length of 2t.
        /// </summary>
        static Circle Circle2 => Circle.Wrap(new Host.Circle(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY, 2));

        static ITrimmedCurve Segment(double x0, double y0, double z0, double x1, double y1, double z1)
        {
            return TrimmedCurve.Wrap(new Host.LineSegment(new Host.Point3D(x0, y0, z0), new Host.Point3D(x1, y1, z1)));
        }

        [Fact]
        public void ExtendScalesTheDistanceByParameterSpanOverLength()
        {
            // A quarter of a circle of radius 2: parameter span pi/2 over length pi.
            ITrimmedCurve arc = CurveSegment.Create(Circle2, Interval.Create(0, Math.PI / 2));
            // Extending the end by length 1 adds 1 times (pi/2)/pi = 0.5 to the parameter, so the
            // upper bound becomes pi/2 + 0.5 and the length becomes pi + 1.
            ITrimmedCurve longer = CurveMethods.Extend(arc, false, 1);
            Assert.Equal(Math.PI + 1, longer.Length, 9);
            Assert.Equal(Math.PI / 2 + 0.5, ((CurveSegment)longer).Bounds.Max, 9);
            // Passing true extends the start instead, moving the lower bound from 0 down to -0.5.
            ITrimmedCurve earlier = CurveMethods.Extend(arc, true, 1);
            Assert.Equal(-0.5, ((CurveSegment)earlier).Bounds.Min, 9);
            // A distance of 0 is not accepted and throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => CurveMethods.Extend(arc, true, 0));
        }

        [Fact]
        public void LengthsAndParamsAlongACurveAgree()
        {
            // On the radius-2 circle the span from 0 to pi/2 measures 2 times pi/2 = pi.
            Assert.Equal(Math.PI, CurveMethods.FindCurveLength(Circle2, 0, Math.PI / 2), 9);
            // Going back from length pi, starting at parameter 0, lands on pi/2; First flags that
            // the length was reached.
            var found = new List<OblaLio.Collections.Pair<bool, double>>(CurveMethods.FindCurveParamsAtLengths(Circle2, 0, new[] { Math.PI }));
            Assert.True(found[0].First);
            Assert.Equal(Math.PI / 2, found[0].Second, 9);
        }

        [Fact]
        public void LinesExtendUpToAPlaneProjectOntoItAndAreCoplanar()
        {
            ITrimmedCurve x = Segment(0, 0, 0, 1, 0, 0);
            ITrimmedCurve y = Segment(0, 0, 0, 0, 1, 0);
            // A plane through x = 3 spanned by Y and Z, so its normal lies along X.
            Plane atX3 = Plane.Wrap(new Host.Plane(new Host.Point3D(3, 0, 0), Host.Direction.DirY, Host.Direction.DirZ));
            // The unit segment along X is extended at its end until it meets the plane, ending at
            // x = 3.
            Assert.Equal(3, CurveMethods.ExtendUpTo(x, false, atX3).EndPoint.X, 9);
            Plane xy = Plane.Wrap(new Host.Plane(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY));
            // Lifting the segment by 5 in Z and projecting it back onto the XY plane gives one
            // curve at z = 0 that still ends at x = 1.
            ITrimmedCurve high = CurveMethods.Translate(x, Vector.Create(0, 0, 5));
            Assert.Equal(5, high.StartPoint.Z, 9);
            ITrimmedCurve down = Assert.Single(CurveMethods.ProjectToPlane(high, xy));
            Assert.Equal(0, down.EndPoint.Z, 9);
            Assert.Equal(1, down.EndPoint.X, 9);
            Plane plane;
            // The X and Y segments share the XY plane, so the found plane's normal is along Z up
            // to sign.
            Assert.True(CurveMethods.IsPlanarSet(new List<ITrimmedCurve> { x, y }, out plane));
            Assert.Equal(1, Math.Abs(plane.Frame.DirZ.Z), 9);
            // Adding a segment along Z leaves no common plane; this overload returns only the
            // flag.
            Assert.False(CurveMethods.IsPlanarSet(new List<ITrimmedCurve> { x, y, Segment(0, 0, 0, 0, 0, 1) }));
        }
    }

    /// <summary>
    /// V261 Unsupported doc-object methods: id paths both ways without the gate; locking behind it.
    /// </summary>
    public class UnsupportedDocObjectMethodsTests
    {
        [Fact]
        public void PathsLeadBackToTheObjectAndLockingLocksIt()
        {
            OblaLio.IDocument doc = OblaLio.DocManager.Instance.CreateDocument();
            OblaLio.IPart part = OblaLio.Design.GetDesign(OblaLio.DocManager.Instance.GetContext(doc)).RootPart;
            // A datum plane in the root part gives a document object that has both an id path and
            // a lock state.
            OblaLio.IDatum hostDatum = OblaLio.Datum.CreateComplete(part, new Host.Plane(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY), OblaLio.DatumType.Plane, null, "datum");
            var datum = (OblaLio.Api.V4.DatumPlane)OblaLio.Api.V4.DocObjectGeneral.Wrap(hostDatum);
            string path = DocObjectMethods.ToPath(datum);
            // The path ends with the id of the datum's definition, and FromPath on the same
            // document resolves it back to the same wrapped object.
            Assert.EndsWith(((OblaLio.IEvaluation)hostDatum).Definition.Id.ToString(), path);
            Assert.Equal(datum, DocObjectMethods.FromPath(OblaLio.Api.V4.Document.Wrap(doc), path));
            // A freshly generated Guid matches nothing, so FromPath returns null rather than
            // throwing.
            Assert.Null(DocObjectMethods.FromPath(OblaLio.Api.V4.Document.Wrap(doc), Guid.NewGuid().ToString()));

            // The static LockEntities stops at the gate, while the instance on the next call locks
            // the datum directly.
            var e = Assert.Throws<InvalidOperationException>(() => DocObjectMethods.LockEntities(datum, true));
            Assert.Equal("This copy of OblaLio is not licensed for the specified operation.", e.Message);
            new DocObjectMethods.UnsupportedDocObjectMethodsStatic().LockEntities(new List<OblaLio.Api.V4.DocObject> { datum }, true);
            Assert.Equal(OblaLio.ModificationLockType.Lock, hostDatum.ModificationLock);
            // xUnit's Assert.Throws matches the exact type, so this asserts a plain Exception when
            // the root part is passed for unlocking.
            Assert.Throws<Exception>(() => new DocObjectMethods.UnsupportedDocObjectMethodsStatic().LockEntities(new List<OblaLio.Api.V4.DocObject> { (OblaLio.Api.V4.DocObject)OblaLio.Api.V4.DocObjectGeneral.Wrap(part) }, false));
            OblaLio.DocManager.Instance.CloseDocument(doc);
        }
    }

    /// <summary>
    /// V261 scripting environment: selections and parameters written through the host's script
    /// recorder and the V19 script generators; replay blocks kept by the environment.
    /// </summary>
    public class UnsupportedScriptEnvironmentTests
    {
        [Fact]
        public void SelectionsAndParametersAreWrittenAndBlocksComeBack()
        {
            OblaLio.IDocument doc = OblaLio.DocManager.Instance.CreateDocument();
            OblaLio.IPart part = OblaLio.Design.GetDesign(OblaLio.DocManager.Instance.GetContext(doc)).RootPart;
            OblaLio.IDatum hostDatum = OblaLio.Datum.CreateComplete(part, new Host.Plane(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY), OblaLio.DatumType.Plane, null, "datum");
            var datum = OblaLio.Api.V4.DocObjectGeneral.Wrap(hostDatum);
            // Wraps the feature-track environment of the current session's scripting context.
            var env = InnerScriptEnvironment.Wrap(OblaLio.UserInterface.Session.Current.ScriptingContext.FeatureTrackEnvironment);
            // Both selection types are expected to give the same GetObject call built from the
            // datum definition's id.
            string expected = "Selection.Create(GetObject(\"" + ((OblaLio.IEvaluation)hostDatum).Definition.Id + "\"))";
            Assert.Equal(expected, env.GenerateSelection(new List<OblaLio.Api.V4.IDocObject> { datum }, ScriptSelectionType.Index));
            Assert.Equal(expected, env.GenerateSelection(new List<OblaLio.Api.V4.IDocObject> { datum }, ScriptSelectionType.Id));
            // A length parameter of 0.25 is written as the plain literal "0.25".
            Assert.Equal("0.25", env.GenerateCodeForParameter(0.25, OblaLio.Api.V19.ScriptValueType.Length));
            // An empty command string does not run and returns false.
            Assert.False(env.RunCommand(""));
            // Bytes loaded as blocks come back unchanged from SaveBlocks.
            env.LoadBlocks(new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, env.SaveBlocks(true));
            OblaLio.DocManager.Instance.CloseDocument(doc);
        }
    }

    /// <summary>
    /// V261 modeler operations: the interrupt and its event, modeler ids behind the gate, and the
    /// split of an open body reporting the modeler's failure.
    /// </summary>
    public class UnsupportedModelerOperationsTests
    {
        /// <summary>
        /// An open planar sheet made directly by the default modeler, with no document around it.
        /// </summary>
        static HostModeler.ISolidBody Sheet()
        {
            return HostModeler.DefaultModeler.Modeler.CreateModel().CreateSheet(new Host.Plane(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY));
        }

        [Fact]
        public void InterruptsAreForwardedIdsComeFromTheModelerAndSplitsReportFailure()
        {
            int raised = 0;
            EventHandler<EventArgs> handler = (sender, args) => raised++;
            // The handler counts raises only while it is attached; the expected total of four
            // covers all three interrupt calls.
            ModelerOperations.Interrupted += handler;
            ModelerOperations.InterruptModeler();
            ModelerOperations.InterruptModelerAndWait();
            ModelerOperations.Interrupted -= handler;
            ModelerOperations.InterruptModeler();
            Assert.Equal(4, raised);

            HostModeler.ISolidBody hostSheet = Sheet();
            Body sheet = Body.Wrap(hostSheet);
            // The instance method returns the host body's key value, while the static facade below
            // stops at the gate.
            Assert.Equal(hostSheet.Key.Value, new UnsupportedModelerOperationsStatic().GetModelerId(sheet));
            var e = Assert.Throws<InvalidOperationException>(() => ModelerOperations.GetModelerId(sheet));
            Assert.Equal("This copy of OblaLio is not licensed for the specified operation.", e.Message);

            // The list passed by ref starts with the sheet; after the split fails it comes back
            // empty.
            ICollection<Body> pieces = new List<Body> { sheet };
            BooleanFailureInfo info = BooleanFailureInfo.Wrap(new HostModeler.BooleanFailureInfo());
            // Splitting one open sheet by another returns false and fills info with the modeler's
            // failure.
            Assert.False(ModelerOperations.SplitOpenBody(sheet, Body.Wrap(Sheet()), ref pieces, ref info));
            Assert.Empty(pieces);
            Assert.Equal(BooleanFailureType.Failure, info.ErrorType);
            // The single target entity unwraps to host topology whose key equals the original
            // sheet's, so the failure names the body that was split.
            Assert.Equal(hostSheet.Key.Value, ((HostModeler.ITopology)Topology.Unwrap("t", Assert.Single(info.TargetEntities))).Key.Value);
        }
    }

    /// <summary>
    /// V261 body methods: stitching, recognition and inspection without the gate; volumes behind it.
    /// </summary>
    public class UnsupportedBodyMethodsTests
    {
        [Fact]
        public void StitchRecognizeAndInspectReachTheModelerAndVolumesAreGated()
        {
            HostModeler.ISolidBody hostSheet = HostModeler.DefaultModeler.Modeler.CreateModel().CreateSheet(new Host.Plane(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY));
            Body sheet = Body.Wrap(hostSheet);
            // Stitching a single sheet returns that same sheet as the only result.
            Assert.Equal(sheet, Assert.Single(BodyMethods.StitchBodies(new List<Body> { sheet }, 1e-5, null)));
            // A plain planar sheet has no sheet holes or bolt holes to find.
            Assert.Empty(BodyMethods.Recognition.FindSheetHoles(sheet, 1e-5));
            Assert.Empty(BodyMethods.Recognition.FindBoltHoles(sheet, 0.01, 1e-5));
            Assert.NotNull(BodyMethods.InspectModel((Topology)sheet, new OblaLio.Api.V261.Unsupported.InspectOptions()));
            // Intersecting the sheet with itself yields null rather than a list of curves.
            Assert.Null(BodyMethods.GetIntersectionCurves(sheet, sheet));
            double volume;
            Point center;
            // The out arguments are declared only so the gated call compiles; ComputeVolume stops
            // at the gate before filling them.
            var e = Assert.Throws<InvalidOperationException>(() => BodyMethods.ComputeVolume(sheet, 1e-5, out volume, out center));
            Assert.Equal("This copy of OblaLio is not licensed for the specified operation.", e.Message);
        }

        [Fact]
        public void PlanarLinesLandInsideTheFacesTurnedTowardsThemWithinTheDistance()
        {
            // A line at z = 2 across the unit block, projected down: only the top face faces it.
            HostModeler.ISolidBody block = DesignModel.Block(0);
            // The line runs from x = -0.5 to x = 2 at y = 0.5 and z = 2, so it overhangs the block
            // on both sides.
            var line = new Host.ITrimmedCurve[] { new Host.LineSegment(new Host.Point3D(-0.5, 0.5, 2), new Host.Point3D(2, 0.5, 2)) };
            var plane = Plane.Wrap(new Host.Plane(new Host.Point3D(0, 0, 2), Host.Direction.DirX, Host.Direction.DirY));
            // Projected along -Z within distance 5, the line is clipped to the top face and lands
            // from (0, 0.5, 1) to (1, 0.5, 1).
            Host.ITrimmedCurve piece = Assert.Single(BodyMethodsHelper.ProjectPlanarLines(block.Faces, line, -Host.Direction.DirZ, 5, plane));
            Assert.Equal(new Host.Point3D(0, 0.5, 1), piece.StartPoint);
            Assert.Equal(new Host.Point3D(1, 0.5, 1), piece.EndPoint);
            // The top face lies 2 - 1 = 1 below the line, beyond a limit of 0.5, so nothing is
            // projected.
            Assert.Empty(BodyMethodsHelper.ProjectPlanarLines(block.Faces, line, -Host.Direction.DirZ, 0.5, plane));
        }
    }

    /// <summary>
    /// V261 design-body methods: change state and conversion without the gate, recognition behind it.
    /// </summary>
    public class UnsupportedDesignBodyMethodsTests
    {
        [Fact]
        public void ChangeStateAndConversionRunAndRecognitionIsGated()
        {
            OblaLio.IDocument doc = OblaLio.DocManager.Instance.CreateDocument();
            OblaLio.IPart part = OblaLio.Design.GetDesign(OblaLio.DocManager.Instance.GetContext(doc)).RootPart;
            HostModeler.ISolidBody sheet = HostModeler.DefaultModeler.Modeler.CreateModel().CreateSheet(new Host.Plane(Host.Point3D.Origin, Host.Direction.DirX, Host.Direction.DirY));
            // The sheet becomes a nominal body in the root part so the design-body methods have a
            // document object to work on.
            var body = OblaLio.Api.V4.DesignBody.Wrap(OblaLio.NominalBody.CreateComplete(part, sheet, "sheet", null));
            var methods = new UnsupportedDesignBodyMethodsStatic();
            Assert.NotNull(methods.GetChangeState(body));
            // Converting this planar sheet to NURBS returns false.
            Assert.False(methods.ConvertToNurbs(body));
            // Unlike the other instance classes in this file, this instance's FindBoltHoles still
            // stops at the gate.
            var e = Assert.Throws<InvalidOperationException>(() => methods.FindBoltHoles(body, 0.01, 1e-5));
            Assert.Equal("This copy of OblaLio is not licensed for the specified operation.", e.Message);
            OblaLio.DocManager.Instance.CloseDocument(doc);
        }
    }

    /// <summary>
    /// V261 application switches: status items, a settings switch and the SessionChanged forwarder reach the host.
    /// </summary>
    public class UnsupportedApplicationSwitchesTests
    {
        [Fact]
        public void StatusItemsHealSwitchAndSessionChangedReachTheHost()
        {
            var app = new UnsupportedApplicationStatic();
            Assert.Equal(HostApplication.OblaLio, app.HostApplication);
            // A status reported through the host application appears among the V261 status items
            // with the same message and type.
            OblaLio.ApplicationManager.Application.ReportStatus("checked", OblaLio.Api.V4.StatusMessageType.Warning, null);
            Assert.Contains(app.StatusItems, item => item.Message == "checked" && item.Type == OblaLio.Api.V4.StatusMessageType.Warning);
            app.ClearStatus();
            Assert.Empty(app.StatusItems);
            // The heal switch sets the import body healing level to 1 when true and 0 when false.
            app.SetHealBodiesOption(true);
            Assert.Equal(1, OblaLio.UserSettings.Default.FileSettings.ImportProcessing.BodyHealingLevel);
            app.SetHealBodiesOption(false);
            Assert.Equal(0, OblaLio.UserSettings.Default.FileSettings.ImportProcessing.BodyHealingLevel);
            var names = new List<string>();
            // The shim records the name carried by each SessionChanged event.
            var shim = new OblaLio.Api.V4.EventHandlerShim<ExtendedSessionChangedEventArgs>((sender, args) => names.Add(args.Name));
            app.Add_SessionChanged(shim);
            // A command run while the shim is attached is recorded; the Move command after removal
            // is not, so only "Pull" remains.
            OblaLio.UserInterface.Session.Current.StartCommand("Pull");
            OblaLio.UserInterface.Session.Current.EndCommand();
            app.Remove_SessionChanged(shim);
            OblaLio.UserInterface.Session.Current.StartCommand("Move");
            OblaLio.UserInterface.Session.Current.EndCommand();
            Assert.Equal(new[] { "Pull" }, names);
        }
    }
}
