/*
 * Each test builds fresh Sheet fixtures through the shared DocManager, wraps the document objects
 * in API wrappers, and checks either that a public member refuses after its argument checks or
 * that a helper changes the underlying object as expected. Argument failures are matched by
 * parameter name and refusals by the exact licence message. The private ClampTextRange is reached
 * by reflection, its rewritten arguments read back from the argument array.
 */
using System;
using System.Drawing;
using System.Reflection;
using Xunit;

namespace OblaLio.Tests
{
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;

    /// <summary>
    /// Notes, layers, drawing sheets and views, and sheet metal. Their public members end at the
    /// licence gate after their argument checks; the own code that runs behind the gate (layer,
    /// colour, visibility, name and part helpers, the text-range rule, the sheet's bounding box)
    /// is called directly on wrappers of stand-in objects.
    /// </summary>
    public class AnnotationTests
    {
        const string Refusal = "This copy of OblaLio is not licensed for the specified operation.";

        static void AssertRefused(Action call)
        {
            InvalidOperationException e = Assert.Throws<InvalidOperationException>(call);
            Assert.Equal(Refusal, e.Message);
        }

        /// <summary>
        /// ThrowsAny also accepts ArgumentNullException and ArgumentOutOfRangeException, so only
        /// the parameter name ties the failure to one argument.
        /// </summary>
        static void AssertArgument(string name, Action call)
        {
            Assert.Equal(name, Assert.ThrowsAny<ArgumentException>(call).ParamName);
        }

        /// <summary>A new stand-in document with a 420 by 297 sheet carrying one note.</summary>
        class Sheet
        {
            public readonly IEvalContext Context;
            public readonly OblaLio.IPart Part;
            public readonly OblaLio.Drawing.IDrawingSheet Subject;
            public readonly OblaLio.Annotations.INote Note;

            public Sheet()
            {
                // Every Sheet makes its own document, so two Sheets give objects of different
                // documents, which the layer tests rely on.
                Context = DocManager.Instance.GetContext(DocManager.Instance.CreateDocument());
                IDesign design = Design.GetDesign(Context);
                Part = design.RootPart;
                Subject = OblaLio.Drawing.DrawingSheet.Create(OblaLio.Drawing.Drawing.Create(design), 420, 297);
                Note = OblaLio.Annotations.Note.Create(Subject,
                    OblaLio.Annotations.AnnotationFrameFactory.CreateFreeFrame(Subject, 10, 20));
                // The note's text ends up as "hello", five characters, which the range cases below
                // are computed against.
                Note.NoteText.InsertText(1, "hello");
            }

            public IPresentation Presentation
            {
                // Looked up from the context on each read rather than kept.
                get { return OblaLio.Presentation.GetPresentation(Context); }
            }
        }

        [Fact]
        public void NotesEndAtTheLicenceGateAfterTheirArgumentChecks()
        {
            var sheet = new Sheet();
            DrawingSheet site = DrawingSheet.Wrap(sheet.Subject);
            // Symbol.Diameter cast to char gives a one-character note text.
            string diameter = ((char) Symbol.Diameter).ToString();
            // The two casts pick the two Create overloads, each checking its parent for null.
            AssertArgument("parent", () => Note.Create((IAnnotationSiteMaster) null, PointUV.Origin, 1, "x"));
            AssertArgument("parent", () => Note.Create((IAnnotationSite) null, PointUV.Origin, 1, "x"));
            // A zero font size and an empty text are rejected before the gate.
            AssertArgument("fontSize", () => Note.Create(site, PointUV.Origin, 0, "x"));
            AssertArgument("text", () => Note.Create(site, PointUV.Origin, 1, ""));
            // Valid arguments pass every check and only then meet the licence gate.
            AssertRefused(() => Note.Create(site, PointUV.Create(10, 20), 3.5, diameter));

            Note note = Note.Wrap(sheet.Note);
            // The argument checks run before the gate on existing notes too: an empty font name
            // and a negative size fail by name.
            AssertArgument("fontName", () => note.SetFontName(""));
            AssertArgument("fontSize", () => note.SetFontSize(-1, 0, 2));
            AssertRefused(() => { var text = note.Text; });
            AssertRefused(() => { var location = note.Location; });
            AssertRefused(() => note.Location = PointUV.Create(1, 1));
            AssertRefused(() => { var angle = note.Angle; });
            AssertRefused(() => note.Angle = 1);
            AssertRefused(() => note.DeleteText(0, 1));
            AssertRefused(() => note.InsertText(0, diameter));
            AssertRefused(() => note.ReplaceText(0, 1, "j"));
            AssertRefused(() => note.SetBold(true));
            AssertRefused(() => note.SetItalic(true, 0, 2));
            AssertRefused(() => note.SetUnderlined(true));
            AssertRefused(() => note.SetFontName(DraftingFont.Iso));
            AssertRefused(() => note.SetFontSize(2.5));
            // NoteGeneral, called through the INote interface, is refused the same way.
            AssertRefused(() => ((INote) NoteGeneral.Wrap(sheet.Note)).SetFontSize(2.5));
            // None of the refused calls changed the underlying note's text.
            Assert.Equal("hello", OblaLio.Annotations.TextHelper.GetString(sheet.Note.NoteText));
        }

