/*
 * Exposes a host UI command to add-in code. Each Command instance forwards its properties, events
 * and methods to the InnerCommand it holds. Static members such as creation, lookup, execution by
 * name and CommandExecuted go through a new CommandSingleCall proxy on each access. Wrap and
 * Unwrap convert between host UICommand objects and Command objects, singly or over a collection
 * or list. Event handlers are wrapped in shim objects before they are passed on. Images are
 * converted to and from streams on both get and set.
 */
namespace OblaLio.Api.V4 {
    using System.Collections.Generic;
    using OblaLio.Collections;
    using OblaLio.UICommands;
    using OblaLio.UserInterface;
    using Windows = System.Windows.Forms;

    /// <summary>
    /// Public wrapper around a host UI command; equality and hashing follow the inner wrapper, so
    /// two Command objects for the same inner wrapper are equal.
    /// </summary>
    [System.Serializable]
    public class Command : System.IEquatable<Command>, IDeletable, IHasName {
        /// <summary>
        /// The only instance state. Readonly, so equality and the hash code stay fixed for the
        /// object's lifetime, and Wrap only constructs with a non-null value, so GetHashCode can
        /// dereference it.
        /// </summary>
        readonly InnerCommand innerWrapper;
        internal static readonly Flag CommandIsInProgress = false;
        /// <summary>
        /// Private, so code outside the class gets Command objects from Wrap or from the static
        /// members, never by constructing them.
        /// </summary>
        Command(InnerCommand innerWrapper) {
            this.innerWrapper = innerWrapper;
        }

        InnerCommand InnerWrapper {
            get {
                return this.innerWrapper;
            }
        }

        internal static Command Wrap(OblaLio.UICommands.UICommand subject) {
            InnerCommand innerWrapper = InnerCommand.Wrap(subject);
            // A subject that wraps to null yields a null Command, not an empty wrapper.
            return innerWrapper != null ? new Command(innerWrapper) : null;
        }

        /// <summary>
        /// Passes the single-item Wrap as the converter, so every element follows its rule: a
        /// subject that wraps to null gives null rather than an empty Command.
        /// </summary>
        internal static ICollection<Command> Wrap(
                        ICollection<OblaLio.UICommands.UICommand> subjects) {
            return CollectionHelper.ConvertAll(subjects,
                                               new System.Converter<OblaLio.UICommands.UICommand, Command>(Wrap));
        }

        /// <summary>
        /// Same conversion as the collection overload, but through ListHelper so the result is an
        /// IList.
        /// </summary>
        internal static IList<Command> Wrap(IList<OblaLio.UICommands.UICommand> subjects) {
            return ListHelper.ConvertAll(subjects,
                                         new System.Converter<OblaLio.UICommands.UICommand, Command>(Wrap));
        }

        /// <summary>
        /// argName is passed down so InnerCommand.Unwrap can name the argument it was given; a null
        /// wrapper returns null before reaching it.
        /// </summary>
        internal static OblaLio.UICommands.UICommand Unwrap(string argName, Command wrapper) {
            return wrapper == null ? null : InnerCommand.Unwrap(argName, wrapper.InnerWrapper);
        }

        /// <summary>
        /// The anonymous delegate captures argName, so every element is unwrapped under the same
        /// argument name.
        /// </summary>
        internal static ICollection<OblaLio.UICommands.UICommand> Unwrap(
                        string argName,
                        ICollection<Command> wrappers) {
            return CollectionHelper.ConvertAll(wrappers,
                delegate(Command wrapper) {return Unwrap(argName, wrapper);});
        }

        internal static IList<OblaLio.UICommands.UICommand> Unwrap(
                        string argName,
                        IList<Command> wrappers) {
            return ListHelper.ConvertAll(wrappers,
                delegate(Command wrapper) {return Unwrap(argName, wrapper);});
        }

        public static bool operator ==(Command a, Command b) {
            bool aIsNull = object.ReferenceEquals(a, null);
            bool bIsNull = object.ReferenceEquals(b, null);
            // Two nulls are equal and a null never equals a non-null command.
            if (((aIsNull)
                        && (bIsNull))) {
                return true;
            }
            if ((aIsNull
                        || bIsNull)) {
                return false;
            }
            // Uses InnerCommand's own == on the two inner wrappers, so two Command objects around
            // the same inner wrapper compare equal.
            return (a.InnerWrapper == b.InnerWrapper);
        }

