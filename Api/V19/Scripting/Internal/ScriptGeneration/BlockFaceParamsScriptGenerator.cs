/*
 * Writes the script for a block-face mesh parameter command. It creates a fresh options object,
 * assigns every size, growth, curvature and proximity setting in turn with no condition, then
 * emits the face selection and an Execute call that uses both. The assignments are independent of
 * one another, so their order only affects the text produced.
 */
using OblaLio.Api.Scripting;
using OblaLio.Commands;
using OblaLio.Commands.Script;
using System.Text;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
	public class BlockFaceParamsScriptGenerator : ScriptGenerator<BlockFaceMeshParamsCommandInitializer>
	{
		public override string GenerateScript(BlockFaceMeshParamsCommandInitializer initializer)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("options = BlockFaceParamsOptions()");
			stringBuilder.AppendLine("options.ElementSize = " + ScriptingHelper.GenerateCodeForLength(initializer.ElementSize));
			stringBuilder.AppendLine("options.DefeatureSize = " + ScriptingHelper.GenerateCodeForLength(initializer.DefeatureSize));
			stringBuilder.AppendLine("options.GrowthRate = " + ScriptingHelper.GenerateCodeForParameter(initializer.GrowthRate, null));
			stringBuilder.AppendLine("options.GrowthHeight = " + ScriptingHelper.GenerateCodeForLength(initializer.GrowthHeight));
			stringBuilder.AppendLine("options.SizeFunction = " + ScriptingHelper.GenerateCodeForParameter(initializer.SizeFunction, null));
			stringBuilder.AppendLine("options.CurvatureMinSize = " + ScriptingHelper.GenerateCodeForLength(initializer.CurvatureMinSize));
			// The normal angle goes through the angle helper, while the sizes and heights around
			// it use the length helper; the remaining values go through the general parameter
			// helper.
			stringBuilder.AppendLine("options.CurvatureNormalAngle = " + ScriptingHelper.GenerateCodeForAngle(initializer.CurvatureNormalAngle));
			stringBuilder.AppendLine("options.ProximityDirection = " + ScriptingHelper.GenerateCodeForParameter(initializer.ProximityDirection, null));
			stringBuilder.AppendLine("options.ProximityMinSize = " + ScriptingHelper.GenerateCodeForLength(initializer.ProximityMinSize));
			stringBuilder.AppendLine("options.NumCellsAcrossGap = " + ScriptingHelper.GenerateCodeForParameter(initializer.NumCellsAcrossGap, null));
			stringBuilder.AppendLine("options.ProximitySizeFunctionSource = " + ScriptingHelper.GenerateCodeForParameter(initializer.ProximitySizeFunctionSource, null));
			ICommandInfo commandInfo = initializer.CommandInfo;
			// A command with info adds its name as an extra Execute argument after the options;
			// without it the trailing text is empty and the call takes just the selection and
			// options.
			string str = (commandInfo == null) ? string.Empty : (", " + commandInfo.Name);
			stringBuilder.AppendLine("faceSelection = " + initializer.FaceSelection.GenerateSelection(false));
			stringBuilder.AppendLine("result = BlockFaceParams.Execute(faceSelection, options" + str + ")");
			return stringBuilder.ToString();
		}
	}
}
