using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4.Extensibility
{
    /// <summary>
    /// Lets an add-in supply its own ribbon definition.
    /// </summary>
    public interface IRibbonExtensibility
    {
        /// <summary>
        /// Get the Ribbon UI XML
        /// </summary>
        /// <returns>The string is the xml that dictates the ribbon behavior.</returns>
        string GetCustomUI();
    }
}
