// Stand-in for the CAD application: an add-in's tool in a window and the mouse events the window passes to its mouse handler, and the custom selection handlers it asks about selected objects.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OblaLio.Geometry;

namespace OblaLio.UserInterface
{
    public class MouseHandlerEventArgs
    {
        public MouseHandlerEventArgs(MouseButtons button)
        {
            Button = button;
        }

        public MouseButtons Button { get; private set; }

        // Set by the handler when it has dealt with the event.
        public bool Cancel { get; set; }
    }

    // Where the cursor is: its point in the window and the ray through it into the scene.
    public interface ICursorRay
    {
        Point CursorPoint { get; }
        ILine Ray { get; }
    }

    public class CursorRay : ICursorRay
    {
        public CursorRay(Point cursorPoint, ILine ray)
        {
            CursorPoint = cursorPoint;
            Ray = ray;
        }

        public Point CursorPoint { get; private set; }
        public ILine Ray { get; private set; }
    }

    public interface IMouseHandler
    {
        void OnMouseDown(MouseHandlerEventArgs eventArgs, ICursorRay cursorRay);
        void OnMouseMove(MouseHandlerEventArgs eventArgs, ICursorRay cursorRay);
        void OnMouseUp(MouseHandlerEventArgs eventArgs, ICursorRay cursorRay);
        bool UpdateSelectionFirst { get; }
    }

    public interface IAddInTool
    {
        IInteractionWindow Window { get; }
        IMouseHandler MouseHandler { get; }
    }

    // An add-in's tool in a window. The window passes each mouse event to the tool's mouse
    // handler; the answer says whether the handler dealt with it.
    public class AddInTool : IAddInTool
    {
        public AddInTool(IInteractionWindow window, IMouseHandler mouseHandler)
        {
            Window = window;
            MouseHandler = mouseHandler;
        }

        public IInteractionWindow Window { get; private set; }
        public IMouseHandler MouseHandler { get; private set; }

        public bool MouseDown(Point cursorPoint, ILine ray, MouseButtons button)
        {
            var args = new MouseHandlerEventArgs(button);
            MouseHandler.OnMouseDown(args, new CursorRay(cursorPoint, ray));
            return args.Cancel;
        }

        public bool MouseMove(Point cursorPoint, ILine ray, MouseButtons button)
        {
            var args = new MouseHandlerEventArgs(button);
            MouseHandler.OnMouseMove(args, new CursorRay(cursorPoint, ray));
            return args.Cancel;
        }

        public bool MouseUp(Point cursorPoint, ILine ray, MouseButtons button)
        {
            var args = new MouseHandlerEventArgs(button);
            MouseHandler.OnMouseUp(args, new CursorRay(cursorPoint, ray));
            return args.Cancel;
        }
    }
}

namespace OblaLio
{
    public enum RibbonVersion
    {
        Current
    }

    // One entry the selection offers: a label and the objects it selects.
    public class SelectionResultInternal
    {
        public SelectionResultInternal(string label, ICollection<IEvaluation> items)
        {
            Label = label;
            Items = items;
        }

        public string Label { get; private set; }
        public ICollection<IEvaluation> Items { get; private set; }
    }

    public interface ICustomSelectionHandler
    {
        bool HandlesType(IEvaluation eval);
        ICollection<SelectionResultInternal> CreateSelectionResults(IEvaluation selectedObject);
        string GetToolbarLayout(ICollection<IEvaluation> selectedObjects, out RibbonVersion ribbonVersion);
        bool ActivateToolOnSelection(IEvaluation eval);
        UserInterface.IAddInTool GetToolOnFullEdit(IEvaluation eval);
    }

    // What the application does when an object is selected: a handler for the object's type
    // gives the entries to offer, the toolbar layout and whether to start its tool.
    public class CustomSelection
    {
        public ICollection<SelectionResultInternal> Results { get; private set; }
        public string ToolbarLayout { get; private set; }
        public RibbonVersion RibbonVersion { get; private set; }
        public bool ActivatesTool { get; private set; }

        public static CustomSelection Select(ICustomSelectionHandler handler, IEvaluation selected)
        {
            if (!handler.HandlesType(selected))
                return null;
            var selection = new CustomSelection();
            selection.Results = handler.CreateSelectionResults(selected);
            RibbonVersion version;
            selection.ToolbarLayout = handler.GetToolbarLayout(new List<IEvaluation> { selected }, out version);
            selection.RibbonVersion = version;
            selection.ActivatesTool = handler.ActivateToolOnSelection(selected);
            return selection;
        }

        // The tool the handler gives for editing the object in full, or null.
        public static UserInterface.IAddInTool FullEdit(ICustomSelectionHandler handler, IEvaluation selected)
        {
            return handler.HandlesType(selected) ? handler.GetToolOnFullEdit(selected) : null;
        }
    }
}
