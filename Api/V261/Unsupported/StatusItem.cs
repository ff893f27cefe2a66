using System;
using OblaLio.Api.V4;

namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// A message shown in the status bar.
    /// </summary>
    [Serializable]
    public class StatusItem
    {
        internal StatusItem(string message, StatusMessageType type)
        {
            Message = message;
            Type = type;
        }

        /// <summary>
        /// The text of the message.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// The severity of the message.
        /// </summary>
        public StatusMessageType Type { get; private set; }
    }

    internal static class StatusMessageTypeHelper
    {
        internal static StatusMessageType GetExternalType(Enum type)
        {
            return (StatusMessageType)Enum.Parse(typeof(StatusMessageType), type.ToString());
        }
    }
}
