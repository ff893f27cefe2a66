using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V4;

namespace OblaLio.Api.V19.Scripting.Commands.CommandResults
{
    /// <summary>
    /// The result of a sketch command: whether it was executed, and the curves it created or
    /// modified.
    /// </summary>
    public class SketchCurveResult : CommandResult
    {
        internal SketchCurveResult(bool success, ICollection<OblaLio.Sketch.ISketchCurve> curves)
            : base(success)
        {
            CreatedCurves = curves == null ? new List<IDesignCurve>() : curves.Select(DesignCurveGeneral.Wrap).ToList();
        }

        /// <summary>
        /// Gets the curves that the command created or modified; empty if it was not executed.
        /// </summary>
        public ICollection<IDesignCurve> CreatedCurves { get; private set; }
    }
}
