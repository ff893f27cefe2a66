namespace OblaLio.Api.V4
{
    using Linq = System.Linq;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Geometry;
    using OblaLio.Collections;

    internal static class NameHelper
    {
        public static string GetName(IWrapper_IEvaluation wrapper)
        {
            // An object with no name gives an empty string, never null.
            string name;
            if (CaptionHelper.TryGetName(wrapper.Subject, out name))
            {
                return name;
            }
            return string.Empty;
        }
        
        public static void SetName(IWrapper_IEvaluation wrapper, string value)
        {
            // Names must be non-empty and have no leading or trailing white space, since the check
            // rejects any value that trimming would change.
            Argument.StringIsNotEmpty("value", value);
            Argument.StringIsNotTrimmable("value", value);
            CaptionHelper.SetName(wrapper.Subject, value);
        }
    }
}
