using System.Drawing;

namespace OblaLio.Api.V15.Extensibility
{
    using OblaLio.Api.V4;

    /// <summary>
    /// A command of an add-in with its text, image and hint, and the handlers the application calls
    /// for it: <see cref="OnUpdate"/> before it shows the command, <see cref="OnExecute"/> when the
    /// command is run.
    /// </summary>
    public class CommandCapsule
    {
        readonly string name;
        readonly string text;
        readonly Image image;
        readonly string hint;

        /// <summary>
        /// A command with a name and a text only, such as a ribbon tab or group.
        /// </summary>
        /// <param name="name">The command name, which the ribbon XML refers to.</param>
        /// <param name="text">The command text.</param>
        public CommandCapsule(string name, string text)
            : this(name, text, null, null)
        {
        }

        /// <summary>
        /// A command with a name, a text, an image and a hint, such as a ribbon button.
        /// </summary>
        /// <param name="name">The command name, which the ribbon XML refers to.</param>
        /// <param name="text">The command text.</param>
        /// <param name="image">The command image, or null for none.</param>
        /// <param name="hint">The command hint, or null for none.</param>
        public CommandCapsule(string name, string text, Image image, string hint)
        {
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            this.name = name;
            this.text = text;
            this.image = image;
            this.hint = hint;
        }

        /// <summary>
        /// Creates the command, or finds it if it exists, gives it the text, image and hint of this
        /// capsule and ties its updating and executing to <see cref="OnUpdate"/> and
        /// <see cref="OnExecute"/>; then calls <see cref="OnInitialize"/>.
        /// </summary>
        public void Initialize()
        {
            Command command = Command.GetCommand(name) ?? Command.Create(name);
            command.Text = text;
            if (image != null)
                command.Image = image;
            if (hint != null)
                command.Hint = hint;
            command.Updating += delegate { OnUpdate(command); };
            command.Executing += delegate { OnExecute(command, new ExecutionContext(), Rectangle.Empty); };
            OnInitialize(command);
        }

        /// <summary>
        /// Called once the command is set up; does nothing unless overridden.
        /// </summary>
        /// <param name="command">The command.</param>
        protected virtual void OnInitialize(Command command)
        {
        }

        /// <summary>
        /// Called when the application updates the state of the command; does nothing unless
        /// overridden.
        /// </summary>
        /// <param name="command">The command.</param>
        protected virtual void OnUpdate(Command command)
        {
        }

        /// <summary>
        /// Called when the command is run; does nothing unless overridden.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="context">The context the command runs in.</param>
        /// <param name="buttonRect">The screen rectangle of the button that ran it, empty when none.</param>
        protected virtual void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
        }
    }

    /// <summary>
    /// The context a command runs in, handed to <see cref="CommandCapsule.OnExecute"/>.
    /// </summary>
    public class ExecutionContext
    {
    }
}
