/*
 * Passes mouse press, move and release events on to the wrapped Tool, but only for the handlers
 * that the tool overrides. Each forwarded call turns the cursor ray into a context-space Line and
 * stores the tool's boolean result in the event's Cancel flag.
 */
using System.Windows.Forms;
using OblaLio.Api.V4.Geometry;
using OblaLio.UserInterface;

namespace OblaLio.Api.V261
{
    internal class MouseHandler : ToolSupport, IMouseHandler
    {
        public MouseHandler(Tool tool, InnerTool innerTool) :
            base(tool, innerTool) { }

        public void OnMouseDown(MouseHandlerEventArgs eventArgs, ICursorRay cursorRay)
        {
            // If the tool does not override this handler, the call is skipped and Cancel keeps the
            // value the event arrived with.
            if (MethodIsOverridden(nameof(Tool.OnMouseDown)))
            {
                eventArgs.Cancel = Tool.OnMouseDown(cursorRay.CursorPoint,
                    Line.Wrap(ToContext(cursorRay.Ray)), eventArgs.Button);
            }
        }

        public void OnMouseMove(MouseHandlerEventArgs eventArgs, ICursorRay cursorRay)
        {
            if (MethodIsOverridden(nameof(Tool.OnMouseMove)))
            {
                eventArgs.Cancel = Tool.OnMouseMove(cursorRay.CursorPoint,
                    Line.Wrap(ToContext(cursorRay.Ray)), eventArgs.Button);
            }
        }
        
        public void OnMouseUp(MouseHandlerEventArgs eventArgs, ICursorRay cursorRay)
        {
            if (MethodIsOverridden(nameof(Tool.OnMouseUp)))
            {
                eventArgs.Cancel = Tool.OnMouseUp(cursorRay.CursorPoint,
                    Line.Wrap(ToContext(cursorRay.Ray)), eventArgs.Button);
            }
        }

        /// <summary>
        /// This is a constant false.
        /// </summary>
        public bool UpdateSelectionFirst => false;
    }
}
