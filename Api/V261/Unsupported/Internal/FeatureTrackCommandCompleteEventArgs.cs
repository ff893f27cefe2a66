using System;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    
    /// <summary>
    /// Event args for the FeatureTrackCommandComplete event
    /// </summary>
    [Serializable]
    public class FeatureTrackCommandCompleteEventArgs : EventArgs
    {
    }
}
