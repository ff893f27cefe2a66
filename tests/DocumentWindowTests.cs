/*
 * Checks the document and window wrappers: gated members must throw the licence refusal, argument
 * errors must be reported first under the right parameter name, and the ungated helpers run on
 * documents and windows created through DocManager. Private static mapping helpers are reached
 * with CallPrivate, which picks an overload by name and by whether the argument fits its first
 * parameter. Further tests cover wrapper equality, file-type mapping in the licence checks, unit
 * formatting that follows the document's current units, and the axes of the view projections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace OblaLio.Tests
{
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using HostDocument = OblaLio.IDocument;
    using HostWindow = OblaLio.UserInterface.GraphicsWindow;

    /// <summary>
    /// V4 documents and windows: the gated members end in the licence refusal after their
    /// argument checks; the code that runs without the gate or after it (licence file-type
    /// checks, export-format mapping, custom property handles, unit formatting, wrappers) is
    /// called on stand-in documents and windows.
    /// </summary>
    public class DocumentWindowTests
    {
        /// <summary>
        /// Same text as the refusal used elsewhere; a mismatch with the host's message fails every
        /// AssertRefused.
        /// </summary>
        const string Refusal = "This copy of OblaLio is not licensed for the specified operation.";

        /// <summary>
        /// Assert.Throws requires exactly InvalidOperationException, so a derived exception type
        /// would fail.
        /// </summary>
        static void AssertRefused(Action call)
        {
            InvalidOperationException e = Assert.Throws<InvalidOperationException>(call);
            Assert.Equal(Refusal, e.Message);
        }

        static void AssertArgument(string paramName, Action call)
        {
            Assert.Equal(paramName, Assert.ThrowsAny<ArgumentException>(call).ParamName);
        }

        static HostDocument NewDocument()
        {
            return DocManager.Instance.CreateDocument();
        }

        /// <summary>
        /// Opens a graphics window on the document's root part, the same design root the other
        /// tests use.
        /// </summary>
        static HostWindow NewWindow(HostDocument doc)
        {
            return HostWindow.Create(doc, Design.GetDesign(DocManager.Instance.GetContext(doc)).RootPart);
        }

        /// <summary>
        /// Scans non-public static methods because helper overloads share a name; a method matches
        /// when the argument is null or its first parameter type, with Nullable unwrapped, accepts
        /// the argument. A boxed AcisVersion therefore matches a parameter of type AcisVersion?,
        /// and a null argument takes the first method with the right name.
        /// </summary>
        static object CallPrivate(Type type, string name, object argument)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.NonPublic | BindingFlags.Static))
            {
                Type parameter = method.GetParameters()[0].ParameterType;
                if (method.Name == name && (argument == null || (Nullable.GetUnderlyingType(parameter) ?? parameter).IsInstanceOfType(argument)))
                    return method.Invoke(null, new[] { argument });
            }
            // Thrown when nothing fits, so a renamed or retyped helper fails the test with its
            // name.
            throw new MissingMethodException(type.Name, name);
        }

        [Fact]
        public void DocumentCallsEndAtTheLicenceGate()
        {
            Document doc = Document.Wrap(NewDocument());
            // Static factory and lookup calls reach the refusal; the paths need not exist for
            // that.
            AssertRefused(() => Document.Create());
            AssertRefused(() => Document.Open("part.oblalio", false));
            AssertRefused(() => Document.GetDocument("part.oblalio"));
            AssertRefused(() => Document.DeleteObjects(new DocObject[0]));
            AssertRefused(() => doc.Save());
            AssertRefused(() => doc.SaveAs("copy.oblalio"));
            AssertRefused(() => doc.Export(DocumentExportFormat.Step, "out", null));
            AssertRefused(() => { var p = doc.Path; });
            AssertRefused(() => doc.Path = "other.oblalio");
            AssertRefused(() => { var m = doc.IsModified; });
            AssertRefused(() => { var c = doc.IsComplete; });
            AssertRefused(() => { var p = doc.Parts; });
            AssertRefused(() => { var p = doc.MainPart; });
            AssertRefused(() => { var s = doc.DrawingSheets; });
            AssertRefused(() => { var l = doc.Layers; });
            AssertRefused(() => doc.GetLayer("Layer0"));
            AssertRefused(() => { var l = doc.DefaultLayer; });
            AssertRefused(() => doc.UnitsSystem = UnitsSystem.Imperial);
            AssertRefused(() => { var g = doc.GridSettings; });
            AssertRefused(() => { var t = doc.CoreProperties.Title; });
            AssertRefused(() => doc.CoreProperties.Title = "T");
            AssertRefused(() => doc.CustomProperties.ContainsKey("P"));
            AssertRefused(() => CustomProperty.Create(doc, "P", "v"));
            AssertRefused(() => CustomProperty.Create(doc, "P", 2.0));
            AssertRefused(() => doc.Materials.ContainsKey("Default"));
            AssertRefused(() => Material.Create(doc, "Steel"));
        }

        [Fact]
        public void DocumentArgumentChecksAnswerBeforeTheGate()
        {
            Document doc = Document.Wrap(NewDocument());
            // Each check reports its own parameter name, e.g. a path containing a NUL character is
            // rejected as path before the gate.
            AssertArgument("path", () => Document.Open(null, false));
            AssertArgument("path", () => Document.GetDocument(""));
            AssertArgument("path", () => doc.SaveAs("a\0b.oblalio"));
            AssertArgument("path", () => doc.Export(DocumentExportFormat.Iges, "", null));
            AssertArgument("value", () => doc.Path = "");
            AssertArgument("name", () => doc.GetLayer(""));
            // The argument checks run for each value overload of Create: bool, DateTime and string
            // here.
            AssertArgument("doc", () => CustomProperty.Create(null, "P", true));
            AssertArgument("name", () => CustomProperty.Create(doc, "", DateTime.Now));
            AssertArgument("name", () => CustomProperty.Create(doc, " P", "v"));
            AssertArgument("doc", () => Material.Create(null, "Steel"));
            AssertArgument("name", () => Material.Create(doc, "Steel "));
            // The default material is read from the settings of the unwrapped host document, not
            // through the gated Materials dictionary.
            Material material = Material.Wrap(CustomProperty.GetDocumentSettings(Document.Unwrap("doc", doc)).DefaultMaterial);
            // A zero density is an argument error, while a positive one reaches the gate.
            AssertArgument("value", () => material.Density = 0);
            AssertRefused(() => material.Density = 7850);
            AssertRefused(() => { var n = material.Name; });
        }

        [Fact]
        public void ImportAndExportChecksMapTheSuffixBeforeAskingTheLicence()
        {
            // The native suffix passes both checks without a licence, in either letter case.
            License.CheckLicenseToImport("part.oblalio");
            License.CheckLicenseToExport("PART.OBLALIO");
            // Unknown or missing suffixes give "Unrecognized file format." instead of the refusal,
            // so the suffix is mapped before the licence is asked.
            Assert.Equal("Unrecognized file format.", Assert.Throws<InvalidOperationException>(() => License.CheckLicenseToImport("part.xyz")).Message);
            Assert.Equal("Unrecognized file format.", Assert.Throws<InvalidOperationException>(() => License.CheckLicenseToExport("part")).Message);
            // Recognized foreign formats reach the refusal, and saving is gated too.
            AssertRefused(() => License.CheckLicenseToImport("part.stp"));
            AssertRefused(() => License.CheckLicenseToExport("part.IGES"));
            AssertRefused(() => License.CheckLicenseToSave());
            // Open checks the file type before the gate.
            Assert.Equal("Unrecognized file format.", Assert.Throws<InvalidOperationException>(() => Document.Open("part.xyz", false)).Message);
            // A recognized foreign suffix passes the type check and then meets the refusal.
            AssertRefused(() => Document.Open("part.x_t", true));
        }

        [Fact]
        public void ExportFormatsMapToRecognizedFileTypes()
        {
            var suffixes = new List<string>();
            // Collects the suffix that each export format maps to, from both the document and the
            // window exporters.
            foreach (DocumentExportFormat format in Enum.GetValues(typeof(DocumentExportFormat)))
                suffixes.Add((string)CallPrivate(typeof(InnerDocument), "GetFileExtension", format));
            foreach (WindowExportFormat format in Enum.GetValues(typeof(WindowExportFormat)))
                suffixes.Add((string)CallPrivate(typeof(InnerWindow), "GetFileExtension", format));
            // No two formats may share a suffix, ignoring case.
            Assert.Equal(suffixes.Count, suffixes.Distinct(StringComparer.OrdinalIgnoreCase).Count());
            foreach (string suffix in suffixes)
                AssertRefused(() => License.CheckLicenseToExport(System.IO.Path.ChangeExtension("out.txt", suffix)));

            // The public and internal ACIS version enums must have matching member names, and a
            // null version maps to null.
            foreach (AcisVersion version in Enum.GetValues(typeof(AcisVersion)))
                Assert.Equal(version.ToString(), CallPrivate(typeof(InnerDocument), "GetInternalAcisVersion", (AcisVersion?)version).ToString());
            Assert.Null(CallPrivate(typeof(InnerDocument), "GetInternalAcisVersion", null));

            // GetValues returns members in value order, so the expected array lists the four
            // design-window formats in that order.
            var designOnly = Enum.GetValues(typeof(WindowExportFormat)).Cast<WindowExportFormat>()
                .Where(format => (bool)CallPrivate(typeof(InnerWindow), "RequiresDesignWindow", format));
            Assert.Equal(new[] { WindowExportFormat.Vrml, WindowExportFormat.Xaml, WindowExportFormat.Stl, WindowExportFormat.Obj }, designOnly.ToArray());
        }

        [Fact]
        public void CustomPropertyHandlesEndAtTheLicenceGateAfterTheirArgumentChecks()
        {
            HostDocument doc = NewDocument();
            IDocumentSettings settings = CustomProperty.GetDocumentSettings(doc);
            var text = new CustomDocumentTextProperty("Text") { Value = "abc" };
            var flag = new CustomDocumentBoolProperty("Flag") { Value = true };
            var number = new CustomDocumentNumberProperty("Number") { Value = 2.5 };
            var date = new CustomDocumentDateProperty("Date") { Value = new DateTime(2020, 1, 2) };
            // The four typed properties are added straight through the settings, bypassing the
            // gated API.
            foreach (CustomDocumentProperty property in new CustomDocumentProperty[] { text, flag, number, date })
                settings.AddCustomProperty(property);

            // The handle is built from the document and the property id, not looked up by name.
            CustomProperty numberHandle = new CustomProperty(doc, number.Id);
            AssertRefused(() => { var v = numberHandle.Value; });
            AssertRefused(() => { var n = numberHandle.Name; });

            AssertRefused(() => numberHandle.Value = 4.0);
            // A null value is rejected before the gate, while a non-null one is refused.
            Assert.Throws<ArgumentNullException>(() => numberHandle.Value = null);
            AssertRefused(() => numberHandle.Delete());
            // Refused writes and deletes leave the host untouched: the value is still 2.5 and all
            // four properties remain.
            Assert.Equal(2.5, number.Value);
            Assert.Equal(4, doc.CustomProperties.Properties.Count);
        }

        [Fact]
        public void DocumentsAndMaterialsWrapByTheirSubject()
        {
            HostDocument hostDoc = NewDocument();
            Document doc = Document.Wrap(hostDoc);
            // Wrapping the same host document twice gives equal wrappers with equal hash codes;
            // different documents compare unequal.
            Assert.True(doc == Document.Wrap(hostDoc));
            Assert.Equal(doc.GetHashCode(), Document.Wrap(hostDoc).GetHashCode());
            Assert.False(doc.Equals(Document.Wrap(NewDocument())));
            Assert.Null(Document.Wrap((HostDocument)null));
            // The first Unwrap argument is the parameter name reported on failure, and a null
            // wrapper unwraps to null.
            Assert.Null(Document.Unwrap("doc", (Document)null));
            Assert.Same(hostDoc, Document.Unwrap("doc", doc));

            IMaterial steel = CustomProperty.GetDocumentSettings(hostDoc).DefaultMaterial;
            Assert.True(Material.Wrap(steel) == Material.Wrap(steel));
            Assert.Same(steel, Material.Unwrap("m", Material.Wrap(steel)));
            Assert.Null(Material.Unwrap("m", (Material)null));

            // The read-only dictionaries refuse changes without reaching the gate.
            AssertRefused(() => { var m = doc.Materials; });
            // Built directly from the settings so its read-only behavior can be checked without
            // the gated Materials property.
            ICollection<KeyValuePair<string, Material>> materials = new MaterialDictionary(CustomProperty.GetDocumentSettings(hostDoc));
            Assert.True(materials.IsReadOnly);
            Assert.Equal("Collection is read-only.", Assert.Throws<InvalidOperationException>(() => materials.Clear()).Message);
            // CustomProperties itself is not gated; removing through it fails as a read-only
            // collection.
            IDictionary<string, CustomProperty> properties = doc.CustomProperties;
            Assert.Equal("Collection is read-only.", Assert.Throws<InvalidOperationException>(() => properties.Remove("P")).Message);
        }

        [Fact]
        public void WindowCallsEndAtTheLicenceGate()
        {
            HostDocument hostDoc = NewDocument();
            HostWindow hostWindow = NewWindow(hostDoc);
            Window window = Window.Wrap(hostWindow);
            Document doc = Document.Wrap(hostDoc);
            // A part and a layer wrapper taken from the host window give the setters valid
            // arguments, so they reach the gate rather than an argument check.
            IDocObject part = DocObjectGeneral.Wrap(hostWindow.Object);
            Layer layer = Layer.Wrap(Presentation.GetPresentation(hostWindow.Object).DefaultLayer);
            AssertRefused(() => { var w = Window.AllWindows; });
            AssertRefused(() => Window.GetWindows(doc));
            AssertRefused(() => { var w = Window.ActiveWindow; });
            AssertRefused(() => Window.ActiveWindow = window);
            AssertRefused(() => window.Copy());
            AssertRefused(() => window.Close());
            AssertRefused(() => window.Delete());
            AssertRefused(() => { var d = window.IsDeleted; });
            AssertRefused(() => { var d = window.Document; });
            AssertRefused(() => { var p = window.ActivePart; });
            AssertRefused(() => window.ZoomExtents());
            AssertRefused(() => window.ZoomSelection());
            AssertRefused(() => { var p = window.Projection; });
            AssertRefused(() => window.SetProjection(ViewProjection.Top, true, false));
            AssertRefused(() => { var b = window.SceneBox; });
            AssertRefused(() => window.Export(WindowExportFormat.Stl, "out"));
            AssertRefused(() => { var s = window.Selection; });
            AssertRefused(() => window.Selection = new[] { part });
            AssertRefused(() => window.GetSelection<IPart>());
            AssertRefused(() => { var s = window.SingleSelection; });
            AssertRefused(() => window.SingleSelection = part);
            AssertRefused(() => window.GetSelectionPoint(part));
            AssertRefused(() => { var p = window.Preselection; });
            AssertRefused(() => { var l = window.ActiveLayer; });
            AssertRefused(() => window.ActiveLayer = layer);
            AssertRefused(() => window.DeleteLayers("Other"));
            AssertRefused(() => { var g = window.Groups; });
        }

        [Fact]
        public void WindowArgumentChecksAnswerBeforeTheGate()
        {
            Window window = Window.Wrap(NewWindow(NewDocument()));
            // Null and malformed arguments are reported under their parameter names before the
            // gate; a trailing space in a layer name counts as malformed.
            AssertArgument("value", () => Window.ActiveWindow = null);
            AssertArgument("doc", () => Window.GetWindows(null));
            AssertArgument("selectedObject", () => window.GetSelectionPoint(null));
            AssertArgument("value", () => window.ActiveLayer = null);
            AssertArgument("name", () => window.DeleteLayers(""));
            AssertArgument("name", () => window.DeleteLayers("Layer "));
            AssertArgument("path", () => window.Export(WindowExportFormat.Png, null));
        }

        [Fact]
        public void UnitsFormatAndParseInTheUnitsOfTheWindowDocument()
        {
            HostDocument hostDoc = NewDocument();
            HostWindow hostWindow = NewWindow(hostDoc);
            Window window = Window.Wrap(hostWindow);
            double value;
            // Metric default: lengths show in millimetres, so 1 m converts by 1000, 0.0125 m
            // formats as 12.5mm, and "12.5" parses back to 0.0125 m.
            Assert.Equal(1000, window.LengthConversion, 9);
            Assert.Equal("mm", window.LengthSymbol);
            Assert.Equal("12.5mm", window.FormatLength(0.0125));
            Assert.True(window.TryParseLength("12.5", out value));
            Assert.Equal(0.0125, value, 9);
            // Angles are held in radians and shown in degrees: PI/2 formats as 90°, and "45"
            // parses to PI/4.
            Assert.Equal(180 / Math.PI, window.AngleConversion, 9);
            Assert.Equal("°", window.AngleSymbol);
            Assert.Equal("90°", window.FormatAngle(Math.PI / 2));
            Assert.True(window.TryParseAngle("45", out value));
            Assert.Equal(Math.PI / 4, value, 9);

            // The units are read again on every call, so a change of the document's units shows at once.
            DocumentUnitHelper.GetDocumentUnits(DocManager.Instance.GetContext(hostDoc)).Units = Numeric.Units.CreateImperial();
            // After the switch to imperial, with one inch being 0.0254 m, 0.0508 m formats as 2in
            // and "3" parses to 0.0762 m.
            Assert.Equal("in", window.LengthSymbol);
            Assert.Equal("2in", window.FormatLength(0.0508));
            Assert.True(window.TryParseLength("3", out value));
            Assert.Equal(0.0762, value, 9);

            hostWindow.Close();
            // Once the host window is closed the wrapper cannot be unwrapped, and the failure
            // names the parameter "this".
            AssertArgument("this", () => window.FormatLength(1));
        }

        [Fact]
        public void WindowWrappersFollowTheWindowById()
        {
            HostWindow hostWindow = NewWindow(NewDocument());
            Window window = Window.Wrap(hostWindow);
            // Wraps of the same host window compare equal with equal hash codes; windows on
            // different documents compare unequal.
            Assert.True(window == Window.Wrap(hostWindow));
            Assert.Equal(window.GetHashCode(), Window.Wrap(hostWindow).GetHashCode());
            Assert.False(window.Equals(Window.Wrap(NewWindow(NewDocument()))));
            Assert.Null(Window.Wrap((OblaLio.UserInterface.IInteractionWindow)null));
            Assert.Same(hostWindow, Window.Unwrap("window", window));

            hostWindow.Close();
            // Equality and hash code hold after closing, but unwrapping then fails under the
            // parameter name "window".
            Assert.True(window == Window.Wrap(hostWindow));
            Assert.Equal(window.GetHashCode(), Window.Wrap(hostWindow).GetHashCode());
            AssertArgument("window", () => Window.Unwrap("window", window));
        }

        [Fact]
        public void ViewProjectionsFollowTheirDocumentedAxes()
        {
            // View space: x to the right of the screen, y to the top, z towards the viewer.
            Assert.Equal(Direction.DirX, ViewProjection.Top * Direction.DirX);
            // Top keeps model x and y as screen right and up.
            Assert.Equal(Direction.DirY, ViewProjection.Top * Direction.DirY);
            // Front shows model x pointing left and model z pointing up.
            Assert.Equal(-Direction.DirX, ViewProjection.Front * Direction.DirX);
            Assert.Equal(Direction.DirY, ViewProjection.Front * Direction.DirZ);
            // Right shows model y pointing right.
            Assert.Equal(Direction.DirX, ViewProjection.Right * Direction.DirY);

            // Isometric: the three unit axes must project to equal on-screen lengths, measured
            // from the x and y components only, to nine decimals.
            Matrix iso = ViewProjection.Isometric;
            Func<Direction, double> screenLength = d => Math.Sqrt(Math.Pow((iso * d).X, 2) + Math.Pow((iso * d).Y, 2));
            Assert.Equal(screenLength(Direction.DirX), screenLength(Direction.DirY), 9);
            Assert.Equal(screenLength(Direction.DirX), screenLength(Direction.DirZ), 9);
        }

        [Fact]
        public void GroupsWrapNamedSelectionsAndMapDimensionTypes()
        {
            HostWindow hostWindow = NewWindow(NewDocument());
            OblaLio.IPart part = (OblaLio.IPart)hostWindow.Object;
            // A named selection holding just the root part is created through the host and wrapped
            // as a group.
            INamedSelection named = NamedSelection.Create(part, "Group1", new OblaLio.IEvaluation[] { part });
            Group group = Group.Wrap(named);
            Assert.Same(named, Group.Unwrap("group", group));
            // The general wrapper recognizes a named selection and returns a Group for it.
            Assert.IsType<Group>(DocObjectGeneral.Wrap((OblaLio.IEvaluation)named));
            AssertRefused(() => { var m = group.Members; });
            AssertRefused(() => { var n = group.Name; });
            AssertRefused(() => group.SetDimensionValue(1));
            double value;
            DimensionType type;
            AssertRefused(() => group.TryGetDimensionValue(out value, out type));

            // Every host dimension type must map to an API DimensionType of the same name.
            foreach (OblaLio.Geometry.DimensionType hostType in Enum.GetValues(typeof(OblaLio.Geometry.DimensionType)))
                Assert.Equal(hostType.ToString(), CallPrivate(typeof(Group), "GetDimensionType", hostType).ToString());
        }
    }
}
