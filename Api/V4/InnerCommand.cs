using System.Drawing;
using OblaLio.UICommands;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Represents a command exposed in the OblaLio user interface.
    /// </summary>
    internal class InnerCommand :
        Base,
        IDeletable,
        IHasName
    {
        /// <summary>
        /// Occurs just before the command is executed.
        /// </summary>
        public void Add_Executing(EventHandlerShim<System.EventArgs> handler)
        {
            // Handlers are kept in a static table keyed by the underlying command, so the event
            // stays tied to that command and not to this wrapper. Reading Subject first throws if
            // the command has been disposed.
            executingTable.AddShim(Subject, handler);
        }

        /// <summary>
        /// Removes an event handler that was added with <see cref="Add_Executing">Add_Executing</see>.
        /// </summary>
        /// <param name="handler">The handler to remove.</param>
        public void Remove_Executing(EventHandlerShim<System.EventArgs> handler)
        {
            // Removal goes through the same static table and key that Add_Executing used.
            executingTable.RemoveShim(Subject, handler);
        }

        /// <summary>
        /// Occurs after the command is executed.
        /// </summary>
        public void Add_Executed(EventHandlerShim<System.EventArgs> handler)
        {
            // The Executed event is keyed by the underlying command in its own static table,
            // separate from the Executing and Updating tables.
            executedTable.AddShim(Subject, handler);
        }

        /// <summary>
        /// Removes an event handler that was added with <see cref="Add_Executed">Add_Executed</see>.
        /// </summary>
        /// <param name="handler">The handler to remove.</param>
        public void Remove_Executed(EventHandlerShim<System.EventArgs> handler)
        {
            executedTable.RemoveShim(Subject, handler);
        }

        /// <summary>
        /// Occurs whenever the state of the command needs updating.
        /// </summary>
        public void Add_Updating(EventHandlerShim<System.EventArgs> handler)
        {
            // Adding an Updating handler also turns on the command's update state; see
            // UpdatingForwarder.
            updatingTable.AddShim(Subject, handler);
        }

        /// <summary>
        /// Removes an event handler that was added with <see cref="Add_Updating">Add_Updating</see>.
        /// </summary>
        /// <param name="handler">The handler to remove.</param>
        public void Remove_Updating(EventHandlerShim<System.EventArgs> handler)
        {
            updatingTable.RemoveShim(Subject, handler);
        }

        #region Support Stuff

        /// <summary>
        /// Private so that wrappers are made only through Wrap and the Creator registered for
        /// UICommand.
        /// </summary>
        private InnerCommand(UICommand subject)
            : base(subject)
        {
        }

        private UICommand RawSubject
        {
            get
            {
                // This reads the wrapped command without the disposed check, so IsDeleted can
                // still report on a deleted command.
                return ((UICommand) base.RawSubject);
            }
        }

        private UICommand Subject
        {
            get
            {
                // Every member that goes through Subject throws once the command has been
                // disposed.
                return Unwrap("this", this);
            }
        }

        /// <summary/>
        public static InnerCommand Wrap(UICommand subject)
        {
            // CreateWrapper picks the creator registered for UICommand, which is the Creator class
            // at the end of this file.
            return ((InnerCommand) (CreateWrapper(subject)));
        }

        /// <summary/>
        public static System.Collections.Generic.ICollection<InnerCommand> Wrap(System.Collections.Generic.ICollection<UICommand> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(subjects, Wrap);
        }

        /// <summary/>
        public static System.Collections.Generic.IList<InnerCommand> Wrap(System.Collections.Generic.IList<UICommand> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(subjects, Wrap);
        }

        /// <summary/>
        public static UICommand Unwrap(string argName, InnerCommand wrapper)
        {

            // A null wrapper gives back null and is not treated as an error.
            if (wrapper == null)
                return null;

            UICommand subject = wrapper.RawSubject;
            // A disposed command is rejected here and reported against argName, which is "this"
            // when the call comes from Subject.
            if (subject.IsDisposed)
                throw Argument.ObjectIsNotDeletedViolation(argName);
            return subject;
        }

        /// <summary/>
        public static System.Collections.Generic.ICollection<UICommand> Unwrap(string argName, System.Collections.Generic.ICollection<InnerCommand> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        /// <summary/>
        public static System.Collections.Generic.IList<UICommand> Unwrap(string argName, System.Collections.Generic.IList<InnerCommand> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        #endregion

        /// <summary>
        /// Executes the command, using the same method as if the user
        /// clicked on the command button in OblaLio.
        /// </summary>
        public void Execute()
        {
            // Add-in commands must run on the main thread. Built-in commands may run on any
            // thread.
            RemoteObject.Execute(RemoteObject.Access.PermittedWrite, IsAddInCommand ? RemoteObject.UseThread.Main : RemoteObject.UseThread.Any, () =>
            {
                Subject.OnExecuteFromTheApi();
            });
        }

        private bool IsAddInCommand
        {
            get
            {
                // Commands whose name contains a dot are treated as add-in commands, for example
                // "MyAddIn.DoThing". Names without a dot are treated as built-in.
                return Name.Contains(".");
            }
        }

        /// <summary>
        /// Adds a button for the command to a context menu in OblaLio.
        /// </summary>
        /// <param name="menu">The menu displayed by OblaLio.</param>
        /// <param name="index">The index at which to add the button.</param>
        public void AddToContextMenu(System.Windows.Forms.ContextMenuStrip menu, int index)
        {
            // The menu item is found by command name, so renaming the command later changes which
            // command the item refers to.
            UICommandHelper.AddMenuItem(menu, index, this.Name);
        }

        #region ICommand Members

        /// <summary>
        /// Gets or sets the name used by the user interface.
        /// </summary>
        public string Name
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return Subject.CommandName;
                });
            }
            set
            {
                // Empty names and names with leading or trailing spaces are rejected before the
                // write reaches the command.
                Argument.StringIsNotEmpty("value", value);
                Argument.StringIsNotTrimmable("value", value);
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Any, () =>
                {
                    Subject.CommandName = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets the long command text.
        /// </summary>
        public string Text
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    return Subject.Text;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.Text = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets the short command text.
        /// </summary>
        public string ShortText
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    return Subject.ShortText;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.ShortText = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets the hint text.
        /// </summary>
        public string Hint
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    return Subject.Hint;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.Hint = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets the disabled hint text.
        /// </summary>
        public string DisabledHint
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    return Subject.DisabledHint;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.DisabledHint = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        public System.IO.MemoryStream Image
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    // The image is returned as a stream converted through ImageHelper, so changes
                    // to that stream do not update the command's image.
                    return ImageHelper.ToStream(Subject.Image);
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.Image = ImageHelper.FromStream(value);
                });
            }
        }

        /// <summary>
        /// Gets or sets the large image.
        /// </summary>
        public System.IO.MemoryStream LargeImage
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    return ImageHelper.ToStream(Subject.LargeImage);
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.LargeImage = ImageHelper.FromStream(value);
                });
            }
        }

        /// <summary>
        /// Gets or sets whether the command is visible
        /// in its toolbars and menus.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    return Subject.Visible;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.Visible = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets whether the command is enabled
        /// in its toolbars and menus.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    return Subject.Enabled;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.Enabled = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets whether to display a check for the command.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    return Subject.Checked;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.Checked = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets the collection of shortcuts that run the command.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Shortcuts already used by another command are not added.
        /// </para>
        /// </remarks>
        public System.Collections.Generic.ICollection<System.Windows.Forms.Keys> Shortcuts
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    // An array is returned, so a caller who edits it does not change the command's
                    // shortcuts.
                    return Subject.Shortcuts.ToArray();
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    // The shortcut set is rebuilt from scratch, so any key that is left out of
                    // value is removed from the command.
                    UIShortcutCollection newShortcuts = new UIShortcutCollection(Subject);

                    foreach (System.Windows.Forms.Keys key in value)
                    {
                        // If a key is already bound to another command, it
                        // is skipped. The skip is only written to the trace, and no exception is
                        // thrown.
                        UICommand command = UICommandManager.Instance.GetUICommand(key);
                        if (command == null || command == Subject)
                            newShortcuts.Add(key);
                        else
                        {
                            UIKeysConverter converter = new UIKeysConverter();
                            System.Diagnostics.Trace.WriteLine(string.Format(
                                "Add-in Command {0} can not add shortcut ({1}) " +
                                "because it is already in use by command: {2}",
                                Name, converter.ConvertToString(key),command.CommandName));
                        }
                    }

                    // The whole collection is assigned at once, after every key has been checked.
                    Subject.Shortcuts = newShortcuts;
                });
            }
        }

        /// <summary>
        /// Gets or sets the toolbar shortcut.
        /// </summary>
        public char ShortcutMnemonic
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    return Subject.ShortcutMnemonic;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.ShortcutMnemonic = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets the keytip shortcut.
        /// </summary>
        public string KeyTip
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    return Subject.KeyTip;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
                {
                    Subject.KeyTip = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets whether the command is journaled.
        /// </summary>
        public bool Journal
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return Subject.Journal;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Any, () =>
                {
                    Subject.Journal = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets a tag containing data associated with the command object.
        /// </summary>
        public object Tag
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return Subject.Tag;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Any, () =>
                {
                    Subject.Tag = value;
                });
            }
        }

        /// <summary>
        /// Gets or sets the help ID.
        /// </summary>
        public string HelpId
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return Subject.HelpId;
                });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Any, () =>
                {
                    Subject.HelpId = value;
                });
            }
        }

        #endregion

        #region IDeletable Members

        /// <summary>
        /// Deletes the Command object.
        /// </summary>
        public void Delete()
        {
            RemoteObject.Execute(RemoteObject.Access.PermittedWrite, RemoteObject.UseThread.Main, () =>
            {
                // Removal goes through the command manager. After that, IsDeleted reports true and
                // Subject throws.
                UICommandManager.Instance.RemoveUICommand(Subject);
            });
        }

        /// <summary>
        /// Returns true if the Command was deleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
                {
                    // RawSubject is used here because Subject would throw on the very disposed
                    // state this property reports.
                    return RawSubject.IsDisposed;
                });
            }
        }

        #endregion

        #region Static Part

        /// <summary>
        /// These tables are static and shared by all wrappers. There is one table for each event
        /// kind.
        /// </summary>
        static readonly EventForwarderTable<UICommand, System.EventArgs, ExecutingForwarder> executingTable = new EventForwarderTable<UICommand, System.EventArgs,ExecutingForwarder>();
        static readonly EventForwarderTable<UICommand, System.EventArgs, ExecutedForwarder> executedTable = new EventForwarderTable<UICommand, System.EventArgs,ExecutedForwarder>();
        static readonly EventForwarderTable<UICommand, System.EventArgs, UpdatingForwarder> updatingTable = new EventForwarderTable<UICommand, System.EventArgs,UpdatingForwarder>();

        class ExecutingForwarder : EventForwarder<UICommand, System.EventArgs>
        {
            protected override void AddHandler()
            {
                Subject.Execute += HandleEvent;
            }

            protected override void RemoveHandler()
            {
                Subject.Execute -= HandleEvent;
            }

            void HandleEvent(object sender, System.EventArgs args)
            {
                // The plug-in handlers run while the main thread is released. The in-progress flag
                // is set only for the time the handlers run.
                RemoteObject.ExecuteReleasingMainThread(() =>
                {
                    using (new SetFlag(Command.CommandIsInProgress, true))
                        ForwardEvent(Command.Wrap(Subject), System.EventArgs.Empty);
                });
            }
        }

        class ExecutedForwarder : EventForwarder<UICommand, System.EventArgs>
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
                // The manager raises this event for every command, so anything other than this
                // forwarder's command is ignored.
                if (command == Subject)
                {
                    RemoteObject.ExecuteReleasingMainThread(() =>
                    {
                        ForwardEvent(Command.Wrap(command), System.EventArgs.Empty);
                    });
                }
            }
        }

        class UpdatingForwarder : EventForwarder<UICommand, System.EventArgs>
        {
            protected override void AddHandler()
            {
                Subject.Update += HandleEvent;
                // This tells the command to raise Update. RemoveHandler does not reset it.
                Subject.UsesUpdateState = true;
            }

            protected override void RemoveHandler()
            {
                Subject.Update -= HandleEvent;
            }

            void HandleEvent(object sender, System.EventArgs args)
            {
                // The start call comes before the handlers run, and the matching end call sits in
                // finally, so the pair stays balanced even if a handler throws.
                UICommand.StartApiCommandUpdate();
                RemoteObject.ExecuteReleasingMainThread(() =>
                {
                    try
                    {
                        ForwardEvent(Command.Wrap(Subject), System.EventArgs.Empty);
                    }
                    finally
                    {
                        UICommand.EndApiCommandUpdate();
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// Wrapper creator class that creates a wrapper of this type.
        /// </summary>
        [Extension(typeof(UICommand))]
        public class Creator : WrapperCreator<object, Base>
        {
            /// <summary/>
            public override Base CreateWrapper(object subject)
            {
                // This is registered through the Extension attribute for UICommand and is called
                // from CreateWrapper.
                return new InnerCommand((UICommand) subject);
            }
        }
    }
}
