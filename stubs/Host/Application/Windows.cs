// Stand-in for the CAD application (host): plain interaction windows - a window holds its document, the object it shows, its selection and its view.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.UserInterface
{
    public interface IHasRootContext
    {
        InteractionContext RootContext { get; }
    }

    public partial interface IInteractionWindow : IHasRootContext
    {
        int Id { get; }
        IDocument Document { get; }
        IEvaluation Object { get; }
        GraphicsView ActiveView { get; }
        event EventHandler<SelectionEventArgs> SelectionChanged;
        event EventHandler PreselectionChanged;
        void UpdateScenes(UpdateSceneType type, bool immediate, bool force);

        // Sketching: the section mode, the plane sketched in, and the datum it comes from.
        SectionMode SectionMode { get; }
        IPlane SectionPlane { get; }

        // The overrides of appearance held by the object the window shows.
        IHasVisualOverride VisualOverrides { get; }
        IDatum ActiveDatumForSketching { get; }

        // The window's context of the kind asked for, or null.
        TContext GetActiveContext<TContext>() where TContext : class;
    }

    public enum UpdateSceneType
    {
        Selection,
        Geometry,
        All
    }

    public class SelectionEventArgs : EventArgs
    {
        readonly ICollection<IEvaluation> selection;

        public SelectionEventArgs(ICollection<IEvaluation> selection)
        {
            this.selection = selection;
        }

        public ICollection<IEvaluation> Selection
        {
            get { return selection; }
        }
    }

    public class ActiveWindowChangedEventArgs : EventArgs
    {
        readonly IInteractionWindow oldWindow;
        readonly IInteractionWindow newWindow;

        public ActiveWindowChangedEventArgs(IInteractionWindow oldWindow, IInteractionWindow newWindow)
        {
            this.oldWindow = oldWindow;
            this.newWindow = newWindow;
        }

        public bool WindowChanged
        {
            get { return !ReferenceEquals(oldWindow, newWindow); }
        }
    }

    // A place an object was picked at; an empty point names no object.
    public struct SelectionPoint
    {
        readonly IEvaluation target;
        readonly Point3D? approximatePoint;

        public SelectionPoint(IEvaluation target, Point3D? approximatePoint)
        {
            this.target = target;
            this.approximatePoint = approximatePoint;
        }

        public static readonly SelectionPoint Empty = new SelectionPoint();

        public IEvaluation Target
        {
            get { return target; }
        }

        public Point3D? ApproximatePoint
        {
            get { return approximatePoint; }
        }

        public bool IsEmpty
        {
            get { return target == null; }
        }

        public static SelectionPoint FindInCollection(ICollection<SelectionPoint> points, IEvaluation target)
        {
            if (points != null && target != null)
            {
                foreach (SelectionPoint point in points)
                {
                    if (Equals(point.target, target))
                        return point;
                }
            }
            return Empty;
        }
    }

    // The selection state of one window: what is selected, where it was picked, and what the
    // cursor is over.
    public class InteractionContext : IHasPresentation, IDesignContext
    {
        static event EventHandler AnySelectionChanged;
        static event EventHandler AnyPreselectionChanged;

        readonly GraphicsWindow window;
        readonly List<IEvaluation> selection = new List<IEvaluation>();
        readonly List<SelectionPoint> selectionPoints = new List<SelectionPoint>();
        IEvaluation preselection;
        SelectionPoint preselectionPoint;
        ILayer activeLayer;

        internal InteractionContext(GraphicsWindow window)
        {
            this.window = window;
        }

        public IInteractionWindow Window
        {
            get { return window; }
        }

        public IPresentation Presentation
        {
            get { return OblaLio.Presentation.GetPresentation(window.Object); }
        }

        public ILayer ActiveLayer
        {
            get { return activeLayer; }
            set
            {
                if (value != null && value.Context != window.Object.Context)
                    throw new ArgumentException("The layer belongs to another document.", "value");
                activeLayer = value;
            }
        }

        public ICollection<IEvaluation> Selection
        {
            get { return selection.ToArray(); }
            set
            {
                selection.Clear();
                selectionPoints.Clear();
                if (value != null)
                {
                    foreach (IEvaluation item in value)
                    {
                        if (item != null && !selection.Contains(item))
                            selection.Add(item);
                    }
                }
                OnSelectionChanged();
            }
        }

        public IEvaluation SingleSelection
        {
            get { return selection.Count == 1 ? selection[0] : null; }
            set { Selection = value == null ? null : new[] { value }; }
        }

        public ICollection<SelectionPoint> SelectionPoints
        {
            get { return selectionPoints.ToArray(); }
            set
            {
                selection.Clear();
                selectionPoints.Clear();
                if (value != null)
                {
                    foreach (SelectionPoint point in value)
                    {
                        if (point.IsEmpty)
                            continue;
                        selectionPoints.Add(point);
                        if (!selection.Contains(point.Target))
                            selection.Add(point.Target);
                    }
                }
                OnSelectionChanged();
            }
        }

        public IEvaluation Preselection
        {
            get { return preselection; }
            set { PreselectionPoint = new SelectionPoint(value, null); }
        }

        public SelectionPoint PreselectionPoint
        {
            get { return preselectionPoint; }
            set
            {
                if (Equals(preselection, value.Target) && Nullable.Equals(preselectionPoint.ApproximatePoint, value.ApproximatePoint))
                    return;
                preselection = value.Target;
                preselectionPoint = value;
                window.RaisePreselectionChanged();
                EventHandler handler = AnyPreselectionChanged;
                if (handler != null)
                    handler(window, EventArgs.Empty);
            }
        }

        public void ClearSelection()
        {
            Selection = null;
        }

        void OnSelectionChanged()
        {
            window.RaiseSelectionChanged(Selection);
            EventHandler handler = AnySelectionChanged;
            if (handler != null)
                handler(window, EventArgs.Empty);
        }

        internal static void WatchSelection(EventHandler handler, bool watch)
        {
            if (watch)
                AnySelectionChanged += handler;
            else
                AnySelectionChanged -= handler;
        }

        internal static void WatchPreselection(EventHandler handler, bool watch)
        {
            if (watch)
                AnyPreselectionChanged += handler;
            else
                AnyPreselectionChanged -= handler;
        }
    }

    // Calls its handler whenever the selection of any window changes, until it is disposed.
    public sealed class WatchSelection : IDisposable
    {
        EventHandler handler;

        public WatchSelection(EventHandler handler)
        {
            if (handler == null)
                throw new ArgumentNullException("handler");
            this.handler = handler;
            InteractionContext.WatchSelection(handler, true);
        }

        public void Dispose()
        {
            if (handler == null)
                return;
            InteractionContext.WatchSelection(handler, false);
            handler = null;
        }
    }

    // Calls its handler whenever the preselection of any window changes, until it is disposed.
    public sealed class WatchPreselection : IDisposable
    {
        EventHandler handler;

        public WatchPreselection(EventHandler handler)
        {
            if (handler == null)
                throw new ArgumentNullException("handler");
            this.handler = handler;
            InteractionContext.WatchPreselection(handler, true);
        }

        public void Dispose()
        {
            if (handler == null)
                return;
            InteractionContext.WatchPreselection(handler, false);
            handler = null;
        }
    }

    // The view of a window: the projection from world space to view space, where x points right,
    // y up and z towards the viewer, scaled so that what is zoomed to fits the unit sphere.
    public class GraphicsView
    {
        readonly GraphicsWindow window;
        Matrix projection = Matrix.Identity;

        internal GraphicsView(GraphicsWindow window)
        {
            this.window = window;
        }

        public Matrix Projection
        {
            get { return projection; }
        }

        // The box of everything the window shows that has a size.
        public Box SceneBox
        {
            get
            {
                Box box = Box.Empty;
                AddBoxes(window.Object, ref box);
                return box;
            }
        }

        public void SetViewProjection(Matrix projection, bool zoomExtents, bool animate)
        {
            if (projection == null)
                throw new ArgumentNullException("projection");
            this.projection = projection;
            if (zoomExtents)
                ZoomTo(SceneBox);
        }

        // Keeps the orientation and moves and scales the view so that the box fills it.
        public void ZoomTo(Box box)
        {
            if (box.IsEmpty)
                return;
            double radius = box.Size.Magnitude / 2;
            Matrix fit = Matrix.CreateTranslation(Point3D.Origin - box.Center);
            if (radius > Accuracy.LengthAccuracy)
                fit = Matrix.CreateScale(1 / radius) * fit;
            projection = projection.RotationElement * fit;
        }

        internal static void AddBoxes(IEvaluation subject, ref Box box)
        {
            if (subject == null || subject.IsDeleted)
                return;
            IBounded bounded = subject as IBounded;
            if (bounded != null)
            {
                box = Box.Unite(box, bounded.GetBoundingBox(Matrix.Identity));
                return;
            }
            foreach (IEvaluation child in subject.GetChildren<IEvaluation>())
                AddBoxes(child, ref box);
        }
    }

    // A window showing one object of a document, such as its main part.
    public partial class GraphicsWindow : IInteractionWindow, IHostWindow
    {
        static readonly List<GraphicsWindow> windows = new List<GraphicsWindow>();
        static int lastId;

        readonly int id;
        readonly IDocument document;
        readonly IEvaluation subject;
        readonly InteractionContext rootContext;
        readonly GraphicsView activeView;

        // A document that is closed takes its windows with it.
        static GraphicsWindow()
        {
            DocManager.DocumentRemoved += delegate(object sender, SubjectEventArgs<IDocument> e)
            {
                foreach (GraphicsWindow window in windows.ToArray())
                {
                    if (ReferenceEquals(window.document, e.Subject))
                        window.Close();
                }
            };
        }

        GraphicsWindow(IDocument document, IEvaluation subject)
        {
            id = ++lastId;
            this.document = document;
            this.subject = subject;
            rootContext = new InteractionContext(this);
            activeView = new GraphicsView(this);
        }

        public static event EventHandler<SubjectEventArgs<GraphicsWindow>> WindowAdded;
        public static event EventHandler<SubjectEventArgs<GraphicsWindow>> WindowRemoved;

        public event EventHandler<SelectionEventArgs> SelectionChanged;
        public event EventHandler PreselectionChanged;

        public static ICollection<GraphicsWindow> AllWindows
        {
            get { return windows.ToArray(); }
        }

        public static GraphicsWindow FromId(int id)
        {
            foreach (GraphicsWindow window in windows)
            {
                if (window.id == id)
                    return window;
            }
            return null;
        }

        // Opens a window on an object of a document.
        public static GraphicsWindow Create(IDocument document, IEvaluation subject)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            if (subject == null)
                throw new ArgumentNullException("subject");
            GraphicsWindow window = new GraphicsWindow(document, subject);
            windows.Add(window);
            EventHandler<SubjectEventArgs<GraphicsWindow>> handler = WindowAdded;
            if (handler != null)
                handler(null, new SubjectEventArgs<GraphicsWindow>(window));
            return window;
        }

        public int Id
        {
            get { return id; }
        }

        public IDocument Document
        {
            get { return document; }
        }

        public IHasVisualOverride VisualOverrides
        {
            get { return Object as IHasVisualOverride; }
        }

        public IEvaluation Object
        {
            get { return subject; }
        }

        public InteractionContext RootContext
        {
            get { return rootContext; }
        }

        public TContext GetActiveContext<TContext>() where TContext : class
        {
            return rootContext as TContext;
        }

        public GraphicsView ActiveView
        {
            get { return activeView; }
        }

        // Set by the sketch commands (stubs/Host/Scripting).
        public SectionMode SectionMode { get; set; }

        public IPlane SectionPlane { get; set; }

        public IDatum ActiveDatumForSketching { get; set; }

        public OblaLio.Sketch.IDCMSketchCurveContainer ActiveSketch { get; set; }

        public bool Sketch3DMode { get; set; }

        public bool IsClosed
        {
            get { return !windows.Contains(this); }
        }

        // Nothing is drawn by the stand-in, so there is no scene to bring up to date.
        public void UpdateScenes(UpdateSceneType type, bool immediate, bool force)
        {
        }

        // Removes the window; if it was active, another window of the application becomes active.
        public void Close()
        {
            if (!windows.Remove(this))
                return;
            if (ReferenceEquals(InteractionWindow.ActiveWindow, this))
                InteractionWindow.ActiveWindow = windows.Count > 0 ? windows[windows.Count - 1] : null;
            EventHandler<SubjectEventArgs<GraphicsWindow>> handler = WindowRemoved;
            if (handler != null)
                handler(null, new SubjectEventArgs<GraphicsWindow>(this));
        }

        internal void RaiseSelectionChanged(ICollection<IEvaluation> selection)
        {
            EventHandler<SelectionEventArgs> handler = SelectionChanged;
            if (handler != null)
                handler(this, new SelectionEventArgs(selection));
        }

        internal void RaisePreselectionChanged()
        {
            EventHandler handler = PreselectionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            return "Window " + id + " " + subject;
        }
    }

    public static class InteractionWindow
    {
        static IInteractionWindow activeWindow;

        public static event EventHandler<ActiveWindowChangedEventArgs> ActiveWindowChanged;

        public static IInteractionWindow ActiveWindow
        {
            get { return activeWindow; }
            set
            {
                GraphicsWindow window = value as GraphicsWindow;
                if (value != null && (window == null || window.IsClosed))
                    throw new ArgumentException("The window is not open.", "value");
                IInteractionWindow old = activeWindow;
                activeWindow = value;
                EventHandler<ActiveWindowChangedEventArgs> handler = ActiveWindowChanged;
                if (handler != null)
                    handler(null, new ActiveWindowChangedEventArgs(old, value));
            }
        }

        public static ICollection<IInteractionWindow> GetDocumentWindows(IDocument document)
        {
            List<IInteractionWindow> result = new List<IInteractionWindow>();
            foreach (GraphicsWindow window in GraphicsWindow.AllWindows)
            {
                if (ReferenceEquals(window.Document, document))
                    result.Add(window);
            }
            return result;
        }
    }

    public static partial class GraphicsSceneContext
    {
        public static void UpdateDisplays()
        {
            foreach (GraphicsWindow window in GraphicsWindow.AllWindows)
                window.UpdateScenes(UpdateSceneType.All, true, false);
        }
    }
}
