/*
 * Exercises the wrapper API over a document model with xUnit. DesignModel builds a fresh document
 * holding a two-level component tree and several master objects, and its static helpers build
 * geometry and check thrown exceptions. Each test builds its own DesignModel and wraps masters, or
 * their occurrences, through the wrapper factories. It then asserts either computed values (roots,
 * bounding boxes, monikers, update states, attributes, names, transforms) or that calls first
 * reject bad arguments by parameter name and then throw the fixed refusal message. The Occ helper
 * resolves every occurrence through Component, so occurrence coordinates carry its shift of 10
 * along X.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace OblaLio.Tests
{
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using H = OblaLio;
    using HG = OblaLio.Geometry;
    using HM = OblaLio.Modeler;
    using HS = OblaLio.Sketch;
    using AM = OblaLio.Api.V4.Modeler;

    /// <summary>
    /// A document of the host stand-in: a main part that holds a component of a template part
    /// (moved 10 along X), the template holding a component of an inner part (moved 1 along Y), a
    /// unit block body, a datum plane, a coordinate system and a design curve.
    /// </summary>
    sealed class DesignModel
    {
        /// <summary>
        /// Each DesignModel creates its own document, so tests share no model state. The layer test
        /// builds a second model for exactly this reason: to get a layer that belongs to another
        /// document.
        /// </summary>
        public readonly H.IDocument Doc = H.DocManager.Instance.CreateDocument();
        public readonly H.IDesign Design;
        public readonly H.IPart Main, Template, Inner;
        public readonly H.IComponent Component, InnerComponent;
        public readonly H.INominalBody Body;
        public readonly H.IDatum Datum;
        public readonly H.ICoordinateSystem Axes;
        public readonly HS.ISketchCurve Curve;

        public DesignModel()
        {
            // Main is the design's root part. Template and Inner are further parts of the same
            // design, joined into a tree only by the two components created below.
            Design = H.Design.GetDesign(H.DocManager.Instance.GetContext(Doc));
            Main = Design.RootPart;
            Template = H.PartHelper.CreatePart(Design, "Template", false);
            Inner = H.PartHelper.CreatePart(Design, "Inner", false);
            // The transform is set after creation. Every occurrence reached through this component
            // therefore sits 10 along X in Main's space.
            Component = H.Component.Create(Main, Template);
            ((H.ITransformInstance)Component).Transform = HG.Matrix.CreateTranslation(new HG.Vector(10, 0, 0));
            // Inner is placed in Template 1 along Y. Seen from Main, Inner's origin is therefore
            // at (10, 1, 0).
            InnerComponent = H.Component.Create(Template, Inner);
            ((H.ITransformInstance)InnerComponent).Transform = HG.Matrix.CreateTranslation(new HG.Vector(0, 1, 0));
            // The body, datum, coordinate system and curve are all created in Template, so each
            // has an occurrence under Component. The body is the unit block at x = 0.
            Body = H.NominalBody.CreateComplete(Template, Block(0), "Block", null);
            Datum = H.Datum.CreateComplete(Template, XY, H.DatumType.Plane, null, "Datum");
            Axes = H.CoordinateSystem.Create(Template, HG.Frame.World, "Axes");
            // The design curve runs from the origin to (1, 0, 0), so it lies in the XY plane.
            // GetSketchCurvesInPlane relies on that.
            Curve = AddCurve(HS.SketchHelper.DemandSketch(Template, null, false), 0, 0, 0, 1, 0, 0);
        }

        /// <summary>
        /// A new plane object is built on each read. It passes through the origin and is spanned by
        /// the X and Y directions.
        /// </summary>
        public static HG.IPlane XY
        {
            get { return new HG.Plane(HG.Point3D.Origin, HG.Direction.DirX, HG.Direction.DirY); }
        }

        /// <summary>
        /// Gives the occurrence of a Template-owned master as seen through Component, that is,
        /// placed in Main's space.
        /// </summary>
        public T Occ<T>(T master) where T : class
        {
            return Component.GetOccurrence(master);
        }

        /// <summary>
        /// Returns the first element in enumeration order. An empty sequence throws
        /// InvalidOperationException with the message "empty" instead of returning a default.
        /// </summary>
        public static T First<T>(IEnumerable<T> items)
        {
            foreach (T item in items)
                return item;
            throw new InvalidOperationException("empty");
        }

        // The segment of the X axis from x0 to x1.
        public static ITrimmedCurve Segment(double x0, double x1)
        {
            // The result is the API's trimmed curve, not the host line segment. For example,
            // Segment(10, 11) ends at (11, 0, 0).
            return TrimmedCurve.Wrap(new HG.LineSegment(new HG.Point3D(x0, 0, 0), new HG.Point3D(x1, 0, 0)));
        }

        public static HS.ISketchCurve AddCurve(HS.ISketchCurveContainer sketch, double x0, double y0, double z0, double x1, double y1, double z1)
        {
            // Creates a complete sketch curve in the given container along the straight segment
            // between the two points. The second creation-info argument is passed as null.
            return HS.SketchCurve.CreateComplete(new HS.SketchCurveCreationInfo(sketch, null),
                new HG.LineSegment(new HG.Point3D(x0, y0, z0), new HG.Point3D(x1, y1, z1)));
        }

        // The unit cube from (x0, 0, 0): a square imprinted on a sheet, swept 1 along Z.
        public static HM.ISolidBody Block(double x0)
        {
            // Each call uses a new modeler model, so every block is independent of the document
            // and of other blocks.
            HM.IModel model = HM.DefaultModeler.Modeler.CreateModel();
            HM.ISolidBody sheet = model.CreateSheet(XY);
            // This edge is taken before any imprinting. After the square's four sides are
            // imprinted, the faces still touching it are deleted, leaving only the face inside the
            // square.
            HM.IEdge rim = First(sheet.Edges);
            // Corners are listed in order around the square. The index (i + 1) % 4 closes it: for
            // i = 3 it joins (x0, 1, 0) back to (x0, 0, 0).
            var p = new[] { new HG.Point3D(x0, 0, 0), new HG.Point3D(x0 + 1, 0, 0), new HG.Point3D(x0 + 1, 1, 0), new HG.Point3D(x0, 1, 0) };
            for (int i = 0; i < 4; i++)
            {
                // The face list is copied before the inner loop so that imprinting, which can
                // split faces, does not change the collection being walked. Every current face
                // gets each side imprinted.
                foreach (HM.IFace face in new List<HM.IFace>(sheet.Faces))
                    face.ImprintCurve(new HG.LineSegment(p[i], p[(i + 1) % 4]), null);
            }
            sheet.DeleteFaces(rim.Faces, null, null);
            // Sweeps the square along the unit segment from p[0] straight up in Z. The result
            // spans x0 to x0 + 1 in X and 0 to 1 in both Y and Z. Block(3) and Block(5) therefore
            // do not touch the block at 0.
            return model.ExtrudeSketch(new HG.ITrimmedCurve[] { new HG.LineSegment(p[0], new HG.Point3D(x0, 0, 1)) }, sheet, null, true);
        }

        /// <summary>
        /// Refused compares against this exact text, so any change to the message wording makes
        /// every refusal assertion fail.
        /// </summary>
        public const string Refusal = "This copy of OblaLio is not licensed for the specified operation.";

        /// <summary>
        /// Each call must throw InvalidOperationException with exactly the refusal message. A call
        /// that returns normally, throws another type, or carries another message fails the test.
        /// </summary>
        public static void Refused(params Action[] calls)
        {
            foreach (Action call in calls)
                Assert.Equal(Refusal, Assert.Throws<InvalidOperationException>(call).Message);
        }

        /// <summary>
        /// xUnit's Assert.Throws matches the exact exception type, not derived ones.
        /// Rejects&lt;ArgumentException&gt; therefore fails on an ArgumentNullException, which
        /// keeps the two kinds of check apart. The parameter name must also match exactly.
        /// </summary>
        public static void Rejects<TException>(string paramName, params Action[] calls) where TException : ArgumentException
        {
            foreach (Action call in calls)
                Assert.Equal(paramName, Assert.Throws<TException>(call).ParamName);
        }

        /// <summary>
        /// Each coordinate is compared after rounding to 9 decimal places, so small floating-point
        /// error from rotations does not fail the test.
        /// </summary>
        public static void AssertPoint(double x, double y, double z, Point p)
        {
            Assert.Equal(x, p.X, 9);
            Assert.Equal(y, p.Y, 9);
            Assert.Equal(z, p.Z, 9);
        }
    }

    /// <summary>
    /// Job 7: the part and component tree, occurrences and identity (monikers, update states,
    /// attributes, names).
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Argument checks run before the refusal. Calls given a bad argument name it in an
        /// ArgumentException. The same calls given valid arguments, for both master parts and part
        /// occurrences, reach the refusal instead.
        /// </summary>
        [Fact]
        public void PartComponentAndInstanceCallsEndAtTheGateAfterTheirChecks()
        {
            var m = new DesignModel();
            Part part = Part.Wrap(m.Template);
            IPart partOcc = (IPart)DocObjectGeneral.Wrap(m.Occ(m.Template));
            Component component = Component.Wrap(m.Component);
            IInstance innerOcc = (IInstance)DocObjectGeneral.Wrap(m.Occ(m.InnerComponent));
            // A uniform scale by 2 about the origin. The placement setter and Transform reject it
            // by parameter name, while the identity matrix passes those checks and reaches the
            // refusal.
            Matrix twice = Matrix.CreateScale(2, Point.Origin);

            DesignModel.Rejects<ArgumentNullException>("companion", () => Part.Create((Part)null, "P"), () => Part.Create((IPart)null, "P"));
            // Both a name with a leading space and an empty name are rejected, before any refusal.
            DesignModel.Rejects<ArgumentException>("name", () => Part.Create(part, " P"), () => Part.Create(part, ""));
            DesignModel.Rejects<ArgumentException>("pathName", () => Part.Import(""));
            DesignModel.Rejects<ArgumentNullException>("parent", () => Component.Create(null, part));
            DesignModel.Rejects<ArgumentNullException>("template", () => Component.Create(part, null));
            // An empty path and a path containing a NUL character are both rejected as paths.
            DesignModel.Rejects<ArgumentException>("path", () => Component.CreateFromFile(part, "", false), () => component.ReplaceFromFile("a\0b"));
            DesignModel.Rejects<ArgumentException>("value", () => component.Placement = twice);
            DesignModel.Rejects<ArgumentException>("trans", () => component.Transform(twice));
            // An unknown extension fails with a format error before the refusal. The ".stp" and
            // ".oblalio" paths below pass this check and reach the refusal.
            Assert.Equal("Unrecognized file format.", Assert.Throws<InvalidOperationException>(() => Component.CreateFromFile(part, "a.xyz", false)).Message);

            DesignModel.Refused(
                () => Part.Create(part, "P"), () => Part.Create(partOcc, "P"), () => Part.Import("a.oblalio"),
                () => { var x = part.Components; }, () => { var x = part.DesignBodies; }, () => { var x = part.DatumPlanes; },
                () => { var x = part.CoordinateSystems; }, () => { var x = part.DesignCurves; }, () => { var x = part.Name; },
                () => part.Name = "P", () => { var x = part.Parent; }, () => part.Delete(),
                () => { var x = partOcc.Components; }, () => { var x = partOcc.DesignBodies; }, () => { var x = partOcc.Parent; },
                () => Component.Create(part, part), () => Component.CreateFromFile(part, "a.stp", false),
                () => Component.CreateFromFile(part, "a.oblalio", false), () => component.ReplaceFromFile("a.stp"),
                () => { var x = component.Placement; }, () => component.Placement = Matrix.Identity,
                () => component.Transform(Matrix.Identity), () => { var x = component.Content; },
                () => { var x = component.Template; }, () => { var x = component.Parent; },
                () => innerOcc.Transform(Matrix.Identity), () => { var x = innerOcc.Content; });
        }

        /// <summary>
        /// Attribute names are checked for null and empty before the refusal. A null text value is
        /// rejected, but an empty text value passes the checks and reaches the refusal.
        /// </summary>
        [Fact]
        public void IdentityAndAttributeCallsEndAtTheGateAfterTheirChecks()
        {
            var m = new DesignModel();
            DesignBody body = DesignBody.Wrap(m.Body);
            IDocObject occ = DocObjectGeneral.Wrap(m.Occ(m.Body));
            // A component wrapper serves as the Instance argument for the GetOccurrence calls
            // below.
            Instance instance = Component.Wrap(m.Component);
            double number;
            string text;

            DesignModel.Rejects<ArgumentException>("name", () => body.SetNumberAttribute("", 1), () => body.TryGetNumberAttribute(null, out number),
                () => body.RemoveNumberAttribute(""), () => body.SetTextAttribute("", "t"), () => body.TryGetTextAttribute("", out text),
                () => body.RemoveTextAttribute(null));
            // Only a null value is rejected here. The empty string given to SetTextAttribute
            // further down is accepted by the checks.
            DesignModel.Rejects<ArgumentNullException>("value", () => body.SetTextAttribute("t", null));

            DesignModel.Refused(
                () => { var x = body.Document; }, () => { var x = body.Root; }, () => { var x = body.Parent; },
                () => { var x = body.Children; }, () => body.GetParent<Part>(), () => body.GetChildren<DesignFace>(),
                () => { var x = body.UpdateState; }, () => { var x = body.IsDeleted; }, () => body.GetOccurrence(instance),
                () => body.Delete(),
                () => { var x = occ.Document; }, () => { var x = occ.Root; }, () => { var x = occ.Parent; },
                () => { var x = occ.Children; }, () => { var x = occ.Original; }, () => { var x = occ.Master; },
                () => { var x = occ.TransformToMaster; }, () => { var x = occ.PathToMaster; }, () => { var x = occ.Instance; },
                () => occ.GetOccurrence(instance), () => occ.GetOccurrence(occ), () => { var x = occ.IsDeleted; },
                () => body.SetNumberAttribute("n", 1), () => body.TryGetNumberAttribute("n", out number),
                () => body.RemoveNumberAttribute("n"), () => { var x = body.NumberAttributes; },
                () => body.SetTextAttribute("t", ""), () => body.TryGetTextAttribute("t", out text),
                () => body.RemoveTextAttribute("t"), () => { var x = body.TextAttributes; });
        }

        /// <summary>
        /// Each row pairs a host master with the wrapper type expected for the master and the
        /// distinct type expected for its occurrence. Two of the occurrence types come from the
        /// V261 namespace.
        /// </summary>
        [Fact]
        public void TheFactoryWrapsMastersAndOccurrencesEachInTheirOwnKindOnce()
        {
            var m = new DesignModel();
            H.INominalFace face = DesignModel.First(m.Body.Faces);
            H.INominalEdge edge = DesignModel.First(m.Body.Edges);
            // The coordinate system's axes are its children of the axis type, and the first one
            // found is used.
            H.ICoordinateSystemAxis axis = DesignModel.First(((H.IEvaluation)m.Axes).GetChildren<H.ICoordinateSystemAxis>());
            var kinds = new (H.IEvaluation master, Type wrapper, Type occurrence)[]
            {
                (m.Template, typeof(Part), typeof(PartGeneral)),
                (m.InnerComponent, typeof(Component), typeof(ComponentGeneral)),
                (m.Body, typeof(DesignBody), typeof(OblaLio.Api.V261.DesignBodyGeneral)),
                (face, typeof(DesignFace), typeof(DesignFaceGeneral)),
                (edge, typeof(DesignEdge), typeof(DesignEdgeGeneral)),
                (m.Datum, typeof(DatumPlane), typeof(DatumPlaneGeneral)),
                (m.Axes, typeof(CoordinateSystem), typeof(OblaLio.Api.V261.CoordinateSystemGeneral)),
                (axis, typeof(CoordinateAxis), typeof(CoordinateAxisGeneral)),
                (m.Curve, typeof(DesignCurve), typeof(DesignCurveGeneral)),
            };
            foreach (var kind in kinds)
            {
                // The master wrapper must be of the exact listed type. Assert.IsType does not
                // accept subclasses.
                DocObject wrapper = DocObject.Wrap(kind.master);
                Assert.IsType(kind.wrapper, wrapper);
                // Wrapping the same master through the general factory must return the very same
                // object, so wrappers are cached per master.
                Assert.Same(wrapper, DocObjectGeneral.Wrap(kind.master));
                // An occurrence gets a wrapper of its own kind. Wrapping it a second time must
                // again return the cached instance.
                IDocObject occurrence = DocObjectGeneral.Wrap(m.Occ(kind.master));
                Assert.IsType(kind.occurrence, occurrence);
                Assert.Same(occurrence, DocObjectGeneral.Wrap(m.Occ(kind.master)));
            }

            // An implicit object (an end of an edge) gets a plain wrapper, which the factory keeps.
            H.IEdgePoint end = DesignModel.First(edge.GetEndPoints());
            DocObject plain = DocObject.Wrap(end);
            Assert.Equal(typeof(DocObject), plain.GetType());
            Assert.Same(plain, DocObjectGeneral.Wrap(end));
        }

        [Fact]
        public void RootsParentsAndOccurrencesFollowTheInstancePath()
        {
            var m = new DesignModel();
            DesignBody body = DesignBody.Wrap(m.Body);
            IDocObjectWrapper occ = (IDocObjectWrapper)DocObjectGeneral.Wrap(m.Occ(m.Body));
            // This occurrence is two instances deep: Inner seen through InnerComponent, and that
            // occurrence seen through Component.
            IDocObjectWrapper innerOcc = (IDocObjectWrapper)DocObjectGeneral.Wrap(m.Occ(m.InnerComponent.GetOccurrence(m.Inner)));

            // The root is the part just below the design; an occurrence climbs from its outermost instance.
            Assert.Same(Part.Wrap(m.Template), DocObjectHelper.GetRoot(body));
            // The master body's root is Template, but its occurrence climbs through Component to
            // Main. So does the two-deep inner occurrence.
            Assert.Same(Part.Wrap(m.Main), DocObjectHelper.GetRoot(occ));
            Assert.Same(Part.Wrap(m.Main), DocObjectHelper.GetRoot(innerOcc));
            Assert.Same(Part.Wrap(m.Template), DocObjectHelper.GetRoot(Part.Wrap(m.Template)));
            // The design sits above every root part, so it has no root at all.
            Assert.Null(DocObjectHelper.GetRoot(DocObject.Wrap(m.Design)));

            // A part's design is no parent.
            Assert.Same(m.Template, DocObject.GetInternalParent(m.Body));
            // The body's internal parent is its part. The part's own internal parent is null
            // rather than the design.
            Assert.Null(DocObject.GetInternalParent(m.Template));

            // The occurrence of a master along a companion's path; no path leaves the object as it is.
            Assert.Same(occ, DocObjectHelper.GetOccurrence(body, DocObjectGeneral.Wrap(m.Occ(m.Template))));
            Assert.Same(body, DocObjectHelper.GetOccurrence(body, (IList<Instance>)null));
            Assert.Same(body, DocObjectHelper.GetOccurrence(body, new List<Instance>()));
            // The two overloads name their null argument differently, so each parameter name is
            // checked on its own.
            DesignModel.Rejects<ArgumentNullException>("instance", () => DocObjectHelper.GetOccurrence(body, (Instance)null));
            DesignModel.Rejects<ArgumentNullException>("companionOcc", () => DocObjectHelper.GetOccurrence(body, (IDocObject)null));
        }

        [Fact]
        public void MonikersRoundTripThroughTextAndRejectOtherText()
        {
            var m = new DesignModel();
            IDocObject occ = DocObjectGeneral.Wrap(m.Occ(m.Body));
            Moniker<IDocObject> moniker = occ.Moniker;
            Moniker<IDocObject> back = Moniker<IDocObject>.FromString(moniker.ToString());
            // Equality and hash code are both compared, because HashSet lookup of monikers needs
            // the two to agree.
            Assert.True(back == moniker);
            Assert.Equal(moniker.GetHashCode(), back.GetHashCode());
            // A master and its occurrence have different monikers, since the instance path is part
            // of the identity.
            Assert.True(back != ((IDocObject)DesignBody.Wrap(m.Body)).Moniker);
            Assert.True(back != Moniker<IDocObject>.Null);
            // Both empty and null text parse to the Null moniker instead of throwing.
            Assert.True(Moniker<IDocObject>.FromString("") == Moniker<IDocObject>.Null);
            Assert.True(Moniker<IDocObject>.FromString(null) == Moniker<IDocObject>.Null);
            Assert.Contains(Moniker<IDocObject>.Null, new HashSet<Moniker<IDocObject>> { Moniker<IDocObject>.Null });
            // An unterminated snippet and a well-formed snippet of the wrong type are both
            // rejected with the same message.
            foreach (string bad in new[] { "<SnippetV1", "<SnippetV1 type=\"System.String\" />" })
                Assert.Equal("Invalid moniker string.", Assert.Throws<ArgumentException>(() => Moniker<IDocObject>.FromString(bad)).Message);

            Document doc = Document.Wrap(m.Doc);
            DesignModel.Rejects<ArgumentNullException>("doc", () => back.Resolve(null), () => back.ResolveSurvivors(null));
            // Resolving the Null moniker gives null without reaching the refusal. A real moniker
            // passes the null-document check and is then refused.
            Assert.Null(Moniker<IDocObject>.Null.Resolve(doc));
            DesignModel.Refused(() => back.Resolve(doc), () => back.ResolveSurvivors(doc));

            // A deleted object has no moniker.
            DatumPlane datum = DatumPlane.Wrap(m.Datum);
            m.Datum.Delete();
            // Once the datum is deleted, reading the moniker of its existing wrapper throws an
            // ArgumentException naming "this".
            DesignModel.Rejects<ArgumentException>("this", () => { var x = datum.Moniker; });
        }

        [Fact]
        public void UpdateStatesReadBackOnlyTwoNonNegativeNumbers()
        {
            // The text holds two non-negative integers joined by a colon, and it round-trips
            // unchanged through ToString.
            UpdateState state = UpdateState.FromString("3:17");
            Assert.Equal("3:17", state.ToString());
            Assert.Equal(state, UpdateState.FromString(state.ToString()));
            // Order matters: "17:3" is a different state from "3:17". "0:0" parses to Empty.
            Assert.NotEqual(UpdateState.FromString("17:3"), state);
            Assert.Equal(UpdateState.Empty, UpdateState.FromString("0:0"));
            // Three fields, a negative number and a non-numeric field are each rejected. Null is
            // rejected as ArgumentNullException, which these exact-type checks keep apart.
            DesignModel.Rejects<ArgumentException>("updateStateString", () => UpdateState.FromString("3:17:1"),
                () => UpdateState.FromString("-1:5"), () => UpdateState.FromString("3:x"));
            DesignModel.Rejects<ArgumentNullException>("updateStateString", () => UpdateState.FromString(null));
        }

        [Fact]
        public void AttributesAreFoundByNameAndKindAndNamesAreChecked()
        {
            var m = new DesignModel();
            // A number attribute and a text attribute share the name "mass". Lookup therefore
            // depends on both the name and the requested kind.
            HM.CustomNumberAttribute.Create(m.Template, "mass", 2.5);
            HM.CustomTextAttribute.Create(m.Template, "mass", "heavy");
            HM.CustomNumberAttribute.Create(m.Template, "cost", 7);
            Assert.Equal(2.5, CustomAttributeHelper.GetCustomAttribute<HM.ICustomNumberAttribute>(m.Template, "mass").Value);
            Assert.Equal(7, CustomAttributeHelper.GetCustomAttribute<HM.ICustomNumberAttribute>(m.Template, "cost").Value);
            Assert.Equal("heavy", CustomAttributeHelper.GetCustomAttribute<HM.ICustomTextAttribute>(m.Template, "mass").Value);
            // "cost" exists only as a number attribute, so asking for it as text gives null.
            Assert.Null(CustomAttributeHelper.GetCustomAttribute<HM.ICustomTextAttribute>(m.Template, "cost"));

            DesignBody body = DesignBody.Wrap(m.Body);
            // The body's name is the one given at creation. The design has no name and yields an
            // empty string rather than null.
            Assert.Equal("Block", NameHelper.GetName(body));
            Assert.Equal(string.Empty, NameHelper.GetName(DocObject.Wrap(m.Design)));
            DesignModel.Rejects<ArgumentException>("value", () => NameHelper.SetName(body, " Brick"), () => NameHelper.SetName(body, ""));
            // The name is set through the body's occurrence, but it is the master body that is
            // renamed, as the next line reads back.
            NameHelper.SetName((IWrapper_IEvaluation)DocObjectGeneral.Wrap(m.Occ(m.Body)), "Brick");
            Assert.Equal("Brick", NameHelper.GetName(body));
        }

        [Fact]
        public void MovingAnInstanceOccurrenceMovesItsMasterInTheMastersSpace()
        {
            var m = new DesignModel();
            // A master is moved as given: the inner part's origin goes from (0, 1, 0) to (0, 1, 5).
            InstanceHelper.TransformComponent(m.InnerComponent, HG.Matrix.CreateTranslation(new HG.Vector(0, 0, 5)));
            // Seen from the main part the origin is at (10, 1, 5); a quarter turn about the world Z
            // axis takes it to (-1, 10, 5), which is (-11, 10, 5) in the template.
            HG.Matrix turn = HG.Matrix.CreateRotationAboutAxis(new HG.Line(HG.Point3D.Origin, HG.Direction.DirZ), Math.PI / 2);
            // The turn is given in Main's space, where the occurrence lives, and is carried back
            // into Template's space before being applied to InnerComponent.
            InstanceHelper.TransformComponent(m.Occ(m.InnerComponent), turn);
            DesignModel.AssertPoint(-11, 10, 5, Point.Wrap(((H.ITransformInstance)m.InnerComponent).Transform * HG.Point3D.Origin));
            // The outer component keeps its translation of (10, 0, 0), so moving the occurrence
            // changes only the inner master component.
            DesignModel.AssertPoint(10, 0, 0, Point.Wrap(((H.ITransformInstance)m.Component).Transform * HG.Point3D.Origin));
        }
    }

    /// <summary>
    /// Jobs 8 and 9: design bodies, faces and edges; design curves, datum planes and coordinate
    /// systems.
    /// </summary>
    public class DesignObjectTests
    {
        [Fact]
        public void BodyFaceAndEdgeCallsEndAtTheGateAfterTheirChecks()
        {
            var m = new DesignModel();
            Part part = Part.Wrap(m.Template);
            DesignBody body = DesignBody.Wrap(m.Body);
            IDesignBody occ = (IDesignBody)DocObjectGeneral.Wrap(m.Occ(m.Body));
            DesignFace face = DesignFace.Wrap(DesignModel.First(m.Body.Faces));
            IDesignFace faceOcc = (IDesignFace)DocObjectGeneral.Wrap(m.Occ(DesignModel.First(m.Body.Faces)));
            DesignEdge edge = DesignEdge.Wrap(DesignModel.First(m.Body.Edges));
            IDesignEdge edgeOcc = (IDesignEdge)DocObjectGeneral.Wrap(m.Occ(DesignModel.First(m.Body.Edges)));
            // A separate modeler body, independent of the document, serves as the valid shape for
            // DesignBody.Create.
            AM.Body shape = AM.Body.Wrap(DesignModel.Block(3));

            DesignModel.Rejects<ArgumentNullException>("parent", () => DesignBody.Create(null, "B", shape));
            DesignModel.Rejects<ArgumentException>("name", () => DesignBody.Create(part, " B", shape), () => DesignBody.Create(part, null, shape));
            DesignModel.Rejects<ArgumentNullException>("modelerBody", () => DesignBody.Create(part, "B", null));
            // Null tool lists are rejected for masters and occurrences alike. An empty array
            // passes the check and reaches the refusal.
            DesignModel.Rejects<ArgumentNullException>("toolBodies", () => body.Unite(null), () => body.Subtract(null), () => body.Intersect(null),
                () => occ.Unite(null), () => occ.Subtract(null), () => occ.Intersect(null));
            // A zero or negative scale factor is rejected, named by its own axis: scaleX for the
            // zero, scaleZ for the -1.
            DesignModel.Rejects<ArgumentException>("scaleX", () => body.Scale(Frame.World, 0, 1, 1));
            DesignModel.Rejects<ArgumentException>("scaleZ", () => occ.Scale(Frame.World, 1, 1, -1));
            // A null modeler face or edge gives null, not an exception and not the refusal.
            Assert.Null(body.GetDesignFace(null));
            Assert.Null(body.GetDesignEdge(null));

            DesignModel.Refused(
                () => DesignBody.Create(part, "B", shape), () => { var x = body.Faces; }, () => { var x = body.Edges; },
                () => body.Unite(new DesignBody[0]), () => { var x = body.Style; }, () => body.Style = BodyStyle.Metal,
                () => body.Transform(Matrix.Identity), () => body.Scale(Frame.World, 2, 2, 2), () => { var x = body.Shape; },
                () => body.GetBoundingBox(Matrix.Identity), () => { var x = body.Layer; }, () => { var x = body.Material; },
                () => body.Material = null, () => { var x = body.Name; }, () => body.GetColor(null),
                () => body.SetColor(null, Color.Red), () => body.IsVisible(null), () => body.SetVisible(part, false),
                () => body.GetDesignFace(AM.Face.Wrap(DesignModel.First(DesignModel.Block(3).Faces))),
                () => { var x = occ.Faces; }, () => { var x = occ.Edges; }, () => { var x = occ.Style; },
                () => { var x = occ.Shape.Volume; }, () => occ.Shape.ProjectPoint(Point.Origin), () => occ.GetBoundingBox(Matrix.Identity),
                () => occ.IsVisible(null), () => occ.Transform(Matrix.Identity),
                () => { var x = face.Shape; }, () => { var x = face.Edges; }, () => { var x = face.AdjacentFaces; },
                () => face.GetBoundingBox(Matrix.Identity), () => { var x = faceOcc.Geometry; }, () => { var x = faceOcc.Edges; },
                () => { var x = faceOcc.IsReversed; }, () => faceOcc.GetBoundingBox(Matrix.Identity),
                () => { var x = edge.Shape; }, () => { var x = edge.Faces; }, () => { var x = edgeOcc.Geometry; },
                () => { var x = edgeOcc.Faces; }, () => { var x = edgeOcc.IsReversed; });
        }

        /// <summary>
        /// The master box is the unit cube. An occurrence box is shifted by Component's
        /// translation, and a given matrix is applied on top of that.
        /// </summary>
        [Fact]
        public void BoundingBoxesOfOccurrencesLieWhereTheInstancePutsThem()
        {
            var m = new DesignModel();
            Box master = BoundedHelper.GetBoundingBox(DesignBody.Wrap(m.Body), Matrix.Identity);
            DesignModel.AssertPoint(0, 0, 0, master.MinCorner);
            DesignModel.AssertPoint(1, 1, 1, master.MaxCorner);
            var occ = (IWrapper_IBounded)DocObjectGeneral.Wrap(m.Occ(m.Body));
            DesignModel.AssertPoint(10, 0, 0, BoundedHelper.GetBoundingBox(occ, Matrix.Identity).MinCorner);
            // Adding a 5 along Z to the occurrence's placement at (10, 0, 0) moves its minimum
            // corner to (10, 0, 5).
            DesignModel.AssertPoint(10, 0, 5, BoundedHelper.GetBoundingBox(occ, Matrix.CreateTranslation(Vector.Create(0, 0, 5))).MinCorner);
            H.INominalFace top = null;
            // Of the unit cube's faces, only the top one has a minimum Z above 0.5 (its Z is 1),
            // so exactly one face is kept.
            foreach (H.INominalFace face in m.Body.Faces)
            {
                if (face.GetBoundingBox(HG.Matrix.Identity).Minimum.Z > 0.5)
                    top = face;
            }
            Box topOcc = BoundedHelper.GetBoundingBox((IWrapper_IBounded)DocObjectGeneral.Wrap(m.Occ(top)), Matrix.Identity);
            // The top face's occurrence box is flat at Z = 1, spanning X from 10 to 11 and Y from
            // 0 to 1.
            DesignModel.AssertPoint(10, 0, 1, topOcc.MinCorner);
            DesignModel.AssertPoint(11, 1, 1, topOcc.MaxCorner);
        }

        [Fact]
        public void FacesAndEdgesAreIdentifiedForExportByTheirDefinition()
        {
            var m = new DesignModel();
            H.INominalFace face = DesignModel.First(m.Body.Faces);
            H.INominalEdge edge = DesignModel.First(m.Body.Edges);
            // The export identifier is the text of the definition's Id, so a face and an edge of
            // the same body get different identifiers.
            Assert.Equal(face.Definition.Id.ToString(), DesignFace.Wrap(face).ExportIdentifier);
            Assert.Equal(edge.Definition.Id.ToString(), DesignEdge.Wrap(edge).ExportIdentifier);
            Assert.NotEqual(DesignFace.Wrap(face).ExportIdentifier, DesignEdge.Wrap(edge).ExportIdentifier);
        }

        [Fact]
        public void AppearanceIsHeldByTheContextAskedAndLayersStayInTheirDocument()
        {
            var m = new DesignModel();
            DesignBody body = DesignBody.Wrap(m.Body);
            Part context = Part.Wrap(m.Main);
            // The colour is held for the Main context only. Reading it with no context gives null.
            ColorHelper.SetColor(body, context, Color.Red);
            Assert.Equal(Color.Red, ColorHelper.GetColor(body, context));
            Assert.Null(ColorHelper.GetColor(body, null));
            // Visibility set with no context reads back as false in that context. Main has no
            // setting of its own, so it gives null.
            VisibilityHelper.SetVisible(body, null, false);
            Assert.False(VisibilityHelper.GetVisible(body, null));
            Assert.Null(VisibilityHelper.GetVisible(body, context));

            Layer layer = LayerHelper.GetLayer(body);
            // A body starts on the default layer of its own part's presentation, and that layer is
            // returned as a cached wrapper.
            Assert.Same(Layer.Wrap(H.Presentation.GetPresentation(m.Template).DefaultLayer), layer);
            DesignModel.Rejects<ArgumentNullException>("value", () => LayerHelper.SetLayer(body, null));
            // A second model supplies a layer from another document. Setting it is rejected, and
            // the body's layer stays the same.
            Layer foreign = Layer.Wrap(H.Presentation.GetPresentation(new DesignModel().Template).DefaultLayer);
            Assert.Throws<ArgumentException>(() => LayerHelper.SetLayer(body, foreign));
            Assert.Same(layer, LayerHelper.GetLayer(body));
        }

        [Fact]
        public void SubtractingAToolApartKeepsTheTargetAndIntersectingLeavesNothing()
        {
            var m = new DesignModel();
            // The tool block spans X from 5 to 6 and does not overlap the body at 0 to 1.
            H.INominalBody tool = H.NominalBody.CreateComplete(m.Template, DesignModel.Block(5), "Tool", null);
            // With no overlap, subtraction leaves the target unchanged and the intersection is
            // empty.
            Assert.Equal(new[] { m.Body }, BooleanHelper.Subtract(m.Body, new[] { tool }));
            Assert.Empty(BooleanHelper.Intersect(m.Body, new[] { tool }));
        }

        [Fact]
        public void CurveDatumAndCoordinateSystemCallsEndAtTheGateAfterTheirChecks()
        {
            var m = new DesignModel();
            Part part = Part.Wrap(m.Template);
            IPart partOcc = (IPart)DocObjectGeneral.Wrap(m.Occ(m.Template));
            Plane plane = Plane.Wrap(DesignModel.XY);
            ITrimmedCurve shape = DesignModel.Segment(0, 1);
            DesignCurve curve = DesignCurve.Wrap(m.Curve);
            DatumPlane datum = DatumPlane.Wrap(m.Datum);
            IDatumPlane datumOcc = (IDatumPlane)DocObjectGeneral.Wrap(m.Occ(m.Datum));
            CoordinateSystem system = CoordinateSystem.Wrap(m.Axes);
            ICoordinateSystem systemOcc = (ICoordinateSystem)DocObjectGeneral.Wrap(m.Occ(m.Axes));
            CoordinateAxis axis = CoordinateAxis.Wrap(DesignModel.First(((H.IEvaluation)m.Axes).GetChildren<H.ICoordinateSystemAxis>()));

            // A curve can be parented by a part or by an annotation site such as a datum plane.
            // Each Create overload names its null parent "parent".
            DesignModel.Rejects<ArgumentNullException>("parent", () => DesignCurve.Create((Part)null, plane, shape),
                () => DesignCurve.Create((IAnnotationSiteMaster)null, shape), () => DatumPlane.Create((Part)null, "D", plane),
                () => CoordinateSystem.Create((Part)null, "C", Frame.World));
            DesignModel.Rejects<ArgumentNullException>("plane", () => DesignCurve.Create(part, null, shape), () => DatumPlane.Create(part, "D", null));
            // Shape is checked for null on both Create overloads. The Shape setter names its null
            // argument "value".
            DesignModel.Rejects<ArgumentNullException>("shape", () => DesignCurve.Create(part, plane, null), () => DesignCurve.Create(datum, null));
            DesignModel.Rejects<ArgumentNullException>("value", () => curve.Shape = null);
            DesignModel.Rejects<ArgumentException>("name", () => DatumPlane.Create(part, " D", plane), () => CoordinateSystem.Create(part, "", Frame.World));

            DesignModel.Refused(
                () => DesignCurve.Create(part, plane, shape), () => DesignCurve.Create(partOcc, plane, shape),
                () => DesignCurve.Create(datum, shape), () => DesignCurve.Create(datumOcc, shape), () => part.GetDesignCurvesInPlane(plane),
                () => partOcc.GetDesignCurvesInPlane(plane), () => { var x = curve.Shape; }, () => curve.Shape = shape,
                () => curve.Transform(Matrix.Identity), () => { var x = curve.Parent; }, () => { var x = curve.Layer; },
                () => { var x = curve.Name; }, () => curve.GetBoundingBox(Matrix.Identity),
                () => DatumPlane.Create(part, "D", plane), () => DatumPlane.Create(partOcc, "D", plane),
                () => { var x = datum.Geometry; }, () => { var x = datum.DesignCurves; }, () => { var x = datum.Notes; },
                () => datum.Transform(Matrix.Identity), () => { var x = datum.Name; }, () => { var x = datumOcc.Geometry; },
                () => { var x = datumOcc.DesignCurves; },
                () => CoordinateSystem.Create(part, "C", Frame.World), () => CoordinateSystem.Create(partOcc, "C", Frame.World),
                () => { var x = system.Axes; }, () => system.GetAxis(AxisType.AxisZ), () => { var x = system.Frame; },
                () => system.Transform(Matrix.Identity), () => { var x = systemOcc.Axes; }, () => systemOcc.GetAxis(AxisType.AxisY),
                () => { var x = systemOcc.Frame; }, () => { var x = axis.AxisType; }, () => { var x = axis.Direction; });
        }

        /// <summary>
        /// Adds one curve off the XY plane in Template's own sketch and one on XY in a sketch held
        /// by the datum plane.
        /// </summary>
        [Fact]
        public void CurvesInAPlaneAreThoseOfThePartsOwnSketchLyingInIt()
        {
            var m = new DesignModel();
            HS.ISketchCurve raised = DesignModel.AddCurve(HS.SketchHelper.DemandSketch(m.Template, null, false), 0, 0, 1, 1, 0, 1);
            HS.ISketchCurve onDatum = DesignModel.AddCurve(HS.Sketch.Create(m.Datum, DesignModel.XY), 0, 1, 0, 1, 1, 0);
            // The raised curve lies outside XY, and the datum's curve belongs to the datum rather
            // than the part, so only the original curve is found.
            Assert.Equal(new[] { m.Curve }, DesignCurveHelper.GetSketchCurvesInPlane(m.Template, DesignModel.XY));
            // Assert.Equal on sequences also checks order, so the part's curves come back in
            // creation order.
            Assert.Equal(new[] { m.Curve, raised }, DesignCurveHelper.GetSketchCurves(m.Template));

            // A curve's parent is the part or datum holding its sketch, not the sketch.
            Assert.Same(m.Template, DocObject.GetInternalParent(m.Curve));
            // A curve in a datum's sketch has the datum as its parent.
            Assert.Same(m.Datum, DocObject.GetInternalParent(onDatum));

            // A shape given in an occurrence's space is carried into the master's.
            ITrimmedCurve shape = DesignModel.Segment(10, 11);
            Matrix toMaster = Matrix.CreateTranslation(Vector.Create(-10, 0, 0));
            // The identity matrix returns the same curve instance, and a null curve gives null.
            Assert.Same(shape, TrimmedCurveHelper.TransformTrimmedCurve(shape, Matrix.Identity));
            Assert.Null(TrimmedCurveHelper.TransformTrimmedCurve(null, toMaster));
            // Translating -10 along X maps the segment from 10 to 11 onto 0 to 1, so its end point
            // becomes (1, 0, 0).
            DesignModel.AssertPoint(1, 0, 0, TrimmedCurveHelper.TransformTrimmedCurve(shape, toMaster).EndPoint);
        }

        [Fact]
        public void AxisIdsMapToTheirAxisTypes()
        {
            Assert.Equal(AxisType.AxisX, CoordinateAxis.GetAxisType(HM.AxisId.X));
            Assert.Equal(AxisType.AxisY, CoordinateAxis.GetAxisType(HM.AxisId.Y));
            Assert.Equal(AxisType.AxisZ, CoordinateAxis.GetAxisType(HM.AxisId.Z));
        }
    }
}
