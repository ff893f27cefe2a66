using System.Collections.Generic;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a group in a ribbon tab.
    /// </summary>
    public class RibbonGroup
    {
        /// <summary>
        /// The name of the group displayed in the ribbon.
        /// </summary>
        public string Text { get; internal set; }

        /// <summary>
        /// The collection of items in the group.
        /// </summary>
        public ICollection<Command> Items { get; internal set; }
    }
}
