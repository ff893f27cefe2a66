using System.Text;
using OblaLio.Commands;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
    public partial class MeasureScriptGenerator
    {
        /// <summary>
        /// Gives the script that measures the objects the command measured.
        /// </summary>
        /// <param name="initializer">The measure command.</param>
        /// <returns>The script text.</returns>
        public override string GenerateScript(MeasureCommandInitializer initializer)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("selection = {0}", ScriptingHelper.GenerateSelection(initializer.Selection)));
            sb.AppendLine(string.Format("result = {0}.Execute(selection)", Name));
            return sb.ToString();
        }
    }
}
