using System;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    /// <summary>
    /// Event args for the FeatureTrackMessageEvent event
    /// </summary>
    [Serializable]
    public class FeatureTrackMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureTrackMessageEventArgs"/> class
        /// </summary>
        /// <param name="script">The message</param>
        /// <param name="type">The type of message</param>
        public FeatureTrackMessageEventArgs(string script, FeatureTrackMessageType type)
        {
            Type = type;
            Message = script;
        }

        /// <summary>
        /// Gets the type of message.
        /// </summary>
        public FeatureTrackMessageType Type { get; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message { get; }
    }
}
