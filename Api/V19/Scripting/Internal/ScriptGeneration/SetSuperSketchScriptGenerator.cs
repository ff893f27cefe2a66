/*
 * Emits a single SketchHelper.StartConstraintSketching call followed by a blank line, using none
 * of the initializer's data.
 */
using System.Text;
using OblaLio.Api.Scripting;
using OblaLio.Commands;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class SetSuperSketchScriptGenerator : ScriptGenerator<SetNewSketchCommandInitializer>
    {
        public SetSuperSketchScriptGenerator()
            : base("SetSuperSketch")
        {
            
        }


        public override string GenerateScript(SetNewSketchCommandInitializer initializer)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("result = SketchHelper.StartConstraintSketching()\n");
            
            return sb.ToString();
        }
    }
}
