namespace OblaLio.Api.V19.Scripting.Internal
{
    /// <summary>
    /// How the number of selected objects is compared with the count a command asks for.
    /// </summary>
    internal enum ValidationComparer
    {
        /// <summary>
        /// Exactly that many.
        /// </summary>
        EQ
    }
}
