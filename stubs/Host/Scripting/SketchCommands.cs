// Stand-in for the CAD application (host): sketch commands run by the scripting API - circles into the window's sketch, sketch planes from datums and sketches, the view and 3-D sketch modes.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;
using OblaLio.Sketch;
using OblaLio.UserInterface;

namespace OblaLio.Commands
{
    // A command whose inputs are given up front; Execute runs it as one session command.
    public abstract class CommandInitializer : SessionCommand
    {
        protected CommandInitializer(string text)
            : base(text)
        {
        }

        public bool Execute()
        {
            return Session.Current.ExecuteCommand(this);
        }

        // The window as the host's own commands change it; null when it is not a host window.
        internal static GraphicsWindow HostWindow(IInteractionWindow window)
        {
            return window as GraphicsWindow;
        }

        // Sketching in a plane (Section mode), from a datum or in a sketch when given; no plane
        // ends sketching (Site mode).
        internal static void SetSketching(GraphicsWindow host, IPlane plane, IDatum datum, IDCMSketchCurveContainer sketch)
        {
            host.SectionPlane = plane;
            host.SectionMode = plane == null ? SectionMode.Site : SectionMode.Section;
            host.ActiveDatumForSketching = datum;
            host.ActiveSketch = sketch;
        }
    }

    public enum SketchCommandType
    {
        Create
    }

    // The sketch new curves go into: the window's active sketch, else the sketch of the part it
    // shows on its section plane (the part's free sketch when it has none).
    static class SketchTarget
    {
        internal static ISketchCurveContainer Of(IInteractionWindow window)
        {
            GraphicsWindow host = CommandInitializer.HostWindow(window);
            if (host != null && host.ActiveSketch != null)
                return host.ActiveSketch;
            IPart part = window == null ? null : window.Object as IPart;
            if (part == null)
                return null;
            return SketchHelper.DemandSketch(part, window.SectionPlane, false);
        }
    }

    // The circle through three points, drawn whole; the new curve becomes the selection of the
    // selection context.
    public class ThreePointCircleCommandInitializer : CommandInitializer
    {
        readonly InteractionContext context;
        readonly InteractionContext selectionContext;
        readonly IList<Point3D> points;

        public ThreePointCircleCommandInitializer(InteractionContext context, InteractionContext selectionContext, IList<Point3D> points)
            : base("Three-Point Circle")
        {
            this.context = context;
            this.selectionContext = selectionContext;
            this.points = points;
            CreatedOrModifiedCurves = new List<ISketchCurve>();
        }

        public ICollection<ISketchCurve> CreatedOrModifiedCurves { get; private set; }

        protected internal override bool Run()
        {
            if (context == null || points == null || points.Count != 3)
                return false;
            Vector b = points[1] - points[0], c = points[2] - points[0];
            Vector normal = Vector.Cross(b, c);
            double nn = Vector.Dot(normal, normal);
            if (Math.Sqrt(nn) <= Accuracy.LengthAccuracy * Accuracy.LengthAccuracy)
                return false;
            // Circumcentre of the triangle, from the first point.
            Point3D center = points[0] + (Vector.Cross(normal, b) * Vector.Dot(c, c) + Vector.Cross(c, normal) * Vector.Dot(b, b)) / (2 * nn);
            Vector toFirst = points[0] - center;
            Direction dirX = toFirst.Direction;
            var circle = new Circle(center, dirX, Direction.Cross(normal.Direction, dirX), toFirst.Magnitude);
            ISketchCurveContainer sketch = SketchTarget.Of(context.Window);
            if (sketch == null)
                return false;
            ISketchCurve curve = SketchCurve.CreateComplete(new SketchCurveCreationInfo(sketch, context.ActiveLayer), TrimmedCurve.Create(circle));
            CreatedOrModifiedCurves = new List<ISketchCurve> { curve };
            if (selectionContext != null)
                selectionContext.Selection = new IEvaluation[] { curve };
            return true;
        }
    }

    // Curves of a table put into the window's sketch: a curve under no sketch curve is created,
    // one under a sketch curve replaces that curve's shape. With select, the curves become the
    // context's selection.
    public class SketchCurveModificationCommandInitializer : CommandInitializer
    {
        readonly InteractionContext context;
        readonly ModifiedCurveTable table;

        public SketchCurveModificationCommandInitializer(InteractionContext context, SketchCommandType commandType, bool select, ModifiedCurveTable table)
            : base("Sketch Curves")
        {
            this.context = context;
            CommandType = commandType;
            Select = select;
            this.table = table;
            CreatedOrModifiedCurves = new List<ISketchCurve>();
        }

        public SketchCommandType CommandType { get; private set; }

        public bool Select { get; private set; }

        public ICollection<ISketchCurve> CreatedOrModifiedCurves { get; private set; }

        protected internal override bool Run()
        {
            if (context == null || table == null || table.Count == 0)
                return false;
            var curves = new List<ISketchCurve>();
            ISketchCurveContainer sketch = SketchTarget.Of(context.Window);
            foreach (KeyValuePair<ISketchCurve, ITrimmedCurve> entry in table)
            {
                if (entry.Key != null)
                {
                    entry.Key.TrimmedCurve = entry.Value;
                    curves.Add(entry.Key);
                }
                else if (sketch != null)
                    curves.Add(SketchCurve.CreateComplete(new SketchCurveCreationInfo(sketch, context.ActiveLayer), entry.Value));
            }
            CreatedOrModifiedCurves = curves;
            if (Select)
                context.Selection = curves.ToArray();
            return curves.Count > 0;
        }
    }

