/*
 * Tests the version 19 scripting layer inside a shared host session. It covers the session's
 * script recorder, which turns command initializers and scripters into script text, and the script
 * commands that drive sketching in the active graphics window. A test that needs a document builds
 * a fresh Model. Model creates a document, opens a window on its root part and makes that window
 * active, then adds a datum plane at z = 1 and a unit block. Picked hands a fixed list of
 * evaluations to commands as a selection. Shape pulls out the single curve that a sketch result
 * created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace OblaLio.Tests
{
    using OblaLio.Api.V19.Geometry;
    using OblaLio.Api.V19.Scripting.Commands;
    using OblaLio.Api.V19.Scripting.Commands.CommandOptions;
    using OblaLio.Api.V19.Scripting.Commands.CommandResults;
    using OblaLio.Api.V19.Scripting.Selection;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Commands;
    using OblaLio.Commands.Script;
    using OblaLio.Inference;
    using OblaLio.UserInterface;
    using H = OblaLio;
    using HG = OblaLio.Geometry;
    using HM = OblaLio.Modeler;
    using HS = OblaLio.Sketch;

    /// <summary>
    /// V19 scripting: the host's script recorder reaches each generator by the type of the
    /// recorded command; the script commands run the host's sketch commands in the active window
    /// of a stand-in document (a main part with a datum plane at z = 1 and a unit block).
    /// </summary>
    [Collection("Host session")]
    public class ScriptingTests
    {
        /// <summary>
        /// This is the exact message that gated commands throw.
        /// </summary>
        const string Refusal = "This copy of OblaLio is not licensed for the specified operation.";

        /// <summary>
        /// Read once from the current session and shared by all tests. One test sets VerboseRecord
        /// on it and resets it in a finally, so other tests see the default.
        /// </summary>
        static readonly ScriptRecordManager Recorder = Session.Current.ScriptingContext.ScriptRecordManager;

        /// <summary>
        /// Returns the same evaluations on every call, in the order given. With no arguments it is
        /// an empty selection.
        /// </summary>
        sealed class Picked : ISelection
        {
            readonly H.IEvaluation[] items;

            public Picked(params H.IEvaluation[] items)
            {
                this.items = items;
            }

            public ICollection<H.IEvaluation> GetEvaluations()
            {
                return items;
            }
        }

        sealed class Model
        {
            public readonly H.IPart Part;
            public readonly GraphicsWindow Window;
            public readonly H.IDatum Datum;
            public readonly H.INominalBody Block;

            public Model()
            {
                // Setting ActiveWindow is how the script commands find their target window.
                // Building a new Model makes its window replace the previous one as active.
                H.IDocument doc = H.DocManager.Instance.CreateDocument();
                Part = H.Design.GetDesign(H.DocManager.Instance.GetContext(doc)).RootPart;
                Window = GraphicsWindow.Create(doc, Part);
                InteractionWindow.ActiveWindow = Window;
                // This datum plane at z = 1 is the plane the sketch-plane tests activate.
                Datum = H.Datum.CreateComplete(Part, XY(1), H.DatumType.Plane, null, "Datum");
                // The block starts as a sheet on the z = 0 plane. The four sides of the square are
                // imprinted on every face of the sheet, and the faces on the sheet's first edge
                // are deleted. What remains is extruded one unit along z. The tests rely on the
                // result being the block with corners at 0 and 1.
                HM.IModel model = HM.DefaultModeler.Modeler.CreateModel();
                HM.ISolidBody sheet = model.CreateSheet(XY(0));
                HM.IEdge rim = sheet.Edges.First();
                var p = new[] { At(0, 0, 0), At(1, 0, 0), At(1, 1, 0), At(0, 1, 0) };
                for (int i = 0; i < 4; i++)
                {
                    // The faces are copied to a list first, so the loop iterates a fixed snapshot
                    // even if imprinting adds faces.
                    foreach (HM.IFace face in sheet.Faces.ToList())
                        face.ImprintCurve(new HG.LineSegment(p[i], p[(i + 1) % 4]), null);
                }
                // rim was taken before imprinting, so it is an edge of the sheet as first created.
                sheet.DeleteFaces(rim.Faces, null, null);
                HM.ISolidBody block = model.ExtrudeSketch(new HG.ITrimmedCurve[] { new HG.LineSegment(p[0], At(0, 0, 1)) }, sheet, null, true);
                Block = H.NominalBody.CreateComplete(Part, block, "Block", null);
            }

            public H.IEdgePoint Corner(double x, double y, double z)
            {
                // Matches the vertex by == on Point3D and throws if no edge end lies there. A
                // corner ends several edges, so First returns the first such end point.
                return Block.Edges.SelectMany(edge => edge.GetEndPoints()).First(point => point.Point == At(x, y, z));
            }
        }

        static HG.Point3D At(double x, double y, double z)
        {
            return new HG.Point3D(x, y, z);
        }

        static HG.Plane XY(double z)
        {
            return new HG.Plane(At(0, 0, z), HG.Direction.DirX, HG.Direction.DirY);
        }

        static string Lines(params string[] lines)
        {
            // Every line, the last included, ends with Environment.NewLine, as the recorder's
            // statement output is expected to.
            return string.Concat(lines.Select(line => line + Environment.NewLine));
        }

        static HG.ITrimmedCurve Shape(SketchCurveResult result)
        {
            // Fails the test unless the command succeeded and created exactly one curve. It then
            // returns that curve's host trimmed curve.
            Assert.True(result.Success);
            return DesignCurveGeneral.Unwrap("curve", Assert.Single(result.CreatedCurves)).TrimmedCurve;
        }

        [Fact]
        public void RecorderWritesACommandThroughTheGeneratorForItsType()
        {
            var m = new Model();
            // The expected lines embed whatever text this selection generates, so the tests do not
            // depend on the selection syntax.
            var datum = new ScriptSelection(new H.IEvaluation[] { m.Datum }, ScriptSelectionMode.Fluent);
            string selected = datum.GenerateSelection(false);
            // An empty initializer produces the literal pass.
            Assert.Equal("pass", Recorder.GenerateScript(new EmptyCommandInitializer(), 0, false));

            // Only the setting and the selection are given. They appear between the options
            // constructor and the Execute call.
            var delete = new AmiDeleteMeshObjectsCommandInitializer { DeleteMeshSettings = 2, Selection = datum };
            Assert.Equal(Lines("options = DeleteMeshOptions()", "options.DeleteMeshSettings = 2", "selection = " + selected,
                "result = DeleteMesh.Execute(selection, options)"), Recorder.GenerateScript(delete, 0, false));

            var volume = new BodyVolumeRelationScripter { Volume = 0.5, Comparison = SizeComparison.Larger };
            // The PowerSelection text breaks its arguments with \n\t inside one string, not with
            // Environment.NewLine.
            Assert.Equal("PowerSelection.Bodies.ByVolume(0.5, \n\tPowerSelectOptions(True), \n\tSearchCriteria.SizeComparison.Larger)",
                Recorder.GenerateScript(volume, 0, false));

            var mirror = new SetMirrorCommandScripter(new H.IEvaluation[] { m.Datum }, true);
            // With the third argument true this scripter yields null. With false it writes the
            // selection and the SetMirrorLine call, whose line ends with \n before Lines adds its
            // own newline.
            Assert.Null(Recorder.GenerateScript(mirror, 0, true));
            Assert.Equal(Lines("selection = " + selected, "result = SketchHelper.SetMirrorLine(selection, True)\n"), Recorder.GenerateScript(mirror, 0, false));

            var insert = new InsertSelectionScripter(ScriptSelectionMode.Fluent, new H.IEvaluation[] { m.Datum }, null);
            // The return value is not checked. The output is read from Script afterwards and must
            // equal the plain selection text.
            Recorder.GenerateScript(insert, 0, false);
            Assert.Equal(selected, insert.Script);
        }

        [Fact]
        public void SketchCircleHandsItsCircleToTheSketchCommand()
        {
            var m = new Model();
            // Three points on the unit circle in z = 0 give centre at the origin and radius 1,
            // compared to nine decimals.
            var circle = (HG.ICircle)Shape(SketchCircle.Create3PointCircle(Point.Create(1, 0, 0), Point.Create(0, 1, 0), Point.Create(-1, 0, 0))).Curve;
            Assert.Equal(At(0, 0, 0), circle.Origin);
            Assert.Equal(1, circle.Radius, 9);

            // The corners (0,0,0), (1,0,0) and (1,1,0) form a right angle, so the circle's centre
            // is the midpoint of the hypotenuse, (0.5, 0.5, 0).
            var picked = (HG.ICircle)Shape(SketchCircle.Create3PointCircle(new Picked(m.Corner(0, 0, 0)), new Picked(m.Corner(1, 0, 0)), new Picked(m.Corner(1, 1, 0)))).Curve;
            Assert.Equal(At(0.5, 0.5, 0), picked.Origin);

            // With the section plane at z = 1, the 2D centre (1, 2) is placed on that plane at (1,
            // 2, 1).
            m.Window.SectionPlane = XY(1);
            var centred = (HG.ICircle)Shape(SketchCircle.Create(Point2D.Create(1, 2), 0.5)).Curve;
            Assert.Equal(At(1, 2, 1), centred.Origin);
            Assert.Equal(0.5, centred.Radius);

            // An EndParam of pi trims the circle to the interval 0 to pi, a half circle.
            var options = new SketchCircleOptions { EndParam = Math.PI };
            HG.ITrimmedCurve arc = Shape(SketchCircle.Create(Point.Create(0, 0, 1), options, 2, Plane.Wrap(XY(1))));
            Assert.Equal(new HG.Interval(0, Math.PI), arc.Interval);

            // A zero radius returns an unsuccessful result with no curves instead of throwing.
            // Radius 1 at the same centre reaches the licence refusal.
            SketchCurveResult none = SketchCircle.Create(Point.Create(0, 0, 1), 0);
            Assert.False(none.Success);
            Assert.Empty(none.CreatedCurves);
            Assert.Equal(Refusal, Assert.Throws<InvalidOperationException>(() => SketchCircle.Create(Point.Create(0, 0, 1), 1)).Message);

            // Copying a circle keeps its centre at z = 3, off the section plane, and the window
            // stays in section mode afterwards.
            HG.ITrimmedCurve copy = Shape(SketchCircle.Create(Circle.Wrap(new HG.Circle(At(0, 0, 3), HG.Direction.DirZ, 1))));
            Assert.Equal(At(0, 0, 3), ((HG.ICircle)copy.Curve).Origin);
            Assert.Equal(SectionMode.Section, m.Window.SectionMode);
        }

        [Fact]
        public void SketchPlaneValidatesTheSelectionAndRunsItsCommand()
        {
            var m = new Model();
            // Activating the datum puts the window in section mode and records the datum as the
            // plane to sketch on.
            Assert.True(SketchPlane.ActivateDatum(new Picked(m.Datum)).Success);
            Assert.Equal(SectionMode.Section, m.Window.SectionMode);
            Assert.Same(m.Datum, m.Window.ActiveDatumForSketching);

            // The new sketch becomes the window's active sketch, with the datum as its parent.
            Assert.True(SketchPlane.CreateSketch(new Picked(m.Datum)).Success);
            HS.IDCMSketchCurveContainer sketch = m.Window.ActiveSketch;
            Assert.Same(m.Datum, sketch.Parent);

            // An empty selection still succeeds. It clears the active sketch and returns the
            // window to site mode, and selecting the sketch again reactivates it.
            Assert.True(SketchPlane.ActivateSketch(new Picked()).Success);
            Assert.Null(m.Window.ActiveSketch);
            Assert.Equal(SectionMode.Site, m.Window.SectionMode);
            Assert.True(SketchPlane.ActivateSketch(new Picked(sketch)).Success);
            Assert.Same(sketch, m.Window.ActiveSketch);
        }

        [Fact]
        public void Sketch3DModeTogglesInTheActiveWindow()
        {
            // With no active window, the toggle reports failure instead of throwing.
            InteractionWindow.ActiveWindow = null;
            Assert.False(Sketch3D.Toggle3DSketchMode().Success);

            var m = new Model();
            // Building Model makes its window active, so the toggle acts on it. Setting the mode
            // on while it is already on still succeeds and leaves it on.
            Assert.True(Sketch3D.Toggle3DSketchMode().Success);
            Assert.True(m.Window.Sketch3DMode);
            Assert.True(Sketch3D.Set3DSketchMode(true).Success);
            Assert.True(m.Window.Sketch3DMode);
            Assert.True(Sketch3D.Toggle3DSketchMode().Success);
            Assert.False(m.Window.Sketch3DMode);
        }

        [Fact]
        public void MidsurfaceOffsetFacesPairTwoFaces()
        {
            var m = new Model();
            // Take(3) needs at least three faces on the block. Which three depends on the host's
            // face order.
            H.INominalFace[] faces = m.Block.Faces.Take(3).ToArray();
            IDesignFace a = DesignFaceGeneral.Wrap(faces[0]), b = DesignFaceGeneral.Wrap(faces[1]);

            // The datum between the two faces makes no difference: the result equals the pair
            // created from the two faces directly, with pair type FaceLoop.
            MidsurfaceOffsetFaces picked = MidsurfaceOffsetFaces.Create(new Picked(faces[0], m.Datum, faces[1]));
            Assert.Equal(MidsurfaceOffsetFaces.Create(a, b), picked);
            Assert.Equal(MidsurfaceFaceItem.PairType.FaceLoop, picked.PairType);

            // Flip reverses the order, so the pair now equals the one created from b then a.
            // Equality depends on face order.
            picked.Flip();
            Assert.NotEqual(MidsurfaceOffsetFaces.Create(a, b), picked);
            Assert.Equal(MidsurfaceOffsetFaces.Create(b, a), picked);

            // Three faces make no pair, so both faces stay null.
            MidsurfaceOffsetFaces three = MidsurfaceOffsetFaces.Create(new Picked(faces));
            Assert.Null(three.Face1);
            Assert.Null(three.Face2);
        }

        [Fact]
        public void PowerSelectionWritesTheSearchedQuantityAndWhereToSearch()
        {
            var m = new Model();
            H.INominalFace face = m.Block.Faces.First();
            var area = new SurfaceAreaRelationScripter { SurfaceArea = 2, Comparison = SizeComparison.Smaller };
            // The area and the comparison are written as the first and last arguments.
            // PowerSelectOptions(True) comes between them when no search info is set.
            Assert.Equal("PowerSelection.Bodies.BySurfaceArea(2, \n\tPowerSelectOptions(True), \n\tSearchCriteria.SizeComparison.Smaller)",
                Recorder.GenerateScript(area, 0, false));

            string block = new ScriptSelection(new H.IEvaluation[] { m.Block }, ScriptSelectionMode.Fluent).GenerateSelection(false);
            // With a false search and no seed flag, the selection text of the block holding the
            // seed face is written into the options. The comparison is written as Equal.
            var size = new MeshEdgeControlElementSizeScripter { Radius = 0.25, SeedItems = new H.IEvaluation[] { face }, SearchInfo = new SearchInfo(false, null) };
            Assert.Equal("PowerSelection.Edges.WithMeshControlSize(0.25, \n\tPowerSelectOptions(False, " + block + "), \n\tSearchCriteria.SizeComparison.Equal)",
                Recorder.GenerateScript(size, 0, false));
            // A true search drops that scope, leaving PowerSelectOptions(True).
            size.SearchInfo = new SearchInfo(true, null);
            Assert.Contains("PowerSelectOptions(True)", Recorder.GenerateScript(size, 0, false));
            // With FromSeed set, a false search writes PowerSelectOptions(False) with no scope.
            size.FromSeed = true;
            size.SearchInfo = new SearchInfo(false, null);
            Assert.Contains("PowerSelectOptions(False)", Recorder.GenerateScript(size, 0, false));
        }

        [Fact]
        public void MeshScriptsWriteTheOptionsThatApply()
        {
            // An empty selection, which the recorder writes as Selection.Empty().
            var none = new ScriptSelection(new H.IEvaluation[0], ScriptSelectionMode.Fluent);
            var mesh = new AmiCreateEditMeshCommandInitializer
            {
                BlockingType = BlockingDecompositionType.Cartesian, CartesianSize = 0.01, DefeatureSize = 0.001,
                SizeFunctionType = SizeFunctionType.Fixed, CurvatureMinimumSize = 0.1, BodySelection = none, SweepFaceSelection = none
            };
            // Of the five options set, only BlockingType and CartesianSize appear in this output.
            Assert.Equal(Lines("options = CreateMeshOptions()", "options.BlockingType = BlockingDecompositionType.Cartesian", "options.CartesianSize = 0.01",
                "bodySelection = Selection.Empty()", "sweepFaceSelection = Selection.Empty()",
                "result = CreateMesh.Execute(bodySelection, sweepFaceSelection, options)"), Recorder.GenerateScript(mesh, 0, false));

            var convert = new ConvertBlockFaceCommandInitializer { ElementShape = 1, FaceSelection = none, SideVertexSelection = none, EndVertexSelection = none };
            // ConvertType is never set and is not written in normal recording.
            Assert.DoesNotContain("options.ConvertType", Recorder.GenerateScript(convert, 0, false));
            // Verbose recording writes it as None before ElementShape. The finally restores the
            // shared recorder so that later tests are not affected.
            Recorder.VerboseRecord = true;
            try
            {
                Assert.Contains(Lines("options.ConvertType = None", "options.ElementShape = 1"), Recorder.GenerateScript(convert, 0, false));
            }
            finally
            {
                Recorder.VerboseRecord = false;
            }
        }

        [Fact]
        public void SketchPlaneRefusesSelectionsItsRulesReject()
        {
            var m = new Model();
            H.IDatum other = H.Datum.CreateComplete(m.Part, XY(2), H.DatumType.Plane, null, "Other");
            // Two datums throw an ArgumentException. A part, or a datum given where a sketch is
            // needed, returns an unsuccessful result instead, and the window keeps no datum or
            // sketch.
            ArgumentException e = Assert.Throws<ArgumentException>(() => SketchPlane.ActivateDatum(new Picked(m.Datum, other)));
            Assert.StartsWith("The ActivateDatum command can only be performed on one datum plane", e.Message);
            Assert.False(SketchPlane.ActivateDatum(new Picked(m.Part)).Success);
            Assert.False(SketchPlane.ActivateSketch(new Picked(m.Datum)).Success);
            Assert.Null(m.Window.ActiveDatumForSketching);
            Assert.Null(m.Window.ActiveSketch);
        }
    }
}