        public static bool operator !=(Command a, Command b) {
            // Defined through == so the two operators can never disagree.
            return !(a == b);
        }

        /// <summary>
        /// Routes through ==, so a null other gives false here, as in the operator.
        /// </summary>
        public bool Equals(Command other) {
            return (this == other);
        }

        /// <summary>
        /// Any non-Command object compares as null and so is unequal to this instance.
        /// </summary>
        public override bool Equals(object other) {
            return (this == (other as Command));
        }

        /// <summary>
        /// Built from the inner wrapper, as == is, so equal commands give equal hash codes as long
        /// as InnerCommand's hash code agrees with its own ==.
        /// </summary>
        public override int GetHashCode() {
            return this.InnerWrapper.GetHashCode();
        }

        public event System.EventHandler<System.EventArgs> Executing {
            add {
                // Executing uses its own shim type, unlike the other events, which use the generic
                // shim.
                this.InnerWrapper.Add_Executing(new CommandExecutingEventHandlerShim(value));
            }
            remove {
                this.InnerWrapper.Remove_Executing(new CommandExecutingEventHandlerShim(value));
            }
        }

        /// <summary>
        /// Each add and remove builds a new shim around the delegate, so removing a handler works
        /// only if the inner wrapper matches shims by the delegate they hold.
        /// </summary>
        public event System.EventHandler<System.EventArgs> Executed {
            add {
                this.InnerWrapper.Add_Executed(new EventHandlerShim<System.EventArgs>(value));
            }
            remove {
                this.InnerWrapper.Remove_Executed(new EventHandlerShim<System.EventArgs>(value));
            }
        }

        /// <summary>
        /// Static event raised for any command execution, registered through a fresh server proxy.
        /// </summary>
        public static event System.EventHandler<SubjectEventArgs<Command>> CommandExecuted {
            add {
                SingleCall.Add_CommandExecuted(new EventHandlerShim<SubjectEventArgs<Command>>(value));
            }
            remove {
                SingleCall.Remove_CommandExecuted(new EventHandlerShim<SubjectEventArgs<Command>>(value));
            }
        }

        /// <summary>
        /// Same shim pattern as Executed; the handler is registered on this command's inner wrapper
        /// only.
        /// </summary>
        public event System.EventHandler<System.EventArgs> Updating {
            add {
                this.InnerWrapper.Add_Updating(new EventHandlerShim<System.EventArgs>(value));
            }
            remove {
                this.InnerWrapper.Remove_Updating(new EventHandlerShim<System.EventArgs>(value));
            }
        }

        /// <summary>
        /// A new proxy on every access, so the static members keep no state between calls and each
        /// call reaches the server separately.
        /// </summary>
        static CommandSingleCall SingleCall {
            get {
                return new CommandSingleCall();
            }
        }

        /// <summary>
        /// The command is created on the server through the proxy, and handling of a null or
        /// already used name is decided there.
        /// </summary>
        public static Command Create(string name) {
            return SingleCall.Create(name);
        }

        /// <summary>
        /// Runs this command through its inner wrapper, unlike the static Execute(string), which
        /// passes a name to a proxy.
        /// </summary>
        public void Execute() {
            this.InnerWrapper.Execute();
        }

        public static void Execute(string commandName) {
            SingleCall.Execute(commandName);
        }

        /// <summary>
        /// A non-null task is wrapped in a TaskShim so the server side can call the client's
        /// delegate back.
        /// </summary>
        public static void ExecuteTask(string commandText, Task task) {
            // A null task is silently ignored and nothing is sent to the server.
            if (task == default(Task)) return;
            SingleCall.ExecuteTask(commandText, new TaskShim(task));
        }

        /// <summary>
        /// Each read asks a new proxy, so the result reflects the commands as they are at the time
        /// of the call.
        /// </summary>
        public static System.Collections.Generic.ICollection<Command> AllCommands {
            get {
                return SingleCall.AllCommands;
            }
        }

