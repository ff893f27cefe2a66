namespace OblaLio.Api.V19.Scripting.Commands
{
    /// <summary>
    /// The mode in which a window shows its design.
    /// </summary>
    public enum InteractionMode
    {
        /// <summary>
        /// The three-dimensional view of the solids.
        /// </summary>
        Solid,

        /// <summary>
        /// The sketch plane, on which curves are sketched.
        /// </summary>
        Sketch
    }
}
