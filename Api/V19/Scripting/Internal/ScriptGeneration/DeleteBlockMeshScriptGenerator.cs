/*
 * Produces the script for deleting block mesh. It puts the delete settings on a new options
 * object, writes the selection, and ends with an Execute call that takes both.
 */
using OblaLio.Api.Scripting;
using OblaLio.Commands;
using System.Text;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
	public class DeleteBlockMeshScriptGenerator : ScriptGenerator<DeleteBlockMeshCommandInitializer>
	{
		public override string GenerateScript(DeleteBlockMeshCommandInitializer initializer)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("options = DeleteBlockMeshOptions()");
			stringBuilder.AppendLine("options.DeleteMeshSettings = " + ScriptingHelper.GenerateCodeForParameter(initializer.DeleteMeshSettings, null));
			stringBuilder.AppendLine("selection = " + initializer.Selection.GenerateSelection(false));
			// No command name is appended here, so Execute always gets just the selection and
			// options.
			stringBuilder.AppendLine("result = DeleteBlockMesh.Execute(selection, options)");
			return stringBuilder.ToString();
		}
	}
}
