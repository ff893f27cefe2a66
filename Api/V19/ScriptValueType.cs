namespace OblaLio.Api.V19
{
    /// <summary>
    /// The kind of value a script parameter holds.
    /// </summary>
    public enum ScriptValueType
    {
        /// <summary>
        /// A length, in metres.
        /// </summary>
        Length
    }
}
