namespace OblaLio.Api.V4
{
    /// <summary>
    /// An ACIS version.
    /// </summary>
    public enum AcisVersion
    {
        /// <summary>
        /// ACIS version 15.0
        /// </summary>
        V15,
        /// <summary>
        /// ACIS version 16.0
        /// </summary>
        V16,
        /// <summary>
        /// ACIS version 17.0
        /// </summary>
        V17,
        /// <summary>
        /// ACIS version 18.0
        /// </summary>
        V18,
        /// <summary>
        /// ACIS version 7.0
        /// </summary>
        V7
    }
}
