// Stand-in for the CAD application (host): the application object - it holds its windows and add-ins, opens windows on documents, writes binary STL from the bodies' facets (no other format) and answers the licence as unlicensed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using OblaLio.Geometry;
using OblaLio.Modeler;
using OblaLio.TranslatorUtilities;
using OblaLio.UICommands;
using OblaLio.UserInterface;

namespace OblaLio
{
    public partial interface IApplication
    {
        IntPtr MainWindow { get; }
        void BringToFront();
        void ReportStatus(string message, Enum type, Task task);
        bool CheckLicense(string name);
        bool IsLicensedForImport(FileTypes type);
        bool IsLicensedForExport(FileTypes type);
        void RegisterAddIn(object addIn, string assemblyPath, string typeName);
        IInteractionWindow CopyWindow(IInteractionWindow window);
        void CloseWindow(IInteractionWindow window);
        ICollection<IInteractionWindow> OpenDocument(string path, bool strictImport);
        void Export(IDocument document, string path, AcisVersionEnum? kernelVersion);
        IPart ImportPart(string path);
        IComponent InsertComponent(IPart parent, string path, bool strictImport);
        void ReplaceComponent(IComponent component, string path);
        bool TryGetNamedSelectionValue(INamedSelection group, out double value, out DimensionType dimensionType, out DimensionValueType valueType);
        bool SetNamedSelectionValue(INamedSelection group, double value);
        ICollection<StatusInfo> StatusInformation { get; }
        void ClearStatus();
        string OverrideOpenFilterString { get; set; }
        int OverrideOpenFilterIndex { get; set; }
    }

    public static class ApplicationManager
    {
        static readonly OblaLioApplication application = new OblaLioApplication();

        public static IApplication Application
        {
            get { return application; }
        }
    }

    public partial class OblaLioApplication : IApplication
    {
        readonly Dictionary<string, AddInRegistration> addIns = new Dictionary<string, AddInRegistration>();

        internal OblaLioApplication()
        {
        }

        public string StatusMessage { get; private set; }

        public Enum StatusType { get; private set; }

        public Task StatusTask { get; private set; }

        // The main form has no window handle unless something made one.
        public IntPtr MainWindow
        {
            get
            {
                var form = ApplicationHelper.MainForm;
                return form.IsHandleCreated ? form.Handle : IntPtr.Zero;
            }
        }

        public void BringToFront()
        {
            ApplicationHelper.MainForm.BringToFront();
        }

        // The status bar keeps the last message, its kind and the task run when it is clicked.
        public void ReportStatus(string message, Enum type, Task task)
        {
            StatusMessage = message;
            StatusType = type;
            StatusTask = task;
            statusInformation.Add(new StatusInfo(message, type));
            Trace.WriteLine(type + ": " + message);
        }

        public bool CheckLicense(string name)
        {
            return false;
        }

        public bool IsLicensedForImport(FileTypes type)
        {
            return false;
        }

        public bool IsLicensedForExport(FileTypes type)
        {
            return false;
        }

        // Registered add-ins are kept by type name; registering a type again replaces it.
        public void RegisterAddIn(object addIn, string assemblyPath, string typeName)
        {
            if (string.IsNullOrEmpty(assemblyPath))
                throw new ArgumentException("The assembly path is empty.", "assemblyPath");
            if (string.IsNullOrEmpty(typeName))
                throw new ArgumentException("The type name is empty.", "typeName");
            addIns[typeName] = new AddInRegistration(addIn, assemblyPath, typeName);
        }

        // A second window on the same object, with the same view; it becomes the active window.
        public IInteractionWindow CopyWindow(IInteractionWindow window)
        {
            if (window == null)
                throw new ArgumentNullException("window");
            GraphicsWindow copy = GraphicsWindow.Create(window.Document, window.Object);
            copy.ActiveView.SetViewProjection(window.ActiveView.Projection, false, false);
            InteractionWindow.ActiveWindow = copy;
            return copy;
        }

        // Closing the last window of a document closes the document.
        public void CloseWindow(IInteractionWindow window)
        {
            GraphicsWindow graphicsWindow = window as GraphicsWindow;
            if (graphicsWindow == null)
                throw new ArgumentException("The window is not a window of this application.", "window");
            graphicsWindow.Close();
            if (InteractionWindow.GetDocumentWindows(window.Document).Count == 0)
                DocManager.Instance.CloseDocument(window.Document);
        }

