using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4.Extensibility
{
    /// <summary>
    /// Hook for setting up an add-in command.
    /// </summary>
    public interface ICommandExtensibility
    {
        /// <summary>
        /// Initialize the command.
        /// </summary>
        void Initialize();
    }
}
