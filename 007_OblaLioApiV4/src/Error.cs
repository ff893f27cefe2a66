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
    }
}
