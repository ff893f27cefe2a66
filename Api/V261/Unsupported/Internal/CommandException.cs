using System;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Api.V4;

    /// <summary>
    /// The exception client code throws inside a write block to end it with a status message.
    /// </summary>
    public class CommandException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandException"/> class.
        /// </summary>
        /// <param name="message">The status message.</param>
        /// <param name="messageType">The type of the status message.</param>
        /// <param name="task">The task run when the status message is clicked.</param>
        public CommandException(string message, StatusMessageType messageType, Task task)
            : base(message)
        {
            MessageType = messageType;
            TaskShim = new TaskShim(task);
        }

        /// <summary>
        /// Gets the type of the status message.
        /// </summary>
        public StatusMessageType MessageType { get; }

        internal TaskShim TaskShim { get; }
    }
}