        /// <summary>
        /// Lookup by name goes to the server; what comes back when no command matches is decided
        /// there.
        /// </summary>
        public static Command GetCommand(string name) {
            return SingleCall.GetCommand(name);
        }

        /// <summary>
        /// Same as the name lookup, but the command is found by a keyboard shortcut.
        /// </summary>
        public static Command GetCommand(Windows.Keys shortcut) {
            return SingleCall.GetCommand(shortcut);
        }

        /// <summary>
        /// index is passed unchanged to the inner wrapper, which places the command in the given
        /// menu at that position.
        /// </summary>
        public void AddToContextMenu(Windows.ContextMenuStrip menu, int index) {
            this.InnerWrapper.AddToContextMenu(menu, index);
        }

        public string Name {
            get {
                return this.InnerWrapper.Name;
            }

            set {
                this.InnerWrapper.Name = value;
            }
        }

        public string Text {
            get {
                return this.InnerWrapper.Text;
            }

            set {
                this.InnerWrapper.Text = value;
            }
        }

        public string ShortText {
            get {
                return this.InnerWrapper.ShortText;
            }

            set {
                this.InnerWrapper.ShortText = value;
            }
        }

        public string Hint {
            get {
                return this.InnerWrapper.Hint;
            }

            set {
                this.InnerWrapper.Hint = value;
            }
        }

        public string DisabledHint {
            get {
                return this.InnerWrapper.DisabledHint;
            }

            set {
                this.InnerWrapper.DisabledHint = value;
            }
        }

        public System.Drawing.Image Image {
            get {
                // Images cross the boundary as streams and are converted back on every get, so
                // each read returns a new Image instance.
                return ImageHelper.FromStream(this.InnerWrapper.Image);
            }

            set {
                this.InnerWrapper.Image = ImageHelper.ToStream(value);
            }
        }

        public System.Drawing.Image LargeImage {
            get {
                // Like Image, this converts the stream on each get, so every read returns a new
                // Image instance.
                return ImageHelper.FromStream(this.InnerWrapper.LargeImage);
            }

            set {
                // The image is converted to a stream before it is handed to the inner wrapper.
                this.InnerWrapper.LargeImage = ImageHelper.ToStream(value);
            }
        }

        public bool IsVisible {
            get {
                return this.InnerWrapper.IsVisible;
            }

            set {
                this.InnerWrapper.IsVisible = value;
            }
        }

        public bool IsEnabled {
            get {
                return this.InnerWrapper.IsEnabled;
            }

            set {
                this.InnerWrapper.IsEnabled = value;
            }
        }

        public bool IsChecked {
            get {
                return this.InnerWrapper.IsChecked;
            }

            set {
                this.InnerWrapper.IsChecked = value;
            }
        }
        public System.Collections.Generic.ICollection<Windows.Keys> Shortcuts {
            get {
                return this.InnerWrapper.Shortcuts;
            }
            set {
                // The whole collection is assigned through the inner wrapper; assign a new
                // collection to change the shortcuts.
                this.InnerWrapper.Shortcuts = value;
            }
        }
        public char ShortcutMnemonic {
            get {
                return this.InnerWrapper.ShortcutMnemonic;
            }
            set {
                this.InnerWrapper.ShortcutMnemonic = value;
            }
        }
        public string KeyTip {
            get {
                return this.InnerWrapper.KeyTip;
            }
            set {
                this.InnerWrapper.KeyTip = value;
            }
        }

        public bool Journal {
            get {
                return this.InnerWrapper.Journal;
            }
            set {
                this.InnerWrapper.Journal = value;
            }
        }

        public object Tag {
            get {
                return this.InnerWrapper.Tag;
            }
            set {
                this.InnerWrapper.Tag = value;
            }
        }

        public string HelpId {
            get {
                return this.InnerWrapper.HelpId;
            }
            set {
                this.InnerWrapper.HelpId = value;
            }
        }

        /// <summary>
        /// After Delete, IsDeleted reports the state held by the inner wrapper.
        /// </summary>
        public void Delete() {
            this.InnerWrapper.Delete();
        }

        public bool IsDeleted {
            get {
                return this.InnerWrapper.IsDeleted;
            }
        }
    }
}
