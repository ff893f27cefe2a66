namespace OblaLio.Api.V19
{
    /// <summary>
    /// How the faces of a body are filled when shown.
    /// </summary>
    public enum FillStyle
    {
        /// <summary>
        /// Not filled.
        /// </summary>
        Empty,

        /// <summary>
        /// Filled and opaque.
        /// </summary>
        Opaque,

        /// <summary>
        /// Filled, opaque and shown as metal.
        /// </summary>
        OpaqueMetal,

        /// <summary>
        /// Filled and transparent.
        /// </summary>
        Transparent,

        /// <summary>
        /// The application's default fill.
        /// </summary>
        Default
    }
}
