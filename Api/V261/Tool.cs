using System.Windows.Forms;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using Point = System.Drawing.Point;

    /// <summary>
    /// Base class of an add-in's interactive tool: override the mouse methods to handle the
    /// mouse in the window the tool works in.
    /// </summary>
    public abstract class Tool : KeepAliveObject
    {
        InnerTool innerTool;

        internal InnerTool InnerTool
        {
            get { return innerTool; }
        }

        /// <summary>
        /// Sets the tool up in a window.
        /// </summary>
        internal void Initialize(Window window)
        {
            Argument.ObjectIsNotNull("window", window);
            innerTool = new InnerTool(this, window);
        }

        /// <summary>
        /// Called when a mouse button is pressed.
        /// </summary>
        /// <param name="cursorPoint">The cursor position in the window.</param>
        /// <param name="cursorRay">The ray through the cursor, in the coordinates of the window's subject.</param>
        /// <param name="button">The button pressed.</param>
        /// <returns><b>true</b> if the tool handled the event; otherwise <b>false</b>.</returns>
        public virtual bool OnMouseDown(Point cursorPoint, Line cursorRay, MouseButtons button)
        {
            return false;
        }

        /// <summary>
        /// Called when the mouse moves.
        /// </summary>
        /// <returns><b>true</b> if the tool handled the event; otherwise <b>false</b>.</returns>
        public virtual bool OnMouseMove(Point cursorPoint, Line cursorRay, MouseButtons button)
        {
            return false;
        }

        /// <summary>
        /// Called when a mouse button is released.
        /// </summary>
        /// <returns><b>true</b> if the tool handled the event; otherwise <b>false</b>.</returns>
        public virtual bool OnMouseUp(Point cursorPoint, Line cursorRay, MouseButtons button)
        {
            return false;
        }
    }
}
