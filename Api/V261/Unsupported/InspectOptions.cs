namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// Options that govern how the modeler inspects topology.
    /// </summary>
    public class InspectOptions
    {
        private readonly OblaLio.InspectOptions options = new OblaLio.InspectOptions();

        internal static OblaLio.InspectOptions UnWrap(InspectOptions options)
        {
            return options == null ? null : options.options;
        }
    }
}
