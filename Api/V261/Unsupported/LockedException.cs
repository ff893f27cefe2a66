using System;

namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// The exception thrown when an operation cannot change what it was asked to change.
    /// </summary>
    [Serializable]
    public class LockedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LockedException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public LockedException(string message)
            : base(message)
        {
            OriginalMessage = message;
        }

        /// <summary>
        /// Gets the message the exception was thrown with.
        /// </summary>
        public string OriginalMessage { get; }
    }
}
