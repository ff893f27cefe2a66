using System;
using System.Collections.Generic;
using OblaLio.Api.V4.Extensions;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Numeric;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Represents a document created in OblaLio. Documents are a combination of model, drawing and scene.
    /// </summary>
    /// <remarks>
    /// <para>Use <see cref="Window.Document"/> or <see cref="OblaLio.Api.V4.Extensions.IDocObjectExtension.GetDocument"/> extension method to access the document.</para>
    /// <para>Use <c>Resolve</c> method to resolve <see cref="Moniker{TDocObject}"/> objects to <see cref="IDocObject"/> instances and <c>ResolveSurvivors</c> method to resolve collection of
    ///  <see cref="Moniker{TDocObject}"/> objects to a collection of <see cref="IDocObject"/> instances.</para>
    /// </remarks>
    [Serializable]
    public class Document : IEquatable<Document>, IHasUnits
    {
        /// <summary>
        /// All members delegate to this inner wrapper, so equality and hashing of two Document
        /// objects follow the inner wrapper, not the Document reference.
        /// </summary>
        private readonly InnerDocument innerWrapper;

        private Document(InnerDocument innerWrapper)
        {
            this.innerWrapper = innerWrapper;
        }

        private InnerDocument InnerWrapper
        {
            get { return innerWrapper; }
        }

        /// <summary>
        /// Returns null when the inner wrapper cannot be created, for example for a null subject,
        /// so callers and event forwarders may pass on a null Document.
        /// </summary>
        internal static Document Wrap(IDocument subject)
        {
            InnerDocument inner = InnerDocument.Wrap(subject);
            if (inner == null)
                return null;
            return new Document(inner);
        }

        internal static ICollection<Document> Wrap(ICollection<IDocument> subjects)
        {
            return subjects.ConvertAll(Wrap);
        }

        internal static IList<Document> Wrap(IList<IDocument> subjects)
        {
            return subjects.ConvertAll(Wrap);
        }

        /// <summary>
        /// A null Document maps to a null inner wrapper, so InnerDocument.Unwrap returns null.
        /// </summary>
        internal static IDocument Unwrap(string argName, Document wrapper)
        {
            return InnerDocument.Unwrap(argName, ReferenceEquals(wrapper, null) ? null : wrapper.InnerWrapper);
        }

        internal static ICollection<IDocument> Unwrap(string argName, ICollection<Document> wrappers)
        {
            return wrappers.ConvertAll(wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<IDocument> Unwrap(string argName, IList<Document> wrappers)
        {
            return wrappers.ConvertAll(wrapper => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Occurs whenever a document is created.
        /// </summary>
        public static event EventHandler<SubjectEventArgs<Document>> DocumentAdded
        {
            // Each add or remove builds a new shim; removal still works because shims compare
            // equal when they wrap the same delegate.
            add { SingleCall.Add_DocumentAdded(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
            remove { SingleCall.Remove_DocumentAdded(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
        }

        /// <summary>
        /// Occurs whenever a document is closed.
        /// </summary>
        public static event EventHandler<SubjectEventArgs<Document>> DocumentRemoved
        {
            add { SingleCall.Add_DocumentRemoved(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
            remove { SingleCall.Remove_DocumentRemoved(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
        }

        /// <summary>
        /// The <see cref="Closed"/> event occurs when the document is closed.
        /// </summary>
        public event EventHandler<EventArgs> Closed
        {
            // Closed is tracked per document in a shared table keyed by the raw subject, unlike
            // the static DocumentAdded, DocumentRemoved and DocumentCompleted events.
            add { InnerWrapper.Add_Closed(new EventHandlerShim<EventArgs>(value)); }
            remove { InnerWrapper.Remove_Closed(new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Occurs whenever a document has been completely loaded.
        /// </summary>
        public static event EventHandler<SubjectEventArgs<Document>> DocumentCompleted
        {
            add { SingleCall.Add_DocumentCompleted(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
            remove { SingleCall.Remove_DocumentCompleted(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
        }

        /// <inheritdoc />
        public static bool operator ==(Document a, Document b)
        {
            bool nullA = ReferenceEquals(a, null);
            bool nullB = ReferenceEquals(b, null);
            if (nullA && nullB)
                return true;
            if (nullA || nullB)
                return false;
            // Two Document objects are equal when their inner wrappers compare equal, so distinct
            // wrappers for one document still match.
            return a.InnerWrapper == b.InnerWrapper;
        }

        /// <inheritdoc />
        public static bool operator !=(Document a, Document b)
        {
            return !(a == b);
        }

        /// <inheritdoc />
        public bool Equals(Document other)
        {
            return this == other;
        }

        /// <inheritdoc />
        public override bool Equals(object other)
        {
            // A non-Document argument becomes null here, and comparing null with this non-null
            // instance gives false.
            return this == (other as Document);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Must stay consistent with operator ==, which also compares by the inner wrapper.
            return InnerWrapper.GetHashCode();
        }

        /// <summary>
        /// A new instance is created on every access; the state it uses lives only in static
        /// forwarder fields, so nothing is lost between calls.
        /// </summary>
        private static DocumentSingleCall SingleCall
        {
            get { return new DocumentSingleCall(); }
        }

        /// <summary>
        /// Resolves the specified <see cref="Moniker{TDocObject}" />.
        /// </summary>
        /// <typeparam name="TDocObject">The type of the document object.</typeparam>
        /// <param name="moniker">The moniker.</param>
        /// <returns>The resolved <see cref="IDocObject" />.</returns>
        internal TDocObject Resolve<TDocObject>(Moniker<TDocObject> moniker)
            where TDocObject : class,IDocObject
        {
            return InnerWrapper.Resolve(moniker);
        }

        /// <summary>
        /// Resolves the survivors specified by the <see cref="Moniker{TDocObject}" />.
        /// </summary>
        /// <typeparam name="TDocObject">The type of the document object.</typeparam>
        /// <param name="moniker">The moniker.</param>
        /// <returns>The resolved <see cref="IEvaluation" />.</returns>
        internal ICollection<TDocObject> ResolveSurvivors<TDocObject>(Moniker<TDocObject> moniker)
            where TDocObject : class,IDocObject
        {
            return InnerWrapper.ResolveSurvivors(moniker);
        }

        /// <summary>
        /// Creates a new document in OblaLio
        /// </summary>
        /// <returns>The newly created <see cref="Window"/> object associated with document. </returns>
        public static Window Create()
        {
            return SingleCall.Create();
        }

        /// <summary>
        /// Opens the document using the specified path.
        /// </summary>
        /// <param name="path">The path of the document to open.</param>
        /// <param name="strictImport">if set to <c>true</c> [strict import].</param>
        /// <returns>The collection of <see cref="Window"/> objects associated with document.</returns>
        public static ICollection<Window> Open(string path, bool strictImport)
        {
            return SingleCall.Open(path, strictImport);
        }

        /// <summary>
        /// Saves the changes made to document.
        /// </summary>
        public void Save()
        {
            InnerWrapper.Save();
        }

        /// <summary>
        /// Saves the changes made to document using specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        public void SaveAs(string path)
        {
            InnerWrapper.SaveAs(path);
        }

        /// <summary>
        /// Export the document to a different format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="path">The path.</param>
        /// <param name="acisTextVersion">If the <paramref name="format"/> is <see cref="DocumentExportFormat.AcisText"/> this defines the ACIS version of the resulting file.</param>
        public void Export(DocumentExportFormat format, string path, AcisVersion? acisTextVersion)
        {
            InnerWrapper.Export(format, path, acisTextVersion);
        }

        /// <summary>
        /// Gets a value indicating whether document is modified.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if document is modified; otherwise, <c>false</c>.
        /// </value>
        public bool IsModified
        {
            get
            {
                return InnerWrapper.IsModified;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the document is complete.
        /// </summary>
        /// <value><c>true</c> if document is complete; otherwise, <c>false</c>.</value>
        public bool IsComplete
        {
            get
            {
                return InnerWrapper.IsComplete;
            }
        }

        /// <summary>
        /// Gets or sets the document path.
        /// </summary>
        /// <value>The document path.</value>
        /// <exception cref="T:System.ArgumentException">Another document is already loaded with the specified path, or <paramref name="value"/> has an incorrect extension.
        /// </exception>
        public string Path
        {
            get { return InnerWrapper.Path; }
            set { InnerWrapper.Path = value; }
        }

        /// <summary>
        /// If a document is already loaded or in the process of loading from the specified path
        /// the document is returned.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The document that is loaded or loading from the specified path, otherwise null.</returns>
        public static Document GetDocument(string path)
        {
            return SingleCall.GetDocument(path);
        }

        /// <summary>
        /// Gets the parts in the document.
        /// </summary>
        /// <value>The collection of parts in the document.</value>
        public ICollection<Part> Parts
        {
            get { return InnerWrapper.Parts; }
        }

        /// <summary>
        /// Gets the main part in the document.
        /// </summary>
        /// <value>The main part in the document.</value>
        public Part MainPart
        {
            get { return InnerWrapper.MainPart; }
        }

        /// <summary>
        /// Gets the drawing sheets in the document.
        /// </summary>
        /// <value>The collection of drawing sheets in the document.</value>
        public ICollection<DrawingSheet> DrawingSheets
        {
            get { return InnerWrapper.DrawingSheets; }
        }

        /// <summary>
        /// Gets the layers in the document.
        /// </summary>
        /// <value>The collection of layers in the document.</value>
        public ICollection<Layer> Layers
        {
            get { return InnerWrapper.Layers; }
        }

        /// <summary>
        /// Gets the layer by name.
        /// </summary>
        /// <param name="name">The name of the layer.</param>
        /// <returns>The corresponding layer if exists, otherwise null.</returns>
        public Layer GetLayer(string name)
        {
            return InnerWrapper.GetLayer(name);
        }

        /// <summary>
        /// Gets the default layer in the document.
        /// </summary>
        /// <value>The default layer in the document.</value>
        public Layer DefaultLayer
        {
            get { return InnerWrapper.DefaultLayer; }
        }

        /// <summary>
        /// Gets the core properties of the document.
        /// </summary>
        /// <value>The object containing all the core properties of the document.</value>
        public CoreProperties CoreProperties
        {
            get
            {
                return InnerWrapper.CoreProperties;
            }
        }

        /// <summary>
        /// Gets the custom properties of the document.
        /// </summary>
        /// <value>The dictionary containing all the custom properties of the document.</value>
        public CustomPropertyDictionary CustomProperties
        {
            get
            {
                return InnerWrapper.CustomProperties;
            }
        }

        /// <summary>
        /// Gets the materials in the document.
        /// </summary>
        /// <value>The dictionary containing all the materials in the document.</value>
        public MaterialDictionary Materials
        {
            get
            {
                return InnerWrapper.Materials;
            }
        }

        /// <summary>
        /// Deletes the objects.
        /// </summary>
        /// <param name="objects">The objects.</param>
        public static void DeleteObjects(ICollection<DocObject> objects)
        {
            SingleCall.DeleteObjects(objects);
        }

        /// <summary>
        /// Gets or sets the units system used by the document.
        /// </summary>
        /// <value>The system of units used by the document.</value>
        public UnitsSystem UnitsSystem
        {
            get { return InnerWrapper.UnitsSystem; }
            set { InnerWrapper.UnitsSystem = value; }
        }

        /// <summary>
        /// Gets or sets the grid settings for the document.
        /// </summary>
        /// <value>The settings for the grid.</value>
        public GridSettings GridSettings
        {
            get { return InnerWrapper.GridSettings; }
            set { InnerWrapper.GridSettings = value; }
        }

        /// <summary>
        /// Gets the units systems of the document.
        /// </summary>
        /// <value>The metric and imperial units of the document, and which of them is active.</value>
        public DocumentUnitSettings Units
        {
            get { return InnerWrapper.Units; }
        }
    }

    /// <summary>
    /// Handles the static operations of the API; event subscriptions are kept in static forwarders
    /// so they outlive each short-lived instance.
    /// </summary>
    internal class DocumentSingleCall : RemoteObject
    {
        public void Add_DocumentAdded(EventHandlerShim<SubjectEventArgs<Document>> handler)
        {
            documentAddedForwarder.AddShim(handler);
        }

        public void Remove_DocumentAdded(EventHandlerShim<SubjectEventArgs<Document>> handler)
        {
            documentAddedForwarder.RemoveShim(handler);
        }

        public void Add_DocumentRemoved(EventHandlerShim<SubjectEventArgs<Document>> handler)
        {
            documentRemovedForwarder.AddShim(handler);
        }

        public void Remove_DocumentRemoved(EventHandlerShim<SubjectEventArgs<Document>> handler)
        {
            documentRemovedForwarder.RemoveShim(handler);
        }

        /// <summary>
        /// Static so that handlers added through one DocumentSingleCall instance can be removed
        /// through another.
        /// </summary>
        private static readonly DocumentAddedForwarder documentAddedForwarder = new DocumentAddedForwarder();
        private static readonly DocumentRemovedForwarder documentRemovedForwarder = new DocumentRemovedForwarder();
        private static readonly DocumentCompletedForwarder documentCompletedForwarder = new DocumentCompletedForwarder();

        private class DocumentAddedForwarder : EventForwarder<IDocument, SubjectEventArgs<Document>>
        {
            protected override void AddHandler()
            {
                DocManager.DocumentAdded += HandleEvent;
            }

            protected override void RemoveHandler()
            {
                DocManager.DocumentAdded -= HandleEvent;
            }

            private void HandleEvent(object sender, OblaLio.SubjectEventArgs<IDocument> e)
            {
                // The raised Document is rebuilt from the raw subject on every event, and the
                // sender is the Document type because the event is static.
                ExecuteReleasingMainThread(() => ForwardEvent(typeof(Document), new SubjectEventArgs<Document>(Document.Wrap(e.Subject))));
            }
        }

        private class DocumentRemovedForwarder : EventForwarder<IDocument, SubjectEventArgs<Document>>
        {
            protected override void AddHandler()
            {
                DocManager.DocumentRemoved += HandleEvent;
            }

            protected override void RemoveHandler()
            {
                DocManager.DocumentRemoved -= HandleEvent;
            }

            private void HandleEvent(object sender, OblaLio.SubjectEventArgs<IDocument> e)
            {
                // By the time this runs the document is closing, yet the wrapper is still built
                // from the raw subject so subscribers can compare it with Documents they hold.
                ExecuteReleasingMainThread(() => ForwardEvent(typeof(Document), new SubjectEventArgs<Document>(Document.Wrap(e.Subject))));
            }
        }

        public void Add_DocumentCompleted(EventHandlerShim<SubjectEventArgs<Document>> handler)
        {
            documentCompletedForwarder.AddShim(handler);
        }

        public void Remove_DocumentCompleted(EventHandlerShim<SubjectEventArgs<Document>> handler)
        {
            documentCompletedForwarder.RemoveShim(handler);
        }

        private class DocumentCompletedForwarder : EventForwarder<IDocument, SubjectEventArgs<Document>>
        {
            protected override void AddHandler()
            {
                // Unlike the added and removed forwarders, this one listens to the core document
                // type's static event, not to DocManager.
                OblaLio.Document.DocumentCompleted += HandleEvent;
            }

            protected override void RemoveHandler()
            {
                OblaLio.Document.DocumentCompleted -= HandleEvent;
            }

            private void HandleEvent(object sender, OblaLio.SubjectEventArgs<IDocument> e)
            {
                ExecuteReleasingMainThread(() => ForwardEvent(typeof(Document), new SubjectEventArgs<Document>(Document.Wrap(e.Subject))));
            }
        }

        public Window Create()
        {
            // Creates the document by running the "New" command on the main thread and returns
            // whichever window is then active.
            return Result(Access.Write, UseThread.Main, () =>
            {
                Command.Execute("New");//NON-NLS
                return Window.ActiveWindow;
            });
        }

        public ICollection<Window> Open(string path, bool strictImport)
        {
            // Path validation and the import licence check run before any write access is taken.
            Argument.PathIsValid("path", path);//NON-NLS
            License.CheckLicenseToImport(path);
            ICollection<Window> result = Result(Access.Write, UseThread.Main,
                () =>
                {
                    ICollection<UserInterface.IInteractionWindow> windows = ApplicationManager.Application.OpenDocument(path, strictImport);
                    return Window.Wrap(windows);
                });

            // Waits for background loading outside the write block, so the returned windows belong
            // to documents that have finished loading.
            BackgroundLoading.WaitForCompleted();

            return result;
        }

        public Document GetDocument(string path)
        {
            Argument.PathIsValid("path", path);//NON-NLS
            // Returns null when no document is loaded or loading from that path.
            return Result(Access.Read, UseThread.Any, () => Document.Wrap(DocManager.Instance.GetDocument(path)));
        }

        public void DeleteObjects(ICollection<DocObject> objects)
        {
            // Deletion runs as a command against the active window, whichever document the objects
            // belong to.
            Execute(Access.Write, UseThread.Main, () => Commands.DeleteObjectsCommand.Execute(UserInterface.InteractionWindow.ActiveWindow, DocObject.Unwrap("objects", objects)));//NON-NLS
        }
    }

    internal class InnerDocument : Base,IHasUnits
    {
        public void Add_Closed(EventHandlerShim<EventArgs> handler)
        {
            closedTable.AddShim(Subject, handler);
        }

        public void Remove_Closed(EventHandlerShim<EventArgs> handler)
        {
            closedTable.RemoveShim(Subject, handler);
        }

        private static readonly EventForwarderTable<IDocument, EventArgs, ClosedForwarder> closedTable = new EventForwarderTable<IDocument, EventArgs, ClosedForwarder>();

        private class ClosedForwarder : EventForwarder<IDocument, EventArgs>
        {
            protected override void AddHandler()
            {
                DocManager.DocumentRemoved += HandleEvent;
            }

            protected override void RemoveHandler()
            {
                DocManager.DocumentRemoved -= HandleEvent;
            }

            private void HandleEvent(object sender, OblaLio.SubjectEventArgs<IDocument> e)
            {
                // One DocManager subscription per document; only the removal of this forwarder's
                // own subject is forwarded as Closed.
                if (ReferenceEquals(e.Subject, Subject))
                    ExecuteReleasingMainThread(() => ForwardEvent(Document.Wrap(Subject), EventArgs.Empty));
            }
        }

        internal InnerDocument(IDocument subject)
            : base(subject)
        {
        }

        private IDocument RawSubject
        {
            get { return (IDocument)base.RawSubject; }
        }

        /// <summary>
        /// Gives the raw core document for use inside delegates that run on other threads.
        /// </summary>
        private IDocument Subject
        {
            get { return InnerDocument.Unwrap("this", this); }
        }

        public static InnerDocument Wrap(IDocument subject)
        {
            return (InnerDocument)CreateWrapper(subject);
        }

        public static ICollection<InnerDocument> Wrap(ICollection<IDocument> subjects)
        {
            return subjects.ConvertAll(Wrap);
        }

        public static IList<InnerDocument> Wrap(IList<IDocument> subjects)
        {
            return subjects.ConvertAll(Wrap);
        }

        /// <summary>
        /// Null-tolerant, so a null wrapper maps to a null subject; argName is not used.
        /// </summary>
        public static IDocument Unwrap(string argName, InnerDocument wrapper)
        {
            if (wrapper == null)
                return null;
            return wrapper.RawSubject;
        }

        public static ICollection<IDocument> Unwrap(string argName, ICollection<InnerDocument> wrappers)
        {
            return wrappers.ConvertAll(wrapper => Unwrap(argName, wrapper));
        }

        public static IList<IDocument> Unwrap(string argName, IList<InnerDocument> wrappers)
        {
            return wrappers.ConvertAll(wrapper => Unwrap(argName, wrapper));
        }

        [Extension(typeof(IDocument))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new InnerDocument((IDocument)subject);
            }
        }

        private IEvalContext Context
        {
            // Looked up again on every access rather than cached.
            get { return DocManager.Instance.GetContext(Subject); }
        }

        /// <summary>
        /// Resolves the specified <see cref="Moniker{TDocObject}" />.
        /// </summary>
        /// <typeparam name="TDocObject">The type of the document object.</typeparam>
        /// <param name="moniker">The moniker.</param>
        /// <returns>The resolved <see cref="IDocObject" />.</returns>
        public TDocObject Resolve<TDocObject>(Moniker<TDocObject> moniker)
            where TDocObject : class,IDocObject
        {
            IMoniker subject = Moniker<TDocObject>.Unwrap("this", moniker); //NON-NLS
            // A null moniker gives null without taking read access.
            if (subject == null)
                return null;
            return Result(Access.Read, UseThread.Any, () =>
            {
                IEvalContext context = DocManager.Instance.GetContext(Unwrap("doc", this));
                // Returns null when the resolved object is not a TDocObject.
                return DocObjectGeneral.Wrap(subject.Resolve(context)) as TDocObject;
            });
        }

        /// <summary>
        /// Resolves the survivors specified by the <see cref="Moniker{TDocObject}" />.
        /// </summary>
        /// <typeparam name="TDocObject">The type of the document object.</typeparam>
        /// <param name="moniker">The moniker.</param>
        /// <returns>The resolved <see cref="IEvaluation" />.</returns>
        public ICollection<TDocObject> ResolveSurvivors<TDocObject>(Moniker<TDocObject> moniker)
            where TDocObject : class,IDocObject
        {
            IMoniker subject = Moniker<TDocObject>.Unwrap("this", moniker); //NON-NLS
            if (subject == null)
                return null;
            return Result(Access.Read, UseThread.Any, () =>
            {
                IEvalContext context = DocManager.Instance.GetContext(Unwrap("doc", this));
                LazyList<TDocObject> wrappers = new LazyList<TDocObject>();
                foreach (IEvaluation eval in subject.ResolveSurvivors(context))
                {
                    // Survivors of another type are skipped, so the result may have fewer items
                    // than the evaluations, or none.
                    TDocObject wrapper = DocObjectGeneral.Wrap(eval) as TDocObject;
                    if (wrapper != null)
                        wrappers.Add(wrapper);
                }
                return wrappers.List;
            });
        }

        /// <summary>
        /// Saves the changes made to document.
        /// </summary>
        public void Save()
        {
            // The licence is checked before the command runs so that an unlicensed call does
            // nothing.
            License.CheckLicenseToSave();
            Execute(Access.Write, UseThread.Main, () =>
            {
                Document thisDoc = Document.Wrap(Subject);
                // The "Save" command acts on the active window, so a window of this document is
                // activated first; it assumes the document has at least one window.
                if (Window.ActiveWindow.Document != thisDoc)
                    Window.ActiveWindow = Window.GetWindows(thisDoc).GetFirstMember();
                // Displays are refreshed before saving, on the main thread.
                UserInterface.GraphicsSceneContext.UpdateDisplays();
                Command.Execute("Save");
            });
        }

        /// <summary>
        /// Saves the changes made to document using specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        public void SaveAs(string path)
        {
            Argument.PathIsValid("path", path);//NON-NLS
            License.CheckLicenseToSave();
            // Setting the path first means a conflicting or invalid extension throws before
            // anything is saved.
            Path = path;
            Save();
        }

        public void Export(DocumentExportFormat format, string path, AcisVersion? acisTextVersion)
        {
            Argument.PathIsValid("path", path);//NON-NLS
            Execute(Access.Write, UseThread.Main, () =>
            {
                // The extension is forced to match the format, so "out.txt" exported as Step
                // becomes "out.stp"; the licence check sees that final path.
                path = System.IO.Path.ChangeExtension(path, GetFileExtension(format)); //NON-NLS
                License.CheckLicenseToExport(path);
                ApplicationManager.Application.Export(Subject, path, GetInternalAcisVersion(acisTextVersion));
            });
        }

        private static AcisVersionEnum? GetInternalAcisVersion(AcisVersion? version)
        {
            // No version given means the exporter chooses its own default.
            if (version == null)
                return null;
            switch (version.Value)
            {
                case AcisVersion.V15:
                    return AcisVersionEnum.V15;
                case AcisVersion.V16:
                    return AcisVersionEnum.V16;
                case AcisVersion.V17:
                    return AcisVersionEnum.V17;
                case AcisVersion.V18:
                    return AcisVersionEnum.V18;
                case AcisVersion.V7:
                    return AcisVersionEnum.V7;
                // Any value not mapped above falls back to V18.
                default:
                    return AcisVersionEnum.V18;
            }
        }

        private static string GetFileExtension(DocumentExportFormat format)
        {
            switch (format)
            {
                case DocumentExportFormat.CatiaV5Part:
                    return ".CATPart";//NON-NLS
                case DocumentExportFormat.CatiaV5Assembly:
                    return ".CATProduct";//NON-NLS
                case DocumentExportFormat.Iges:
                    return ".igs";//NON-NLS
                case DocumentExportFormat.Step:
                    return ".stp";//NON-NLS
                case DocumentExportFormat.Vda:
                    return ".vda";//NON-NLS
                case DocumentExportFormat.JtOpen:
                    return ".jt";//NON-NLS
                case DocumentExportFormat.ParasolidText:
                    return ".x_t";//NON-NLS
                case DocumentExportFormat.ParasolidBinary:
                    return ".x_b";//NON-NLS
                case DocumentExportFormat.AcisText:
                    return ".sat";//NON-NLS
                case DocumentExportFormat.AcisBinary:
                    return ".sab";//NON-NLS
                case DocumentExportFormat.Rhino:
                    return ".3dm";//NON-NLS
                // Unknown formats keep the native OblaLio extension.
                default:
                    return OblaLio.TranslatorUtilities.FileExtensions.OblaLio;
            }
        }

        /// <summary>
        /// Gets a value indicating whether document is modified.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if document is modified; otherwise, <c>false</c>.
        /// </value>
        public bool IsModified
        {
            // Property reads take read access on any thread; the setters below take write access.
            get { return Result(Access.Read, UseThread.Any, () => Subject.IsModified); }
        }

        /// <summary>
        /// Gets a value indicating whether the document is complete.
        /// </summary>
        /// <value><c>true</c> if document is complete; otherwise, <c>false</c>.</value>
        public bool IsComplete
        {
            get { return Result(Access.Read, UseThread.Any, () => Subject.IsComplete); }
        }

        /// <summary>
        /// Gets or sets the document path.
        /// </summary>
        /// <value>The document path.</value>
        /// <exception cref="T:System.ArgumentException">Another document is already loaded with the specified path, or <paramref name="value"/> has an incorrect extension.
        /// </exception>
        public string Path
        {
            get { return Result(Access.Read, UseThread.Any, () => DocManager.Instance.GetDocumentPath(Subject)); }
            set
            {
                Argument.PathIsValid("value", value);//NON-NLS
                Execute(Access.Write, UseThread.Any, () =>
                {
                    string path = value;
                    // "part" becomes "part" plus the OblaLio extension, while "part.txt" is
                    // rejected.
                    if (!System.IO.Path.HasExtension(path))
                        path += FileName.OblaLioFileExtension;
                    else if (!FileName.IsOblaLioFile(path))
                        throw new ArgumentException("The file extension is not correct for a OblaLio file.");
                    IDocument doc = Subject;
                    IDocument docWithPath = DocManager.Instance.GetDocument(path);
                    // Setting a document's current path again does nothing and raises no error.
                    if (docWithPath == doc)
                        return;
                    if (docWithPath != null)
                        throw new ArgumentException("Another document is already loaded with the specified path.");
                    DocManager.Instance.SetDocumentPath(doc, path);
                });
            }
        }

        /// <summary>
        /// Gets the parts in the document.
        /// </summary>
        /// <value>The collection of parts in the document.</value>
        public ICollection<Part> Parts
        {
            get
            {
                return Result(Access.Read, UseThread.Any,
                              () =>
                              {
                                  IDesign design = Design.GetDesign(Context);

                                  // Redline parts are left out of the collection.
                                  return Part.Wrap(design.Parts.Filter(part => !(part is IRedlinePart)));
                              });
            }
        }

        /// <summary>
        /// Gets the main part in the document.
        /// </summary>
        /// <value>The main part in the document.</value>
        public Part MainPart
        {
            get
            {
                return Result(Access.Read, UseThread.Any,
                              () =>
                              {
                                  IDesign design = Design.GetDesign(Context);
                                  // A redline design has no main part, so null is returned.
                                  if (design is IRedlineDesign)
                                      return null;
                                  return Part.Wrap(design.RootPart);
                              });
            }
        }

        /// <summary>
        /// Gets the drawing sheets in the document.
        /// </summary>
        /// <value>The collection of drawing sheets in the document.</value>
        public ICollection<DrawingSheet> DrawingSheets
        {
            get
            {
                return Result(Access.Read, UseThread.Any,
                              () =>
                              {
                                  LazyList<DrawingSheet> sheets = new LazyList<DrawingSheet>();
                                  // Sheets of all drawings are put together into one flat list in
                                  // the order the drawings and sheets are listed.
                                  foreach (OblaLio.Drawing.IDrawing drawing in ((IEvaluation)Design.GetDesign(Context)).GetChildren<OblaLio.Drawing.IDrawing>())
                                  {
                                      foreach (OblaLio.Drawing.IDrawingSheet sheet in drawing.Sheets)
                                      {
                                          sheets.Add(DrawingSheet.Wrap(sheet));
                                      }
                                  }
                                  return sheets.List;
                              });
            }
        }

        /// <summary>
        /// Gets the layers in the document.
        /// </summary>
        /// <value>The collection of layers in the document.</value>
        public ICollection<Layer> Layers
        {
            get
            {
                return Result(Access.Read, UseThread.Any, () =>
                {
                    IPresentation presentation = Presentation.GetPresentation(Context);
                    return Layer.Wrap(presentation.Layers);
                });
            }
        }

        /// <summary>
        /// Gets the layer by name.
        /// </summary>
        /// <param name="name">The name of the layer.</param>
        /// <returns>The corresponding layer if exists, otherwise null.</returns>
        public Layer GetLayer(string name)
        {
            // An empty name is rejected before the search; names are compared with ordinal ==, so
            // case matters.
            Argument.StringIsNotEmpty("name", name); //NON-NLS
            return Result(Access.Read, UseThread.Any, () =>
            {
                IPresentation presentation = Presentation.GetPresentation(Context);
                foreach (OblaLio.ILayer layer in presentation.Layers)
                {
                    // The first layer whose name matches is returned.
                    if (layer.Name == name)
                        return Layer.Wrap(layer);
                }
                return null;
            });
        }

        /// <summary>
        /// Gets the default layer in the document.
        /// </summary>
        /// <value>The default layer in the document.</value>
        public Layer DefaultLayer
        {
            get
            {
                return Result(Access.Read, UseThread.Any, () =>
                {
                    IPresentation presentation = Presentation.GetPresentation(Context);
                    return Layer.Wrap(presentation.DefaultLayer);
                });
            }
        }

        /// <summary>
        /// Gets the core properties of the document.
        /// </summary>
        /// <value>The object containing all the core properties of the document.</value>
        public CoreProperties CoreProperties
        {
            // Builds a new view on every access without taking access or switching thread here.
            get { return new CoreProperties(Subject); }
        }

        /// <summary>
        /// Gets the units systems of the document.
        /// </summary>
        public DocumentUnitSettings Units
        {
            get { return new DocumentUnitSettings(Subject); }
        }

        /// <summary>
        /// Gets the custom properties of the document.
        /// </summary>
        /// <value>The dictionary containing all the custom properties of the document.</value>
        public CustomPropertyDictionary CustomProperties
        {
            get { return new CustomPropertyDictionary(Subject); }
        }

        /// <summary>
        /// Gets the materials in the document.
        /// </summary>
        /// <value>The dictionary containing all the materials in the document.</value>
        public MaterialDictionary Materials
        {
            get
            {
                // Reads settings under read access, like the other getters.
                return Result(Access.Read, UseThread.Any, () =>
                {
                    IDocumentSettings settings = DocumentSettings.GetDocumentSettings(Context);
                    return new MaterialDictionary(settings);
                });
            }
        }

        /// <summary>
        /// Gets or sets the units system used by the document.
        /// </summary>
        /// <value>The system of units used by the document.</value>
        public UnitsSystem UnitsSystem
        {
            get
            {
                return Result(Access.Read, UseThread.Any, () =>
                {
                    IDocumentUnits documentUnits = DocumentUnitHelper.GetDocumentUnits(Context);
                    // Any unit set that is not metric is reported as Imperial.
                    return !documentUnits.Units.IsMetric ? UnitsSystem.Imperial : UnitsSystem.Metric;
                });
            }
            set
            {
                // Assigning the current system does nothing and runs no command.
                if (value == UnitsSystem)
                    return;
                Execute(Access.Write, UseThread.Main, () =>
                {
                    IEvalContext context = Context;
                    IDesign design = Design.GetDesign(context);
                    IDocumentUnits docUnits = DocumentUnitHelper.GetDocumentUnits(context);
                    Units units = docUnits.Units.CreateLocalCopy();
                    Units alternateUnits = docUnits.AlternateUnits.CreateLocalCopy();
                    // Swaps primary and alternate units, so only the two systems held by the
                    // document can be chosen between; the value itself is not passed on.
                    OblaLio.Commands.UserSetUnitsCommand.Execute(design.RootPart, alternateUnits, units, false, true);
                });
            }
        }

        /// <summary>
        /// Gets or sets the grid settings for the document.
        /// </summary>
        /// <value>The settings for the grid.</value>
        public GridSettings GridSettings
        {
            get
            {
                return Result(Access.Read, UseThread.Any, () =>
                {
                    IDocumentUnits documentUnits = DocumentUnitHelper.GetDocumentUnits(Context);
                    var props = documentUnits.Units.LengthProperties;
                    // The grid comes from the primary length units: the minor tick interval and
                    // the number of minor ticks in a major one.
                    return GridSettings.CreateFromMinorSize(props.MinorTickInterval, props.MinorsInMajor);
                });
            }
            set
            {
                // Relies on GridSettings equality so that an unchanged value does not run a units
                // command.
                if (value == GridSettings)
                    return;
                Execute(Access.Write, UseThread.Main, () =>
                {
                    IEvalContext context = Context;
                    IDesign design = Design.GetDesign(context);
                    IDocumentUnits documentUnits = DocumentUnitHelper.GetDocumentUnits(context);
                    Units units = documentUnits.Units.CreateLocalCopy();
                    // The change is made on a local copy, then applied through the units command.
                    units.LengthProperties.MinorTickInterval = value.MinorGridSize;
                    units.LengthProperties.MinorsInMajor = value.MinorsPerMajor;
                    OblaLio.Commands.UserSetUnitsCommand.Execute(design.RootPart, units, null, false, true);
                });
            }
        }
    }
}
