using System.Collections.Generic;

namespace OblaLio.Api.V19.Scripting.Selection
{
    /// <summary>
    /// A selection of objects that a script passes to a command.
    /// </summary>
    public interface ISelection
    {
        /// <summary>
        /// Gets the selected objects.
        /// </summary>
        /// <returns>The selected objects.</returns>
        ICollection<IEvaluation> GetEvaluations();
    }
}
