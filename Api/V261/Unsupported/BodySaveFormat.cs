namespace OblaLio.Api.V261.Unsupported
{
    /// <summary>
    /// The format in which bodies are saved.
    /// </summary>
    public enum BodySaveFormat
    {
        /// <summary>
        /// The modeler's binary format.
        /// </summary>
        Binary
    }
}
