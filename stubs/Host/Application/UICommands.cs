// Stand-in for the CAD application (host): plain UI commands that keep their properties and raise their handlers when run.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OblaLio.UICommands
{
    public class UICommand
    {
        static int apiCommandUpdateDepth;

        string commandName;
        UIShortcutCollection shortcuts;
        bool disposed;

        public UICommand(string commandName, string text)
        {
            this.commandName = commandName;
            Text = text;
            Visible = true;
            Enabled = true;
            shortcuts = new UIShortcutCollection(this);
        }

        public event EventHandler Execute;
        public event EventHandler Update;

        public string CommandName
        {
            get { return commandName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentException("A command name cannot be empty.", "value");
                UICommand other = UICommandManager.Instance.GetUICommand(value);
                if (other != null && other != this)
                    throw new ArgumentException("Another command already has the name " + value + ".", "value");
                commandName = value;
            }
        }

        public string Text { get; set; }
        public string ShortText { get; set; }
        public string Hint { get; set; }
        public string DisabledHint { get; set; }
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public bool Checked { get; set; }
        public char ShortcutMnemonic { get; set; }
        public string KeyTip { get; set; }
        public bool Journal { get; set; }
        public object Tag { get; set; }
        public string HelpId { get; set; }
        public string Comment { get; set; }
        public ICollection<string> ComponentTypes { get; } = new List<string>();

        public event EventHandler Initialize;

        public void OnInitialize(object sender, EventArgs e)
        {
            EventHandler handler = Initialize;
            if (handler != null)
                handler(sender, e);
        }

        public bool UsesUpdateState { get; set; }

        public UIShortcutCollection Shortcuts
        {
            get { return shortcuts; }
            set { shortcuts = value ?? new UIShortcutCollection(this); }
        }

        public bool IsDisposed
        {
            get { return disposed; }
        }

        public static bool IsInApiCommandUpdate
        {
            get { return apiCommandUpdateDepth > 0; }
        }

        public static void StartApiCommandUpdate()
        {
            apiCommandUpdateDepth++;
        }

        public static void EndApiCommandUpdate()
        {
            if (apiCommandUpdateDepth > 0)
                apiCommandUpdateDepth--;
        }

        public void OnExecuteFromTheApi()
        {
            Run();
        }

        internal void Run()
        {
            if (disposed)
                throw new ObjectDisposedException(commandName);
            if (UsesUpdateState)
            {
                EventHandler update = Update;
                if (update != null)
                    update(this, EventArgs.Empty);
            }
            if (!Enabled)
                return;
            EventHandler execute = Execute;
            if (execute != null)
                execute(this, EventArgs.Empty);
            UICommandManager.Instance.OnCommandExecuted(this);
        }

        internal void Dispose()
        {
            disposed = true;
        }
    }

    public class UIShortcutCollection : List<Keys>
    {
        readonly UICommand command;

        public UIShortcutCollection(UICommand command)
        {
            this.command = command;
        }

        public UICommand Command
        {
            get { return command; }
        }
    }

    public class UIKeysConverter : KeysConverter
    {
    }

    public sealed partial class UICommandManager
    {
        static readonly UICommandManager instance = new UICommandManager();
        readonly List<UICommand> commands = new List<UICommand>();

        UICommandManager()
        {
            BuiltInCommands.Register(this);
        }

        public static UICommandManager Instance
        {
            get { return instance; }
        }

        public event EventHandler CommandExecuted;

        public ICollection<UICommand> UICommands
        {
            get { return commands.ToArray(); }
        }

        public UICommand GetUICommand(string name)
        {
            foreach (UICommand command in commands)
            {
                if (command.CommandName == name)
                    return command;
            }
            return null;
        }

        public UICommand GetUICommand(Keys shortcut)
        {
            foreach (UICommand command in commands)
            {
                if (command.Shortcuts.Contains(shortcut))
                    return command;
            }
            return null;
        }

        public void AddUICommand(UICommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            if (GetUICommand(command.CommandName) != null)
                throw new ArgumentException("A command already exists with the name " + command.CommandName + ".", "command");
            commands.Add(command);
        }

        public void RemoveUICommand(UICommand command)
        {
            if (command == null)
                return;
            commands.Remove(command);
            command.Dispose();
        }

        internal void OnCommandExecuted(UICommand command)
        {
            EventHandler handler = CommandExecuted;
            if (handler != null)
                handler(command, EventArgs.Empty);
        }
    }

    public static class UICommandHelper
    {
        public static ICollection<string> GetComponentTypes(UICommand command)
        {
            return new List<string>(command.ComponentTypes);
        }

        public static UICommand AddCommand(string name, string text)
        {
            UICommand command = new UICommand(name, text);
            UICommandManager.Instance.AddUICommand(command);
            return command;
        }

        public static void AddMenuItem(ContextMenuStrip menu, int index, string commandName)
        {
            if (menu == null)
                throw new ArgumentNullException("menu");
            UICommand command = UICommandManager.Instance.GetUICommand(commandName);
            if (command == null)
                throw new ArgumentException("No command has the name " + commandName + ".", "commandName");
            ToolStripMenuItem item = new ToolStripMenuItem(command.Text, command.Image);
            item.Name = command.CommandName;
            item.ToolTipText = command.Hint;
            item.Enabled = command.Enabled;
            item.Checked = command.Checked;
            item.Visible = command.Visible;
            item.Click += delegate { command.Run(); };
            menu.Items.Insert(index, item);
        }

        public static void AddMenuSeparator(ContextMenuStrip menu, int index)
        {
            if (menu == null)
                throw new ArgumentNullException("menu");
            menu.Items.Insert(index, new ToolStripSeparator());
        }
    }
}
