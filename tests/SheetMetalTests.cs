/*
 * Tests the version 10 sheet-metal forms, spot-weld joints, meshes and tessellation options, and
 * the version 15 drawing sheet, against a Plate built on DesignModel's unit block. Public entry
 * points are shown to reject bad arguments by parameter name. The same calls with valid arguments
 * are then passed to DesignModel.Refused. FormHelper and SpotWeldHelper are called directly on
 * host forms and welds that Plate makes. SheetMetalFormRuleTests and MeshRuleTests hold the rules
 * those checks depend on: which wrapper each form kind gets, how parameter lookup fails, which
 * outlines are redrawn, when mesh topology is equal, and how two meshes collide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace OblaLio.Tests
{
    using OblaLio.Api.V10;
    using OblaLio.Api.V10.Modeler;
    using A4 = OblaLio.Api.V4;
    using AG = OblaLio.Api.V4.Geometry;
    using AM = OblaLio.Api.V4.Modeler;
    using H = OblaLio;
    using HG = OblaLio.Geometry;
    using HM = OblaLio.Modeler;
    using HS = OblaLio.SheetMetal;
    using K = OblaLio.SheetMetal.SheetMetalFormType;
    using P = OblaLio.SheetMetal.SheetMetalFormParameterType;
    using S = OblaLio.SheetMetal.SheetMetalFormShape;
    using V261 = OblaLio.Api.V261.Modeler;
    using Plate = OblaLio.Tests.SheetMetalTests.Plate;

    /// <summary>
    /// The jobs of V10 (forms, spot welds, meshes, tessellation) and the V15 drawing sheet. Gated
    /// members end at the licence refusal after their argument checks; the own code behind the gate
    /// runs on stand-in objects.
    /// </summary>
    public class SheetMetalTests
    {
        /// <summary>
        /// The unit block of <see cref="DesignModel"/> as a sheet: stand-in forms and welds on its top
        /// face, and triangle meshes of cubes.
        /// </summary>
        internal sealed class Plate
        {
            /// <summary>
            /// Each Plate builds its own DesignModel, so forms and welds added by one test are not
            /// seen by another.
            /// </summary>
            public readonly DesignModel Model = new DesignModel();
            public readonly H.INominalFace Top, Bottom;

            public Plate()
            {
                // Each face is found by its plane holding the centre point: z = 1 for the top, z =
                // 0 for the bottom.
                Top = FaceThrough(new HG.Point3D(0.5, 0.5, 1));
                Bottom = FaceThrough(new HG.Point3D(0.5, 0.5, 0));
            }

            H.INominalFace FaceThrough(HG.Point3D point)
            {
                // Single throws unless exactly one face qualifies. Every face's surface is read as
                // a plane.
                return Model.Body.Faces.Single(f => f.ModelerFace.GetSurface<HG.IPlane>().ContainsPoint(point));
            }

            public static HG.IFrame FrameAt(double x, double y, double z)
            {
                // The origin is at the point with x and y axes, so the frame lies flat at height
                // z.
                return new HG.Frame(new HG.Point3D(x, y, z), HG.Direction.DirX, HG.Direction.DirY);
            }

            /// <summary>A stand-in form on the top face; the values go with the parameter types in pairs.</summary>
            public HS.ISheetMetalForm Form(K type, S shape, HG.IFrame frame, params object[] values)
            {
                // Values come as alternating parameter type and value. A repeated type makes Add
                // throw, and an odd count runs past the end of values.
                var parameters = new Dictionary<P, HS.ISheetMetalObjectParameterValue>();
                for (int i = 0; i < values.Length; i += 2)
                    parameters.Add((P)values[i], (HS.ISheetMetalObjectParameterValue)values[i + 1]);
                // A null frame means the top face's centre, (0.5, 0.5, 1). The form is attached to
                // the top face alone.
                return HS.SheetMetalFormHelper.CreateTypedFormObject(type, shape, parameters, frame ?? FrameAt(0.5, 0.5, 1), new[] { Top });
            }

            public static HS.SheetMetalObjectLengthParameterValue Length(double value)
            {
                return new HS.SheetMetalObjectLengthParameterValue(value);
            }

            public static HS.SheetMetalObjectAngleParameterValue Angle(double value)
            {
                return new HS.SheetMetalObjectAngleParameterValue(value);
            }

            /// <summary>The cube from (x0, x0, x0) with the given side, twelve triangles facing out.</summary>
            public static H.MeshData Cube(double x0, double side)
            {
                // Corner i takes its x, y and z offsets from bits 0, 1 and 2 of i. So i = 0 is
                // (x0,x0,x0), i = 2 is (x0, x0 + side, x0), and i = 7 is the far corner.
                var points = new List<HG.Point3D>();
                for (int i = 0; i < 8; i++)
                    points.Add(new HG.Point3D(x0 + side * (i & 1), x0 + side * ((i >> 1) & 1), x0 + side * ((i >> 2) & 1)));
                int[] triangles = { 0, 2, 3, 0, 3, 1, 4, 5, 7, 4, 7, 6, 0, 1, 5, 0, 5, 4, 2, 6, 7, 2, 7, 3, 0, 4, 6, 0, 6, 2, 1, 3, 7, 1, 7, 5 };
                return new H.MeshData(points, triangles);
            }

            public static void AssertArgument(string name, Action call)
            {
                // ThrowsAny also accepts subclasses such as ArgumentNullException and
                // ArgumentOutOfRangeException. Only ParamName is compared.
                Assert.Equal(name, Assert.ThrowsAny<ArgumentException>(call).ParamName);
            }
        }

        [Fact]
        public void EachKindOfFormChecksItsArgumentsThenEndsAtTheLicenceGate()
        {
            var plate = new Plate();
            // The calls below alternate between the master face and its occurrence, so both
            // overloads are exercised.
            A4.DesignFace top = A4.DesignFace.Wrap(plate.Top);
            var occTop = (A4.IDesignFace)A4.DocObjectGeneral.Wrap(plate.Model.Occ(plate.Top));
            AG.Frame frame = AG.Frame.Wrap(Plate.FrameAt(0.5, 0.5, 1));
            // One full circle of radius 0.1 at the top's centre serves as the outline for the
            // outlined forms.
            ICollection<AG.ITrimmedCurve> outline = new[] { AG.TrimmedCurve.Wrap(HG.TrimmedCurve.Create(new HG.Circle(new HG.Point3D(0.5, 0.5, 1), HG.Direction.DirZ, 0.1))) };

            // Each call carries one bad value, and the expected name is that value's parameter.
            // For example, a boss height of 0 or an outer diameter of -1.
            Plate.AssertArgument("height", () => BossForm.Create(top, frame, 0, 0.1, 0.2));
            Plate.AssertArgument("outerDiameter", () => BossForm.Create(occTop, frame, 0.1, 0.1, -1));
            Plate.AssertArgument("topRadius", () => CardGuideForm.Create(top, frame, 0.1, 0.5, 0.1, 0.1, -0.01, 0));
            Plate.AssertArgument("innerDiameter", () => CountersinkForm.Create(occTop, frame, 0, 0.2));
            Plate.AssertArgument("diameter", () => RaisedCountersinkForm.Create(top, frame, 0.1, 0));
            Plate.AssertArgument("taperAngle", () => CupForm.Create(occTop, outline, 0.1, 0, 0, 0));
            // A null outline and a null substrate are also refused by name. The cast on null picks
            // the DesignFace overload.
            Plate.AssertArgument("outline", () => KnockoutForm.Create(top, null));
            Plate.AssertArgument("height", () => ExtrusionForm.Create(occTop, outline, -0.1));
            Plate.AssertArgument("substrate", () => CustomForm.Create((A4.DesignFace)null, outline, null, 0.1, new CustomFormOptions()));

            // The same calls with valid values pass the checks. For the card guide, the -0.01
            // above becomes 0 here.
            DesignModel.Refused(
                () => BossForm.Create(top, frame, 0.1, 0.1, 0.2),
                () => BossForm.Create(occTop, frame, 0.1, 0.1, 0.2),
                () => CardGuideForm.Create(top, frame, 0.1, 0.5, 0.1, 0.1, 0, 0),
                () => CountersinkForm.Create(occTop, frame, 0.1, 0.2),
                () => RaisedCountersinkForm.Create(top, frame, 0.1, 0.2),
                () => CupForm.Create(occTop, outline, 0.1, 0.2, 0, 0),
                () => KnockoutForm.Create(top, outline),
                () => ExtrusionForm.Create(occTop, outline, 0.1),
                () => CustomForm.Create(top, outline, null, 0.1, new CustomFormOptions()));
        }

        [Fact]
        public void FormQueriesEndAtTheGateWhileParameterLookupAndOutlineChoiceRunBehindIt()
        {
            var plate = new Plate();
            // A cup with depth 0.2 and taper angle 0.3, on the default frame.
            HS.ISheetMetalForm cup = plate.Form(K.CupForm, S.NonCircularCutoutSolid, null, P.Depth, Plate.Length(0.2), P.TaperAngle, Plate.Angle(0.3));
            var wrapper = (CupForm)SheetMetalForm.Wrap(cup);
            AG.Frame frame = AG.Frame.Wrap(Plate.FrameAt(0.2, 0.2, 1));
            // Every property read of the wrapper, and setting its frame, is gated, even though the
            // host form already holds these values.
            DesignModel.Refused(() => { var x = wrapper.Depth; }, () => { var x = wrapper.TaperAngle; },
                () => { var x = wrapper.Substrate; }, () => { var x = wrapper.IsCutout; },
                () => { var x = wrapper.Outline; }, () => { var x = wrapper.Frame; }, () => wrapper.Frame = frame);

            // FormHelper reads the same values from the host form's parameters without the gate.
            Assert.Equal(0.2, FormHelper.GetLengthParameter(P.Depth, cup));
            Assert.Equal(0.3, FormHelper.GetAngleParameter(P.TaperAngle, cup));
            // A circular cutout's outline is redrawn from its diameter on its frame; a boss keeps none.
            ICollection<HG.ITrimmedCurve> outline;
            // An outer diameter of 0.4 gives radius 0.2, centred on the default frame origin (0.5,
            // 0.5, 1).
            Assert.True(FormHelper.TryGetDefiningOutline(plate.Form(K.CutoutForm, S.Circular, null, P.OuterDiameter, Plate.Length(0.4)), out outline));
            var circle = (HG.ICircle)outline.Single().Curve;
            Assert.Equal(0.2, circle.Radius, 12);
            Assert.Equal(new HG.Point3D(0.5, 0.5, 1), circle.Origin);
            Assert.False(FormHelper.TryGetDefiningOutline(plate.Form(K.BossForm, S.Circular, null, P.OuterDiameter, Plate.Length(0.4)), out outline));
        }

        [Fact]
        public void SpotWeldJointsEndAtTheGateAndAWeldOfOnePointIsLeftOut()
        {
            var plate = new Plate();
            // The weld joins the plate's top and bottom faces, made from the model's template. Its
            // first point lies on the top at parameter (0.5, 0.5).
            HM.SpotWeld weld = HM.SpotWeld.Create(plate.Model.Template, new[] { plate.Top }, new[] { plate.Bottom });
            weld.AddWeld(HM.SpotWeldPoint.Create(plate.Top, new HG.ParamUV(0.5, 0.5)));
            // The joint is reached through the weld's occurrence. Its welds, faces and visibility
            // in the main context are all refused.
            var joint = (ISpotWeldJoint)A4.DocObjectGeneral.Wrap(plate.Model.Occ<HM.ISpotWeld>(weld));
            A4.IAppearanceContext context = A4.DocObject.Wrap(plate.Model.Main);
            DesignModel.Refused(() => { var x = joint.SpotWelds; }, () => { var x = joint.DesignFaces; },
                () => joint.GetVisibility(context), () => joint.SetVisibility(context, false), () => joint.IsVisible(context));

            // Behind the gate a one-point weld joins nothing; a weld of two reads its faces'
            // surfaces, which are read through the gate again.
            Assert.Empty(SpotWeldHelper.GetSpotWelds(weld));
            weld.AddWeld(HM.SpotWeldPoint.Create(plate.Top, new HG.ParamUV(0.5, 0.5)), HM.SpotWeldPoint.Create(plate.Bottom, new HG.ParamUV(0.5, 0.5)));
            DesignModel.Refused(() => SpotWeldHelper.GetSpotWelds(weld));
        }

        [Fact]
        public void MeshTopologyAndMeasuresComeFromTheMeshArrays()
        {
            // The cube has 8 vertices and 12 triangles. The 18 edges agree with V - E + F = 2 for
            // a closed surface: 8 - 18 + 12 = 2.
            Mesh mesh = Mesh.Wrap(new H.ConnectedMesh(Plate.Cube(0, 1)));
            Assert.Equal(new[] { 12, 18, 8 }, new[] { mesh.Faces.Count, mesh.Edges.Count, mesh.Vertices.Count });
            MeshFace bottom = mesh.Faces[0];
            // Face 0 has vertices 0, 2 and 3, all at z = 0, so its outward normal points down.
            Assert.Equal(-AG.Direction.DirZ, bottom.Normal);
            Assert.Equal(new[] { 0, 2, 3 }, bottom.Vertices.Select(v => v.Index));
            // Three neighbours, one across each edge.
            Assert.Equal(3, bottom.AdjacentFaces.Count);
            // Vertices 2 and 3 are (0,1,0) and (1,1,0), so that edge runs along +x. It is shared
            // by exactly two triangles.
            MeshEdge edge = bottom.Edges.Single(e => e.Vertices.Select(v => v.Index).SequenceEqual(new[] { 2, 3 }));
            Assert.Equal(AG.Direction.DirX, edge.Direction);
            Assert.Contains(bottom, edge.Faces);
            Assert.Equal(2, edge.Faces.Count);
            // Vertex 7 is (1,1,1), where six edges and six triangles meet.
            MeshVertex corner = mesh.Vertices[7];
            Assert.Equal(AG.Point.Create(1, 1, 1), corner.Position);
            Assert.Equal(new[] { 6, 6 }, new[] { corner.Edges.Count, corner.Faces.Count });

            // A unit cube has volume 1 and area 6, compared to twelve decimals.
            Assert.Equal(1, mesh.Volume, 12);
            Assert.Equal(6, mesh.SurfaceArea, 12);
            // Four corners share the top z. The second and third directions break the tie toward
            // the smallest x, then the smallest y, giving (0,0,1).
            Assert.Equal(AG.Point.Create(0, 0, 1), mesh.GetExtremePoint(AG.Direction.DirZ, -AG.Direction.DirX, -AG.Direction.DirY));
            // A point above the top face projects straight down onto it.
            Assert.Equal(AG.Point.Create(0.5, 0.5, 1), mesh.ProjectPoint(AG.Point.Create(0.5, 0.5, 3)));
            Assert.True(mesh.ContainsPoint(AG.Point.Create(0.5, 0.5, 0.5)));
            Assert.False(mesh.ContainsPoint(AG.Point.Create(2, 0.5, 0.5)));
            // Among these queries, only the bounding box is gated.
            DesignModel.Refused(() => mesh.GetBoundingBox(AG.Matrix.Identity));
        }

        [Fact]
        public void TessellationOptionsAreCheckedAndConvertedAndRenderingsAreKeyedByWrappers()
        {
            var options = new V261.TessellationOptions();
            // The defaults are a surface deviation of 7.5e-4 and an angle of pi/9, which is 20
            // degrees.
            Assert.Equal(7.5e-4, options.SurfaceDeviation);
            Assert.Equal(Math.PI / 9, options.AngleDeviation, 12);
            // An aspect ratio of 0.5 and an edge length of -1 are each refused by name.
            Plate.AssertArgument("maxAspectRatio", () => new V261.TessellationOptions(1e-3, 0.2, 0.5, 0));
            Plate.AssertArgument("maxEdgeLength", () => new V261.TessellationOptions(1e-3, 0.2, 2, -1));
            // ToInternal keeps the deviation, aspect ratio and edge length, and turns the angle
            // into degrees: pi/6 becomes 30. The rounding to nine places absorbs floating error.
            HG.TessellationInfo info = V261.TessellationOptionsHelper.ToInternal(new V261.TessellationOptions(1e-3, Math.PI / 6, 2, 0.5));
            Assert.Equal(new[] { 1e-3, 30, 2, 0.5 }, new[] { info.SurfaceDeviation, Math.Round(info.AngleDeviation, 9), info.MaximumAspectRatio, info.MaximumEdgeLength });

            HM.ISolidBody block = DesignModel.Block(0);
            HM.IEdge hostEdge = block.Edges.First();
            // The rendering is built keyed by host edges and read back keyed by API edges. Equal
            // passes because a fresh wrap of the same host edge compares equal.
            var edges = new Dictionary<HM.IEdge, List<EdgeRendering>> { { hostEdge, new List<EdgeRendering> { new EdgeRendering(true, AG.Interval.Wrap(hostEdge.Interval)) } } };
            var rendering = new BodyRendering(edges, new Dictionary<HM.IFace, List<FaceRendering>>());
            Assert.Equal(AM.Edge.Wrap(hostEdge), rendering.EdgeRenderings.Keys.Single());
            Assert.True(rendering.EdgeRenderings.Values.Single().Single().IsHidden);
            // An empty face dictionary gives empty FaceRenderings.
            Assert.Empty(rendering.FaceRenderings);
        }

        [Fact]
        public void DrawingSheetCreationRefusesNonPositiveSizesThenEndsAtTheGate()
        {
            A4.Document doc = A4.Document.Wrap(H.DocManager.Instance.CreateDocument());
            var sheets = OblaLio.Api.V15.DrawingSheetStatic.Instance;
            // A null document, a zero width and a negative height are each refused by name. A size
            // of 420 by 297 passes these checks.
            Plate.AssertArgument("doc", () => sheets.Create(null, 420, 297));
            Plate.AssertArgument("width", () => sheets.Create(doc, 0, 297));
            Plate.AssertArgument("height", () => sheets.Create(doc, 420, -1));
            DesignModel.Refused(() => sheets.Create(doc, 420, 297));
        }
    }

    /// <summary>
    /// The rules the form and weld jobs rest on: the wrapper each kind of form gets, master or
    /// occurrence; the parameter lookup; which forms redraw their outline.
    /// </summary>
    public class SheetMetalFormRuleTests
    {
        [Fact]
        public void EachKindOfFormIsWrappedByItsOwnClassAsMasterAndAsOccurrence()
        {
            var plate = new Plate();
            // Twelve kinds, each with the exact class its master wrapper must have. Every form
            // here is circular and has no parameters.
            var masters = new Dictionary<K, Type>
            {
                { K.BossForm, typeof(BossForm) }, { K.CardGuideForm, typeof(CardGuideForm) }, { K.CountersinkForm, typeof(CountersinkForm) },
                { K.RaisedCountersinkForm, typeof(RaisedCountersinkForm) }, { K.CupForm, typeof(CupForm) }, { K.KnockoutForm, typeof(KnockoutForm) },
                { K.ExtrusionForm, typeof(ExtrusionForm) }, { K.CustomForm, typeof(CustomForm) }, { K.CutoutForm, typeof(CutoutForm) },
                { K.ThreadPunchForm, typeof(ThreadPunchForm) }, { K.BridgeForm, typeof(BridgeForm) }, { K.LouverForm, typeof(LouverForm) }
            };
            foreach (KeyValuePair<K, Type> kind in masters)
                Assert.IsType(kind.Value, SheetMetalForm.Wrap(plate.Form(kind.Key, S.Circular, null)));

            // Occurrences are wrapped through DocObjectGeneral and need only implement the
            // interface. A cutout occurrence's wrapper is exactly SheetMetalFormGeneral.
            Func<K, object> occurrence = kind => A4.DocObjectGeneral.Wrap(plate.Model.Occ(plate.Form(kind, S.Circular, null)));
            Assert.IsAssignableFrom<IBossForm>(occurrence(K.BossForm));
            Assert.IsAssignableFrom<ICountersinkForm>(occurrence(K.CountersinkForm));
            Assert.IsAssignableFrom<IRaisedCountersinkForm>(occurrence(K.RaisedCountersinkForm));
            Assert.IsAssignableFrom<ICupForm>(occurrence(K.CupForm));
            Assert.IsAssignableFrom<IKnockoutForm>(occurrence(K.KnockoutForm));
            Assert.IsAssignableFrom<IExtrusionForm>(occurrence(K.ExtrusionForm));
            Assert.IsAssignableFrom<ICustomForm>(occurrence(K.CustomForm));
            Assert.IsAssignableFrom<ICardGuideForm>(occurrence(K.CardGuideForm));
            Assert.Equal(typeof(SheetMetalFormGeneral), occurrence(K.CutoutForm).GetType());
            // The weld itself, not an occurrence, is wrapped as SpotWeldJoint.
            Assert.IsType<SpotWeldJoint>(A4.DocObject.Wrap(HM.SpotWeld.Create(plate.Model.Template, new[] { plate.Top }, new[] { plate.Bottom })));
        }

        [Fact]
        public void ParameterLookupRefusesMissingValuesAndValuesOfTheOtherKind()
        {
            HS.ISheetMetalForm cup = new Plate().Form(K.CupForm, S.NonCircularCutoutSolid, null, P.Depth, Plate.Length(0.2), P.TaperAngle, Plate.Angle(0.3));
            // A parameter missing from the form throws with its name in the message. Reading an
            // angle as a length, or a length as an angle, throws the same exception type.
            Assert.Equal("Could not get length parameter 'TopRadius'.",
                Assert.Throws<InvalidOperationException>(() => FormHelper.GetLengthParameter(P.TopRadius, cup)).Message);
            Assert.Throws<InvalidOperationException>(() => FormHelper.GetLengthParameter(P.TaperAngle, cup));
            Assert.Throws<InvalidOperationException>(() => FormHelper.GetAngleParameter(P.Depth, cup));
        }

        [Fact]
        public void OnlyParametricCutoutKindsOnTheirSubstrateRedrawTheirOutline()
        {
            var plate = new Plate();
            ICollection<HG.ITrimmedCurve> outline;
            // A 0.4 by 0.2 rectangular knockout gives four segments with perimeter 2 x (0.4 + 0.2)
            // = 1.2. Each starts at z = 1, on the top face.
            Assert.True(FormHelper.TryGetDefiningOutline(plate.Form(K.KnockoutForm, S.Rectangle, null, P.Length, Plate.Length(0.4), P.Width, Plate.Length(0.2)), out outline));
            Assert.Equal(4, outline.Count);
            Assert.Equal(1.2, outline.Sum(c => c.Curve.GetLength(c.Interval)), 12);
            Assert.All(outline, c => Assert.Equal(1, c.Curve.Evaluate(c.Interval.Start).Point.Z, 12));
            // A non-circular extrusion has no outline to redraw and returns an empty collection
            // rather than null.
            Assert.False(FormHelper.TryGetDefiningOutline(plate.Form(K.ExtrusionForm, S.NonCircularCutoutSolid, null), out outline));
            Assert.Empty(outline);
            // A circular cup whose frame is at z = 2, off the top face, is not redrawn.
            Assert.False(FormHelper.TryGetDefiningOutline(plate.Form(K.CupForm, S.Circular, Plate.FrameAt(0.5, 0.5, 2), P.OuterDiameter, Plate.Length(0.4)), out outline));
        }
    }

    /// <summary>
    /// The rules of the mesh job: equality of topology across views of one mesh, neighbours listed
    /// once, and how two meshes meet.
    /// </summary>
    public class MeshRuleTests
    {
        [Fact]
        public void TopologyOfTwoViewsOfOneMeshIsEqualAndHashesAlike()
        {
            H.MeshData cube = Plate.Cube(0, 1);
            Mesh first = Mesh.Wrap(new H.ConnectedMesh(cube)), second = Mesh.Wrap(new H.ConnectedMesh(cube));
            // Two ConnectedMesh views of one MeshData give equal faces with equal hashes, so the
            // set keeps one.
            Assert.True(first.Faces[3] == second.Faces[3]);
            Assert.Single(new HashSet<MeshTopology> { first.Faces[3], second.Faces[3], first.Faces[3] });
            Assert.NotEqual<MeshTopology>(first.Faces[3], first.Edges[3]);
            // A face never equals an edge of the same index. Faces of a mesh built from a
            // separately made cube with the same values are not equal either.
            Assert.NotEqual(first.Faces[3], Mesh.Wrap(new H.ConnectedMesh(Plate.Cube(0, 1))).Faces[3]);
        }

        [Fact]
        public void AdjacentFacesListEachNeighbourOnce()
        {
            // Two triangles on the same points, one reversed, share all three edges. Face 1 is
            // still listed once among face 0's neighbours.
            var points = new[] { new HG.Point3D(0, 0, 0), new HG.Point3D(1, 0, 0), new HG.Point3D(0, 1, 0) };
            Mesh twoSided = Mesh.Wrap(new H.ConnectedMesh(new H.MeshData(points, new[] { 0, 1, 2, 0, 2, 1 })));
            Assert.Equal(new[] { 1 }, twoSided.Faces[0].AdjacentFaces.Select(f => f.Index));
        }

        [Fact]
        public void MeshesApartOverlappingOrNestedCollideAndSeparateAccordingly()
        {
            Mesh unit = Mesh.Wrap(new H.ConnectedMesh(Plate.Cube(0, 1)));
            Mesh far = Mesh.Wrap(new H.ConnectedMesh(Plate.Cube(3, 1)));
            Mesh overlapping = Mesh.Wrap(new H.ConnectedMesh(Plate.Cube(0.5, 1)));
            Mesh inner = Mesh.Wrap(new H.ConnectedMesh(Plate.Cube(0.25, 0.5)));

            // The far cube starts at (3,3,3), so the nearest corners are (1,1,1) and (3,3,3), 2
            // apart on each axis: sqrt(4 + 4 + 4) = sqrt(12).
            Assert.Equal(Math.Sqrt(12), unit.GetClosestSeparation(far).Distance, 9);
            Assert.Equal(AG.Point.Create(1, 1, 1), unit.GetClosestSeparation(far).PointA);
            // The inner cube spans 0.25 to 0.75, which is 0.25 from every face of the unit cube.
            Assert.Equal(0.25, unit.GetClosestSeparation(inner).Distance, 9);
            // The three cases are apart, partly overlapping and fully inside. Swapping the two
            // meshes turns BInsideA into AInsideB.
            Assert.Equal(Api.V10.Geometry.Collision.None, unit.GetCollision(far));
            Assert.Equal(Api.V10.Geometry.Collision.Intersect, unit.GetCollision(overlapping));
            Assert.Equal(Api.V10.Geometry.Collision.BInsideA, unit.GetCollision(inner));
            Assert.Equal(Api.V10.Geometry.Collision.AInsideB, inner.GetCollision(unit));
        }
    }
}
