using System.Collections.Generic;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Represent a ribbon tab with ribbon groups.
    /// </summary>
    public class RibbonTab
    {
        /// <summary>
        /// The command associated with the ribbon tab.
        /// </summary>
        public Command Command { get; internal set; }

        /// <summary>
        /// A collection of the groups within the ribbon tab.
        /// </summary>
        public ICollection<RibbonGroup> Groups { get; internal set; }
    }
}
