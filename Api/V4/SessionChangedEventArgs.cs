namespace OblaLio.Api.V4 {
    using System;
    using OblaLio.Geometry;

    /// <summary>
    /// Provides data for the <see cref="Application.SessionChanged">Application.SessionChanged</see> event.
    /// This event is raised when a command that changes the session has completed successfully.
    /// </summary>
    [Serializable]
    public class SessionChangedEventArgs : EventArgs{
        /// <summary>
        /// Keeps the host's committed-command arguments and reads them on demand, so the properties
        /// reflect whatever the wrapped object holds.
        /// </summary>
        readonly OblaLio.CommandCommittedEventArgs subject;
        /// <summary>
        /// Internal so that only the server side builds these, from a command that has already
        /// completed.
        /// </summary>
        internal SessionChangedEventArgs(OblaLio.CommandCommittedEventArgs subject) {
            this.subject = subject;
        }
        /// <summary>
        /// Gets the name of the user command. 
        /// For details about user commands, see <see cref="Command"/>.
        /// </summary>
        public string Name {
            get {
                return subject.Name;
            }
        }
        /// <summary>
        /// Returns if the last command recorded an undo step
        /// </summary>
        public bool UndoStepAdded {
            get {
                return subject.UndoStepAdded;
            }
        }
    }
}
