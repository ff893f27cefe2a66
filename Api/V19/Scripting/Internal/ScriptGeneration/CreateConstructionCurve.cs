/*
 * Turns a set-construction-curve command into two script lines. The first assigns a selection
 * built from the command's curves. The second calls SketchHelper.SetConstructionCurve on that
 * selection, with the construction flag rendered as a script parameter.
 */
using System.Linq;
using System.Text;
using OblaLio.Api.Scripting;
using OblaLio.Commands;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class CreateConstructionCurve : ScriptGenerator<SetSketchCurveConstructionCommandInitializer>
    {
        public CreateConstructionCurve()
            : base("CreateConstructionCurve")
        {
            
        }

        public override string GenerateScript(SetSketchCurveConstructionCommandInitializer initializer)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("selection = {0}", ScriptingHelper.GenerateSelection(initializer.Curves.Cast<IEvaluation>().ToList())));
            // The embedded \n plus AppendLine leaves a blank line after the call, separating it
            // from whatever script follows.
            sb.AppendLine(string.Format("result = SketchHelper.SetConstructionCurve(selection, {0})\n", ScriptingHelper.GenerateCodeForParameter(initializer.Construction)));


            return sb.ToString();
        }
    }
}
