/*
 * Maps the scripting helper's feature-track message type onto the public API enum.
 */
using OblaLio.Commands.Scripting.Helpers;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    internal static class FeatureTrackMessageHelper
    {
        /// <summary>
        /// Only Error and Warning have public counterparts; any other value throws
        /// ArgumentOutOfRangeException with the value attached.
        /// </summary>
        public static FeatureTrackMessageType ToExternal(this APIHelper.FeatureTrackMessageType type)
        {
            switch (type)
            {
                case APIHelper.FeatureTrackMessageType.Error:
                    return FeatureTrackMessageType.Error;
                case APIHelper.FeatureTrackMessageType.Warning:
                    return FeatureTrackMessageType.Warning;

                default:
                    throw new System.ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
