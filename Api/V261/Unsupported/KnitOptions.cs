namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// Options that control how bodies are knit together.
    /// </summary>
    public class KnitOptions
    {
        private readonly OblaLio.Modeler.KnitOptions options = new OblaLio.Modeler.KnitOptions();

        internal static OblaLio.Modeler.KnitOptions UnWrap(KnitOptions options)
        {
            return options == null ? null : options.options;
        }
    }
}
