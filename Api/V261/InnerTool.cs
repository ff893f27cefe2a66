namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// The application's side of an add-in tool: the interaction tool in the tool's window, whose
    /// mouse events go to the tool.
    /// </summary>
    internal class InnerTool : RemoteObject
    {
        readonly Window window;
        readonly OblaLio.UserInterface.IAddInTool interactionTool;

        internal InnerTool(Tool tool, Window window)
        {
            this.window = window;
            this.interactionTool = new OblaLio.UserInterface.AddInTool(Window.Unwrap("window", window), new MouseHandler(tool, this));
        }

        internal Window Window
        {
            get { return window; }
        }

        public OblaLio.UserInterface.IAddInTool InteractionTool
        {
            get { return interactionTool; }
        }
    }
}
