namespace OblaLio.Api.V261.Unsupported.Internal
{
    /// <summary>
    /// The type of a feature-track message.
    /// </summary>
    public enum FeatureTrackMessageType
    {
        /// <summary>
        /// An error.
        /// </summary>
        Error,

        /// <summary>
        /// A warning.
        /// </summary>
        Warning
    }
}
