/*
 * Builds the set-mirror-line script in two steps. UpdatePreScript stores selection text for the
 * command's evaluations, and GenerateScript writes it into a selection assignment followed by
 * SetMirrorLine with the Enable flag. UpdatePreScript must run first for the same command.
 */
using System.Text;
using OblaLio.Api.Scripting;
using OblaLio.Commands;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public class SetMirrorLineScriptGenerator : ScriptGenerator<SetMirrorCommandScripter>
    {
        public SetMirrorLineScriptGenerator()
            : base("SetMirrorLine")
        {
            
        }

        /// <summary>
        /// Shared between the two calls. If UpdatePreScript has not run, this holds the previous
        /// command's text, or null, which string.Format writes as empty.
        /// </summary>
        private string _selection;

        public override void UpdatePreScript(SetMirrorCommandScripter initializer)
        {

            _selection = ScriptingHelper.GenerateSelection(initializer.Evals, null);
        }

        public override string GenerateScript(SetMirrorCommandScripter initializer)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("selection = {0}", _selection));
            sb.AppendLine(string.Format("result = SketchHelper.SetMirrorLine(selection, {0})\n", ScriptingHelper.GenerateCodeForParameter(initializer.Enable)));
            
            return sb.ToString();
        }
    }
}
