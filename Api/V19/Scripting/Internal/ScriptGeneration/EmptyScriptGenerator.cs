/*
 * Emits the script no-op statement pass for commands whose initializer carries nothing to record.
 */
using OblaLio.Api.Scripting;
using OblaLio.Commands;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class EmptyScriptGenerator : ScriptGenerator<EmptyCommandInitializer>
    {
        public override string GenerateScript(EmptyCommandInitializer initializer)
        {
            return "pass";
        }
    }
}