        /// <summary>
        /// The range every text edit and format change works on: cut to the text, a negative
        /// length reaching back from the index, a range past the end empty.
        /// </summary>
        [Fact]
        public void NoteTextRangesAreCutToTheText()
        {
            IText text = new Sheet().Note.NoteText;
            // Static and non-public; it rewrites index and length in place, which is why they are
            // read back from the array after Invoke.
            MethodInfo clamp = typeof(Note).GetMethod("ClampTextRange", BindingFlags.NonPublic | BindingFlags.Static);
            Func<int, int, string> range = (index, length) =>
            {
                object[] args = { text, index, length };
                clamp.Invoke(null, args);
                // Reflection copies the rewritten ref arguments back into the array, so args[1]
                // and args[2] hold the cut index and length.
                return args[1] + "+" + args[2];
            };
            // Index -2 moves to 0 while the end -2 + 5 = 3 is kept, giving 0+3.
            Assert.Equal("0+3", range(-2, 5));
            // A negative length reaches back: index 3, length -2 covers 1 to 3, giving 1+2.
            Assert.Equal("1+2", range(3, -2));
            Assert.Equal("0+5", range(0, int.MaxValue));
            // An index past the five characters moves to the end with nothing left.
            Assert.Equal("5+0", range(10, 2));
            // The range -5 to -3 ends before the text starts, so it is empty at 0.
            Assert.Equal("0+0", range(-5, 2));
            // 2 + int.MaxValue would overflow an int, yet the result is the 3 characters after
            // index 2.
            Assert.Equal("2+3", range(2, int.MaxValue));
        }

        [Fact]
        public void LayersEndAtTheLicenceGateAfterTheirArgumentChecks()
        {
            Layer layer = Layer.Wrap(new Sheet().Presentation.DefaultLayer);
            // A null companion is rejected, as are an empty name and one with a leading space.
            AssertArgument("companion", () => Layer.Create(null, "Red", Color.Red));
            AssertArgument("name", () => Layer.Create(layer, "", Color.Red));
            AssertArgument("name", () => Layer.Create(layer, " Red", Color.Red));
            AssertRefused(() => Layer.Create(layer, "Red", Color.Red));
            AssertRefused(() => { var name = layer.Name; });
            AssertRefused(() => layer.Name = "Other");
            AssertRefused(() => layer.IsVisible(null));
            AssertRefused(() => layer.SetVisible(null, false));
            AssertRefused(() => layer.GetColor(null));
            AssertRefused(() => layer.SetColor(null, Color.Red));
            // Setting a note's layer is refused, although the layer belongs to another Sheet's
            // document, so the gate comes before any document check there.
            AssertRefused(() => Note.Wrap(new Sheet().Note).Layer = layer);
            // Delete throws NotSupportedException rather than the licence refusal.
            Assert.Throws<NotSupportedException>(() => layer.Delete());
        }

