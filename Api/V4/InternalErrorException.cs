/*
 * Exception type for internal errors, deriving from ApplicationException, whose constructors pass
 * the message and inner exception to the base.
 */
using System;

namespace OblaLio.Api.V4
{
    public class InternalErrorException : ApplicationException
    {
        public InternalErrorException()
        {
        }

        public InternalErrorException(String message)
            : base(message)
        {
        }

        public InternalErrorException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
