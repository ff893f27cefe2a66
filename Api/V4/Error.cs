using System;

namespace OblaLio.Api.V4
{
    internal static class Error
    {
        public static Exception UnexpectedCase(string message)
        {
            // The message is used as given, without any added context.
            return new InvalidOperationException(message);
        }

        /// <summary>
        /// A new exception on each read, for an operation the application reported as not done.
        /// </summary>
        public static Exception OperationFailed
        {
            get { return new InvalidOperationException("The operation failed."); }
        }

        /// <summary>
        /// A new exception on each read, for a change to an object that cannot be changed.
        /// </summary>
        public static Exception ReadOnly
        {
            get { return new InvalidOperationException("The object is read-only."); }
        }

        /// <summary>
        /// Arguments the operation does not accept, with the reason as given.
        /// </summary>
        public static Exception InvalidArguments(string message)
        {
            return new ArgumentException(message);
        }
    }
}
