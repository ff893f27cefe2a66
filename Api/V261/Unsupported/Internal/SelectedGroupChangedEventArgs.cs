using System;
using System.Collections.Generic;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Event args for the SelectedGroupChanged event
    /// </summary>
    public class SelectedGroupChangedEventArgs : EventArgs
    {
        public SelectedGroupChangedEventArgs(ICollection<Group> selectedGroups)
        {
            SelectedGroups = selectedGroups;
        }

        /// <summary>
        /// Gets a list of currently selected/active groups
        /// </summary>
        public ICollection<Group> SelectedGroups { get; }

    }
}