    // Turns 3-D sketching on or off, or toggles it when no value is given.
    public class AdvSketchToggle3DModeCommandInitializer : CommandInitializer
    {
        readonly IInteractionWindow window;
        readonly bool? value;

        public AdvSketchToggle3DModeCommandInitializer(IInteractionWindow window, bool? value)
            : base("3-D Sketch Mode")
        {
            this.window = window;
            this.value = value;
        }

        protected internal override bool Run()
        {
            GraphicsWindow host = HostWindow(window);
            if (host == null)
                return false;
            host.Sketch3DMode = value ?? !host.Sketch3DMode;
            return true;
        }
    }

    // Sketches in the plane of a datum; no datum ends sketching in a datum.
    public class ActivateDatumForSketchingCommandInitializer : CommandInitializer
    {
        readonly IInteractionWindow window;
        readonly IDatum datum;

        public ActivateDatumForSketchingCommandInitializer(IInteractionWindow window, IDatum datum)
            : base("Sketch in Datum")
        {
            this.window = window;
            this.datum = datum;
        }

        protected internal override bool Run()
        {
            GraphicsWindow host = HostWindow(window);
            if (host == null)
                return false;
            if (datum == null)
            {
                SetSketching(host, null, null, null);
                return true;
            }
            IPlanarEvaluation planar = datum as IPlanarEvaluation;
            if (planar == null)
                return false;
            SetSketching(host, planar.Plane, datum, null);
            return true;
        }
    }

    // A new sketch under a datum, in its plane, made the active sketch; with no datum, a new sketch
    // of the shown part in the section plane.
    public class DCMNewSuperSketchCommandInitializer : CommandInitializer
    {
        readonly IInteractionWindow window;
        readonly IDatum datum;

        public DCMNewSuperSketchCommandInitializer(IInteractionWindow window, IDatum datum)
            : base("New Sketch")
        {
            this.window = window;
            this.datum = datum;
        }

        protected internal override bool Run()
        {
            GraphicsWindow host = HostWindow(window);
            if (host == null)
                return false;
            IPlanarEvaluation planar = datum as IPlanarEvaluation;
            if (datum != null && planar == null)
                return false;
            IPlane plane = planar != null ? planar.Plane : host.SectionPlane;
            IPart part = host.Object as IPart;
            if (plane == null || (datum == null && part == null))
                return false;
            ISketchCurveContainer sketch = datum != null ? OblaLio.Sketch.Sketch.Create(datum, plane) : SketchHelper.DemandSketch(part, plane, true);
            SetSketching(host, plane, datum, (IDCMSketchCurveContainer)sketch);
            return true;
        }
    }

    // Makes a sketch the active sketch, sketching in its plane; no sketch ends sketching.
    public class DCMActivateSuperSketchCommandInitializer : CommandInitializer
    {
        readonly IInteractionWindow window;
        readonly IDCMSketchCurveContainer sketch;

        public DCMActivateSuperSketchCommandInitializer(IInteractionWindow window, IDCMSketchCurveContainer sketch)
            : base("Activate Sketch")
        {
            this.window = window;
            this.sketch = sketch;
        }

        protected internal override bool Run()
        {
            GraphicsWindow host = HostWindow(window);
            if (host == null)
                return false;
            SetSketching(host, sketch == null ? null : sketch.Plane, null, sketch);
            return true;
        }
    }

    // Sets how a window shows its design, and the sketch plane it shows.
    public class SetInteractionModeCommandInitializer : CommandInitializer
    {
        readonly IInteractionWindow window;
        readonly SectionMode mode;
        readonly IPlane plane;

        public SetInteractionModeCommandInitializer(IInteractionWindow window, SectionMode mode, IPlane plane)
            : base("View Mode")
        {
            this.window = window;
            this.mode = mode;
            this.plane = plane;
        }

        protected internal override bool Run()
        {
            GraphicsWindow host = HostWindow(window);
            if (host == null)
                return false;
            host.SectionMode = mode;
            host.SectionPlane = plane;
            return true;
        }
    }

    // A pair of faces offset from a midsurface.
    public class MidsurfaceFaceItem
    {
        public enum PairType
        {
            FaceLoop
        }
    }
}

namespace OblaLio.Sketch
{
    // A sketch with a plane of its own, which can be made the window's active sketch.
    public interface IDCMSketchCurveContainer : ISketchCurveContainer
    {
        IPlane Plane { get; }
    }

    // New or changed shapes of sketch curves, each under the sketch curve it changes (null for a
    // new curve).
    public class ModifiedCurveTable : IEnumerable<KeyValuePair<ISketchCurve, ITrimmedCurve>>
    {
        readonly List<KeyValuePair<ISketchCurve, ITrimmedCurve>> entries = new List<KeyValuePair<ISketchCurve, ITrimmedCurve>>();

        public void Add(ISketchCurve curve, ITrimmedCurve shape)
        {
            if (shape == null)
                throw new ArgumentNullException("shape");
            entries.Add(new KeyValuePair<ISketchCurve, ITrimmedCurve>(curve, shape));
        }

        public int Count
        {
            get { return entries.Count; }
        }

        public ICollection<ITrimmedCurve> Values
        {
            get { return entries.ConvertAll(entry => entry.Value); }
        }

        public IEnumerator<KeyValuePair<ISketchCurve, ITrimmedCurve>> GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