        [Fact]
        public void LayerHelperMovesObjectsOnlyOntoLayersOfTheirOwnDocument()
        {
            var sheet = new Sheet();
            Note note = Note.Wrap(sheet.Note);
            // A note starts on its presentation's default layer; Unwrap gives back the raw layer
            // behind the wrapper.
            Assert.Same(sheet.Presentation.DefaultLayer, Layer.Unwrap("layer", LayerHelper.GetLayer(note)));

            OblaLio.ILayer red = OblaLio.LayerHelper.DemandLayer(sheet.Presentation, "Red", Color.Red);
            LayerHelper.SetLayer(note, Layer.Wrap(red));
            // The helper works behind the gate and changes the raw note's layer.
            Assert.Same(red, sheet.Note.Layer);

            AssertArgument("value", () => LayerHelper.SetLayer(note, null));
            Layer foreign = Layer.Wrap(new Sheet().Presentation.DefaultLayer);
            // A layer of another document is rejected with ArgumentException, and the note keeps
            // the Red layer.
            Assert.Throws<ArgumentException>(() => LayerHelper.SetLayer(note, foreign));
            Assert.Same(red, sheet.Note.Layer);
        }

        [Fact]
        public void LayerNamesAreReadAndCheckedBeforeTheyAreSet()
        {
            var sheet = new Sheet();
            Layer layer = Layer.Wrap(OblaLio.LayerHelper.DemandLayer(sheet.Presentation, "Red", Color.Red));
            // GetName reads the raw object's name; a note gives an empty string.
            Assert.Equal("Red", NameHelper.GetName(layer));
            Assert.Equal(string.Empty, NameHelper.GetName(Note.Wrap(sheet.Note)));
            // Empty names and names with a trailing space are rejected before anything is set.
            AssertArgument("value", () => NameHelper.SetName(layer, ""));
            AssertArgument("value", () => NameHelper.SetName(layer, "Blue "));
            NameHelper.SetName(layer, "Blue");
            Assert.Equal("Blue", NameHelper.GetName(layer));
        }

        [Fact]
        public void ColourAndVisibilityGoOnTheObjectOrAsTheContextsOverride()
        {
            var sheet = new Sheet();
            Note note = Note.Wrap(sheet.Note);
            DrawingSheet context = DrawingSheet.Wrap(sheet.Subject);

            // With no context the colour goes on the object itself; with a context it is kept as
            // that context's override, leaving the object red.
            ColorHelper.SetColor(note, null, Color.Red);
            ColorHelper.SetColor(note, context, Color.Blue);
            Assert.Equal(Color.Red, sheet.Note.Color);
            Assert.Equal(Color.Red, ColorHelper.GetColor(note, null));
            Assert.Equal(Color.Blue, ColorHelper.GetColor(note, context));
            // A null colour for a context removes its override, so reading it then gives null.
            ColorHelper.SetColor(note, context, null);
            Assert.Null(ColorHelper.GetColor(note, context));

            Layer layer = Layer.Wrap(sheet.Presentation.DefaultLayer);
            // Visibility follows the same rule: false on the layer itself, true only as the
            // sheet's override.
            VisibilityHelper.SetVisible(layer, null, false);
            VisibilityHelper.SetVisible(layer, context, true);
            Assert.Equal(false, sheet.Presentation.DefaultLayer.Visibility);
            Assert.Equal(false, VisibilityHelper.GetVisible(layer, null));
            Assert.Equal(true, VisibilityHelper.GetVisible(layer, context));
        }

        [Fact]
        public void DrawingSheetsAndViewsEndAtTheLicenceGate()
        {
            var sheet = new Sheet();
            DrawingSheet drawing = DrawingSheet.Wrap(sheet.Subject);
            // Width and height must be positive; 0 and -1 fail under the setter's value parameter.
            AssertArgument("value", () => drawing.Width = 0);
            AssertArgument("value", () => drawing.Height = -1);
            // Positive sizes pass the check and are then refused, as is every other sheet member
            // below.
            AssertRefused(() => drawing.Width = 297);
            AssertRefused(() => drawing.Height = 420);
            AssertRefused(() => { var w = drawing.Width; });
            AssertRefused(() => { var h = drawing.Height; });
            AssertRefused(() => { var views = drawing.Views; });
            AssertRefused(() => { var notes = drawing.Notes; });
            AssertRefused(() => { var curves = drawing.DesignCurves; });
            AssertRefused(() => { var plane = drawing.Geometry; });
            AssertRefused(() => drawing.GetBoundingBox(Matrix.CreateTranslation(Vector.Create(1, 2, 3))));
            AssertRefused(() => drawing.OverridesDocumentUnits = true);
            AssertRefused(() => drawing.UnitsSystem = UnitsSystem.Imperial);
            AssertRefused(() => { var grid = drawing.GridSettings; });
            AssertRefused(() => drawing.GridSettings = GridSettings.CreateFromMajorSize(10, 4));

            // A view of the part on the raw sheet with the identity transform, wrapped so its
            // members can be tried.
            DrawingView view = DrawingView.Wrap(OblaLio.Drawing.DrawingView.Create(sheet.Subject, sheet.Part, OblaLio.Geometry.Matrix.Identity));
            AssertRefused(() => { var parent = view.Parent; });
            AssertRefused(() => { var content = view.Content; });
            AssertRefused(() => { var template = view.Template; });
        }

