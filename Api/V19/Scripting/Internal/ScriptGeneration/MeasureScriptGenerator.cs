using OblaLio.Api.Scripting;
using OblaLio.Commands;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    /// <summary>
    /// Generates script for the Measure Command
    /// </summary>
    public partial class MeasureScriptGenerator : ScriptGenerator<MeasureCommandInitializer>
    {
        public MeasureScriptGenerator()
            : base("Measure")
        {
        }
    }
}
