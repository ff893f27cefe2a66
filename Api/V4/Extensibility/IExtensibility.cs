using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4.Extensibility
{
    /// <summary>
    /// Entry points that add-ins implement.
    /// </summary>
    public interface IExtensibility
    {
        /// <summary>
        /// Connect this Add-In.
        /// </summary>
        bool Connect();

        /// <summary>
        /// Disconnect this Add-In.
        /// </summary>
        void Disconnect();
    }
}