        [Fact]
        public void GridSettingsKeepTheMinorSizeAndCompareWithinTolerance()
        {
            // A major size of 10 split into 4 gives a minor size of 2.5.
            GridSettings grid = GridSettings.CreateFromMajorSize(10, 4);
            Assert.Equal(2.5, grid.MinorGridSize, 12);
            Assert.Equal(10, grid.MajorGridSize, 12);
            // Equality tolerates a tenth of the linear resolution in the minor size, but the
            // minors per major must match.
            Assert.True(grid == GridSettings.CreateFromMinorSize(2.5 + Accuracy.LinearResolution / 10, 4));
            Assert.True(grid != GridSettings.CreateFromMinorSize(2.5, 5));
            // A minor size 0.1 larger is well outside the tolerance.
            Assert.False(grid.Equals(GridSettings.CreateFromMinorSize(2.6, 4)));
            AssertArgument("majorGridSize", () => GridSettings.CreateFromMajorSize(0, 4));
            AssertArgument("minorsPerMajor", () => GridSettings.CreateFromMinorSize(1, 0));
            // GetHashCode throws, so a GridSettings cannot serve as a dictionary key or set
            // member.
            Assert.Throws<InvalidOperationException>(() => grid.GetHashCode());
        }

        [Fact]
        public void SheetMetalPropertiesEndAtTheLicenceGate()
        {
            // The part wrapper is refused both for reading and for setting sheet metal properties.
            Part part = Part.Wrap(new Sheet().Part);
            double thickness, innerRadius, kFactor;
            AssertRefused(() => part.TryGetSheetMetalProperties(out thickness, out innerRadius, out kFactor));
            AssertRefused(() => part.SetSheetMetalProperties(1, null, 0.4));
        }

        [Fact]
        public void SheetMetalHelperReadsTheBehaviourAndChecksRangesBeforeTheLicence()
        {
            OblaLio.IPart part = new Sheet().Part;
            double thickness, innerRadius, kFactor;
            // Without a sheet metal behaviour the helper returns false, and the three outputs add
            // up to 0.
            Assert.False(PartHelper.TryGetSheetMetalProperties(part, out thickness, out innerRadius, out kFactor));
            Assert.Equal(0, thickness + innerRadius + kFactor);
            // A behaviour of thickness 2, inner radius 1 and k factor 0.4 is then read back
            // unchanged.
            SheetMetalBehavior.Create(part, 2, 1, 0.4);
            Assert.True(PartHelper.TryGetSheetMetalProperties(part, out thickness, out innerRadius, out kFactor));
            Assert.Equal(new[] { 2, 1, 0.4 }, new[] { thickness, innerRadius, kFactor });

            // The k factor is checked against a range: 0.2 and 0.6 fail, while the ends 0.25 and
            // 0.5 pass and reach the gate.
            AssertArgument("kFactor", () => PartHelper.SetSheetMetalProperties(part, null, null, 0.2));
            AssertArgument("kFactor", () => PartHelper.SetSheetMetalProperties(part, null, null, 0.6));
            // Thickness must be above 0 and the inner radius not negative; a null argument is not
            // checked.
            AssertArgument("thickness", () => PartHelper.SetSheetMetalProperties(part, 0, null, 0.4));
            AssertArgument("innerRadius", () => PartHelper.SetSheetMetalProperties(part, 1, -1, null));
            // Only after every range check passes does the setter meet the licence gate.
            AssertRefused(() => PartHelper.SetSheetMetalProperties(part, null, null, 0.25));
            AssertRefused(() => PartHelper.SetSheetMetalProperties(part, 3, 2, 0.5));
        }
    }
}
