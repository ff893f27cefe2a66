// Stand-in for the CAD application (host): the plain session that starts and ends commands and raises its events.
using System;
using System.Collections.Generic;
using OblaLio.Commands;

namespace OblaLio.UserInterface
{
    public sealed partial class Session
    {
        static readonly Session current = new Session();
        readonly Stack<string> openCommands = new Stack<string>();
        int updateState;

        Session()
        {
        }

        public static Session Current
        {
            get { return current; }
        }

        // The script recorder and its settings (stubs/Host/Scripting).
        public ScriptingContext ScriptingContext { get; } = new ScriptingContext();

        public event EventHandler Rolled;
        public event EventHandler<CommandCommittedEventArgs> CommandCompleted;

        public void StartCommand(string commandName)
        {
            openCommands.Push(commandName);
        }

        public void EndCommand()
        {
            EndCommand(true);
        }

        public StatusQueue StatusQueue { get; } = new StatusQueue();

        public void StartCommand(OblaLio.UICommands.UICommand command, string commandText, bool isApiCommand, bool ignoreTracking, bool a, bool b, bool c)
        {
            StartCommand(command != null ? command.CommandName : commandText);
        }

        public void EndCommand(OblaLio.UICommands.UICommand command, bool addToLastCommand, bool a)
        {
            EndCommand(true);
        }

        // A command started inside another joins it; the outermost one completes the change.
        void EndCommand(bool succeeded)
        {
            if (openCommands.Count == 0)
                throw new InvalidOperationException("No command is in progress.");
            string name = openCommands.Pop();
            if (openCommands.Count > 0)
                return;
            EventHandler<CommandCommittedEventArgs> handler = CommandCompleted;
            if (handler != null)
                handler(this, new CommandCommittedEventArgs(name, succeeded, succeeded));
        }

        public int CreateSessionUpdateState()
        {
            return ++updateState;
        }

        public bool ExecuteCommand(SessionCommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            StartCommand(command.Text);
            bool succeeded = false;
            try
            {
                succeeded = command.Run();
            }
            finally
            {
                EndCommand(succeeded);
            }
            return succeeded;
        }

        // Undo and redo roll the session back or forward.
        public void Roll()
        {
            EventHandler handler = Rolled;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    public sealed class BuildVersion
    {
        static readonly BuildVersion instance = new BuildVersion();
        readonly Version version = typeof(BuildVersion).Assembly.GetName().Version;

        BuildVersion()
        {
        }

        public static BuildVersion Instance
        {
            get { return instance; }
        }

        public int ServicePack
        {
            get { return version.Minor; }
        }
    }
}

namespace OblaLio.Commands
{
    public abstract class SessionCommand
    {
        readonly string text;

        protected SessionCommand(string text)
        {
            this.text = text;
        }

        public string Text
        {
            get { return text; }
        }

        protected internal abstract bool Run();
    }
}
