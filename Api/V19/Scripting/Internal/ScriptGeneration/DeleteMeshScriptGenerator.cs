/*
 * Writes the script for deleting mesh objects. It puts the delete settings on a new options
 * object, emits the selection, and ends with an Execute call that takes both.
 */
using OblaLio.Api.Scripting;
using OblaLio.Commands;
using OblaLio.Commands.Script;
using System.Text;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
	public class DeleteMeshScriptGenerator : ScriptGenerator<AmiDeleteMeshObjectsCommandInitializer>
	{
		public override string GenerateScript(AmiDeleteMeshObjectsCommandInitializer initializer)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("options = DeleteMeshOptions()");
			stringBuilder.AppendLine("options.DeleteMeshSettings = " + ScriptingHelper.GenerateCodeForParameter(initializer.DeleteMeshSettings, null));
			ICommandInfo commandInfo = initializer.CommandInfo;
			// If command info exists, its name is passed as a third Execute argument; with none,
			// the call takes only selection and options.
			string str = (commandInfo == null) ? string.Empty : (", " + commandInfo.Name);
			stringBuilder.AppendLine("selection = " + initializer.Selection.GenerateSelection(false));
			stringBuilder.AppendLine("result = DeleteMesh.Execute(selection, options" + str + ")");
			return stringBuilder.ToString();
		}
	}
}
