/*
 * Wraps the modeler's own inspection result for API callers; instances come only through Wrap,
 * because the constructor is private.
 */
namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// The defects that the modeler's inspector found.
    /// </summary>
    public class InspectResult
    {
        private readonly OblaLio.InspectResult result;

        private InspectResult(OblaLio.InspectResult result)
        {
            this.result = result;
        }

        internal static InspectResult Wrap(OblaLio.InspectResult result)
        {
            // A null modeler result gives null rather than an empty wrapper.
            return result == null ? null : new InspectResult(result);
        }
    }
}
