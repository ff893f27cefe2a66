// Stand-in for the CAD application (host): recorded sketch, selection, hole and measure commands as the script recorder hands them to script generators; each keeps what it is given.
using System.Collections.Generic;
using OblaLio.Sketch;
using OblaLio.UserInterface;

namespace OblaLio.Commands
{
    // A command that records nothing.
    public class EmptyCommandInitializer
    {
    }

    // The active selection inserted into a script: the selected objects, or else the points
    // they were picked at.
    public class InsertSelectionScripter : IScripter
    {
        public InsertSelectionScripter(ScriptSelectionMode mode, ICollection<IEvaluation> selectionEvals, ICollection<SelectionPoint> selectionPoints)
        {
            Mode = mode;
            SelectionEvals = selectionEvals;
            SelectionPoints = selectionPoints;
        }

        public InsertSelectionScripter(ScriptSelectionMode mode, ICollection<IEvaluation> selectionEvals, bool sorted)
            : this(mode, selectionEvals, (ICollection<SelectionPoint>)null)
        {
            Sorted = sorted;
        }

        public bool Sorted { get; private set; }

        public ScriptSelectionMode Mode { get; private set; }

        public ICollection<IEvaluation> SelectionEvals { get; private set; }

        public ICollection<SelectionPoint> SelectionPoints { get; private set; }

        public string Script { get; set; }
    }

    public class SetMirrorCommandScripter
    {
        public SetMirrorCommandScripter(ICollection<IEvaluation> evals, bool enable)
        {
            Evals = evals;
            Enable = enable;
        }

        public ICollection<IEvaluation> Evals { get; private set; }

        public bool Enable { get; private set; }
    }

    public class LayoutSuperSketchCommandInitializer
    {
        public LayoutSuperSketchCommandInitializer(IEvaluation container, bool layout)
        {
            Container = container;
            Layout = layout;
        }

        public IEvaluation Container { get; private set; }

        public bool Layout { get; private set; }
    }

    public class LayoutCurveScripter
    {
        public LayoutCurveScripter(bool doLayout)
        {
            DoLayout = doLayout;
        }

        public bool DoLayout { get; private set; }
    }

    public class SetSketchCurveConstructionCommandInitializer
    {
        public SetSketchCurveConstructionCommandInitializer(ICollection<ISketchCurve> curves, bool construction)
        {
            Curves = curves;
            Construction = construction;
        }

        public ICollection<ISketchCurve> Curves { get; private set; }

        public bool Construction { get; private set; }
    }

    public class SetNewSketchCommandInitializer
    {
    }

    // A hole found by the standard-hole search, with the faces that make it.
    public class IdentifiedHole
    {
        public IdentifiedHole(ICollection<INominalFace> faces)
        {
            Faces = faces;
        }

        public ICollection<INominalFace> Faces { get; private set; }
    }

    public class IdentifyStandardHolesCommandInitializer
    {
        public IdentifyStandardHolesCommandInitializer(ICollection<IdentifiedHole> holes)
        {
            this.holes = holes;
        }

        public readonly ICollection<IdentifiedHole> holes;
    }

    public class MeasureCommandInitializer
    {
        public MeasureCommandInitializer(ICollection<IEvaluation> selection)
        {
            Selection = selection;
        }

        public ICollection<IEvaluation> Selection { get; private set; }
    }
}