        // A document that is already open is shown again; the stand-in reads no files.
        public ICollection<IInteractionWindow> OpenDocument(string path, bool strictImport)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("The path is empty.", "path");
            IDocument document = DocManager.Instance.GetDocument(path);
            if (document == null)
                throw new NotSupportedException("The stand-in application has no file reader, so it cannot open " + path + ".");
            ICollection<IInteractionWindow> windows = InteractionWindow.GetDocumentWindows(document);
            if (windows.Count == 0)
                windows = new IInteractionWindow[] { GraphicsWindow.Create(document, Design.GetDesign(DocManager.Instance.GetContext(document)).RootPart) };
            foreach (IInteractionWindow window in windows)
            {
                InteractionWindow.ActiveWindow = window;
                break;
            }
            return windows;
        }

        public void Export(IDocument document, string path, AcisVersionEnum? kernelVersion)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            if (path == null || !path.EndsWith(".stl", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("The stand-in application has no translator, so it cannot write " + path + ".");
            IEvalContext context = DocManager.Instance.GetContext(document);
            var triangles = new List<Point3D[]>();
            AddFacets(Design.GetDesign(context).RootPart, Matrix.Identity, triangles);
            double factor = DocumentUnitHelper.GetDocumentUnits(context).Units.LengthFactor;
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(new byte[80]);
                writer.Write((uint)triangles.Count);
                foreach (Point3D[] t in triangles)
                {
                    Vector normal = Vector.Cross(t[1] - t[0], t[2] - t[0]).Direction.UnitVector;
                    writer.Write((float)normal.X);
                    writer.Write((float)normal.Y);
                    writer.Write((float)normal.Z);
                    foreach (Point3D p in t)
                    {
                        writer.Write((float)(p.X * factor));
                        writer.Write((float)(p.Y * factor));
                        writer.Write((float)(p.Z * factor));
                    }
                    writer.Write((ushort)0);
                }
            }
        }

        // The facets of a part's design bodies, at the user's STL tessellation, and those of its
        // components' parts placed by the components' transforms.
        static void AddFacets(IPart part, Matrix trans, List<Point3D[]> triangles)
        {
            foreach (INominalBody body in part.Bodies)
            {
                foreach (IFaceRendering rendering in body.Form.Body.GetFacetRendering(null, UserSettings.Default.StlTessellation).FaceRendering.Values)
                {
                    foreach (IFacetStrip strip in rendering.FacetStrips)
                    {
                        foreach (Facet facet in strip.GetFacets(FacetStripType.RightHanded))
                            triangles.Add(new[] { trans * rendering.Vertices[facet.Vertex0].Position, trans * rendering.Vertices[facet.Vertex1].Position, trans * rendering.Vertices[facet.Vertex2].Position });
                    }
                }
            }
            foreach (IComponent component in part.Components)
            {
                var placed = component as ITransformInstance;
                if (placed != null && component.Source != null)
                    AddFacets(component.Source, trans * placed.Transform, triangles);
            }
        }

        public IPart ImportPart(string path)
        {
            throw new NotSupportedException("The stand-in application has no file reader, so it cannot import " + path + ".");
        }

        public IComponent InsertComponent(IPart parent, string path, bool strictImport)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            throw new NotSupportedException("The stand-in application has no file reader, so it cannot insert " + path + ".");
        }

        public void ReplaceComponent(IComponent component, string path)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            throw new NotSupportedException("The stand-in application has no file reader, so it cannot read " + path + ".");
        }

        // Groups hold members only; none drives a dimension.
        public bool TryGetNamedSelectionValue(INamedSelection group, out double value, out DimensionType dimensionType, out DimensionValueType valueType)
        {
            if (group == null)
                throw new ArgumentNullException("group");
            value = 0;
            dimensionType = default(DimensionType);
            valueType = default(DimensionValueType);
            return false;
        }

        public bool SetNamedSelectionValue(INamedSelection group, double value)
        {
            if (group == null)
                throw new ArgumentNullException("group");
            return false;
        }
    }

    public class AddInRegistration
    {
        public AddInRegistration(object addIn, string assemblyPath, string typeName)
        {
            AddIn = addIn;
            AssemblyPath = assemblyPath;
            TypeName = typeName;
        }

        public object AddIn { get; private set; }

        public string AssemblyPath { get; private set; }

        public string TypeName { get; private set; }
    }

    // The commands the application itself provides.
    static class BuiltInCommands
    {
        internal static void Register(UICommandManager manager)
        {
            UICommand newCommand = new UICommand("New", "New");
            newCommand.Hint = "Create a new document.";
            newCommand.Execute += delegate { NewDocument(); };
            manager.AddUICommand(newCommand);
        }

        // A new document, shown in a new window that becomes the active one.
        static void NewDocument()
        {
            IDocument document = DocManager.Instance.CreateDocument();
            IPart mainPart = Design.GetDesign(DocManager.Instance.GetContext(document)).RootPart;
            InteractionWindow.ActiveWindow = GraphicsWindow.Create(document, mainPart);
        }
    }
}
