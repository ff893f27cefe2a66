using System.Windows.Forms;
using OblaLio.UICommands;
using OblaLio.UserInterface;
using System.Collections;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Holds command-wide operations. Its event forwarder is static, so all instances share it.
    /// </summary>
    internal class CommandSingleCall : RemoteObject
    {
        /// <summary>
        /// Occurs just after a command is executed.
        /// </summary>
        public void Add_CommandExecuted(EventHandlerShim<SubjectEventArgs<Command>> handler)
        {
            // This reports every executed command, not just a single one.
            commandExecutedForwarder.AddShim(handler);
        }

        /// <summary>
        /// Removes an event handler that was added with <see cref="Add_CommandExecuted">Add_CommandExecuted</see>.
        /// </summary>
        /// <param name="handler">The handler to remove.</param>
        public void Remove_CommandExecuted(EventHandlerShim<SubjectEventArgs<Command>> handler)
        {
            commandExecutedForwarder.RemoveShim(handler);
        }

        /// <summary>
        /// Starts a command.
        /// </summary>
        /// <param name="commandName">The display name of the command.</param>
        public void StartCommand(string commandName)
        {
            RemoteObject.ExecuteOnMainThread(() => Session.Current.StartCommand(commandName));
        }

        /// <summary>
        /// Ends the command started with <see cref="StartCommand"/>.
        /// </summary>
        public void EndCommand()
        {
            // The update state is created on the calling thread before the command is ended on the
            // main thread.
            Session.Current.CreateSessionUpdateState();
            RemoteObject.ExecuteOnMainThread(() => Session.Current.EndCommand());
        }

        /// <summary>
        /// Creates a command with the specified name.
        /// </summary>
        /// <exception cref="System.ArgumentException">
        /// A command with the name already exists.
        /// </exception>
        public Command Create(string name)
        {
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return RemoteObject.Result(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Any, () =>
            {
                // This check runs inside the same write call as the add, so a name that is already
                // taken is rejected and not added twice.
                if (GetCommand(name) != null)
                    throw new System.ArgumentException(string.Format("A command already exists with the name {0}.", StringHelper.Quote(name)), "name");
                // The new command is given an empty second argument.
                return Command.Wrap(UICommandHelper.AddCommand(name, string.Empty));
            });
        }

        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="commandName">The command name.</param>
        /// <exception cref="System.ArgumentException">
        /// The command name was not found.
        /// </exception>
        public void Execute(string commandName)
        {
            Argument.StringIsNotEmpty("commandName", commandName);
            Argument.StringIsNotTrimmable("commandName", commandName);
            Command command = GetCommand(commandName);
            // An unknown name throws an exception, unlike GetCommand, which returns null.
            if (command == null)
                throw new System.ArgumentException("Command not found.", "commandName");
            command.Execute();
        }

        /// <summary>
        /// Runs a task between <see cref="StartCommand"/> and <see cref="EndCommand"/>.
        /// </summary>
        /// <param name="commandText">The text of the command to start.</param>
        /// <param name="shim">The task to run (see <see cref="TaskShim"/>).</param>
        public void ExecuteTask(string commandText, TaskShim shim)
        {
            Argument.StringIsNotEmpty("commandText", commandText);
            Argument.StringIsNotTrimmable("commandText", commandText);
            // The flag stays set for start, task and end. EndCommand runs even when the task
            // throws, and the flag is then restored.
            using (new SetFlag(Command.CommandIsInProgress, true))
            {
                StartCommand(commandText);
                try
                {
                    shim.Execute();
                }
                finally
                {
                    EndCommand();
                }
            }
        }

        /// <summary>
        /// Gets the list of all commands.
        /// </summary>
        public System.Collections.Generic.ICollection<Command> AllCommands
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                    Command.Wrap(UICommandManager.Instance.UICommands));
            }
        }

        /// <summary>
        /// If the specified Command is found, returns it; otherwise, returns null.
        /// </summary>
        public Command GetCommand(string name)
        {
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            // Wrap gives null when no command has this name.
            return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                () => Command.Wrap(UICommandManager.Instance.GetUICommand(name)));
        }

        /// <summary>
        /// Get the Command for a specific key press.
        /// </summary>
        /// <param name="shortcut">The key press to search with.</param>
        /// <returns>The Command found or null if nothing is found.</returns>
        public Command GetCommand(Keys shortcut)
        {
            return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                () => Command.Wrap(UICommandManager.Instance.GetUICommand(shortcut)));
        }

        #region Private items

        private class CommandExecutedForwarder : EventForwarder<UICommand, SubjectEventArgs<Command>>
        {
            protected override void AddHandler()
            {
                UICommandManager.Instance.CommandExecuted += HandleEvent;
            }

            protected override void RemoveHandler()
            {
                UICommandManager.Instance.CommandExecuted -= HandleEvent;
            }

            void HandleEvent(object sender, System.EventArgs args)
            {
                UICommand command = (UICommand) sender;
                RemoteObject.ExecuteReleasingMainThread(() =>
                {
                    // The event is forwarded against the Command type itself, because the
                    // forwarder is shared and not bound to one command.
                    ForwardEvent(typeof(Command), new SubjectEventArgs<Command>(Command.Wrap(command)));
                });
            }
        }

        private static readonly CommandExecutedForwarder commandExecutedForwarder = new CommandExecutedForwarder();

        #endregion
    }
}
