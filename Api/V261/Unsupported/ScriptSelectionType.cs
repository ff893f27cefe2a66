namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// How generated script code names the objects it selects.
    /// </summary>
    public enum ScriptSelectionType
    {
        /// <summary>
        /// By a smart variable, as the script recorder names them.
        /// </summary>
        SmartVariable,

        /// <summary>
        /// By index.
        /// </summary>
        Index,

        /// <summary>
        /// By id.
        /// </summary>
        Id
    }
}
