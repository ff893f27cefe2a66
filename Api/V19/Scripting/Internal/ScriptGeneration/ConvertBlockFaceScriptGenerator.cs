/*
 * Produces the script for converting block faces. It writes an options object whose two optional
 * settings appear when verbose recording is on or the value is set, then three selections and an
 * Execute call that takes them together with the options.
 */
using OblaLio.Api.Scripting;
using OblaLio.Commands;
using OblaLio.Commands.Script;
using OblaLio.UserInterface;
using System.Text;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
	public class ConvertBlockFaceScriptGenerator : ScriptGenerator<ConvertBlockFaceCommandInitializer>
	{
		public override string GenerateScript(ConvertBlockFaceCommandInitializer initializer)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("options = ConvertBlockFaceOptions()");
			// In verbose mode the line is written even when ConvertType has no value, so the
			// recorded script shows the option either way; otherwise an unset value leaves the
			// option out of the script.
			if (Session.Current.ScriptingContext.ScriptRecordManager.VerboseRecord || initializer.ConvertType.HasValue)
			{
				stringBuilder.AppendLine("options.ConvertType = " + ScriptingHelper.GenerateCodeForParameter(initializer.ConvertType, null));
			}
			if (Session.Current.ScriptingContext.ScriptRecordManager.VerboseRecord || initializer.ElementShape.HasValue)
			{
				stringBuilder.AppendLine("options.ElementShape = " + ScriptingHelper.GenerateCodeForParameter(initializer.ElementShape, null));
			}
			ICommandInfo commandInfo = initializer.CommandInfo;
			string str = (commandInfo == null) ? string.Empty : (", " + commandInfo.Name);
			stringBuilder.AppendLine("faceSelection = " + initializer.FaceSelection.GenerateSelection(false));
			stringBuilder.AppendLine("sideVertexSelection = " + initializer.SideVertexSelection.GenerateSelection(false));
			stringBuilder.AppendLine("endVertexSelection = " + initializer.EndVertexSelection.GenerateSelection(false));
			stringBuilder.AppendLine("result = ConvertBlockFace.Execute(faceSelection, sideVertexSelection, endVertexSelection, options" + str + ")");
			return stringBuilder.ToString();
		}
	}
}
