/*
 * Turns a block-edge mesh parameter command's recorded inputs into script text. It builds an
 * options object and assigns every option without condition, then emits the edge and source-edge
 * selections and passes them with the options to an Execute call. Each output line is a separate
 * assignment, so the script defines the options and selections before the call that uses them.
 */
using OblaLio.Api.Scripting;
using OblaLio.Commands;
using OblaLio.Commands.Script;
using System.Text;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
	public class BlockEdgeParamsScriptGenerator : ScriptGenerator<BlockEdgeMeshParamsCommandInitializer>
	{
		public override string GenerateScript(BlockEdgeMeshParamsCommandInitializer initializer)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// LinkSourceBlockEdge is held as a number on the initializer but written to the script
			// as a boolean: any nonzero value, e.g. 1 or -1, becomes true, and only 0 becomes
			// false.
			bool linkSourceBlockEdge = initializer.LinkSourceBlockEdge != 0;
			stringBuilder.AppendLine("options = BlockEdgeParamsOptions()");
			// Lengths go through GenerateCodeForLength and other values through
			// GenerateCodeForParameter, so the helper chosen for each option decides how its value
			// is rendered.
			stringBuilder.AppendLine("options.SizeMode = " + ScriptingHelper.GenerateCodeForParameter(initializer.SizeMode, null));
			stringBuilder.AppendLine("options.NumberDivision = " + ScriptingHelper.GenerateCodeForParameter(initializer.NumberDivision, null));
			stringBuilder.AppendLine("options.ElementSize = " + ScriptingHelper.GenerateCodeForLength(initializer.ElementSize));
			stringBuilder.AppendLine("options.Behavior = " + ScriptingHelper.GenerateCodeForParameter(initializer.Behavior, null));
			stringBuilder.AppendLine("options.Bias = " + ScriptingHelper.GenerateCodeForParameter(initializer.Bias, null));
			stringBuilder.AppendLine("options.BiasOption = " + ScriptingHelper.GenerateCodeForParameter(initializer.BiasOption, null));
			stringBuilder.AppendLine("options.BiasFactor = " + ScriptingHelper.GenerateCodeForParameter(initializer.BiasFactor, null));
			stringBuilder.AppendLine("options.LeftSpacing = " + ScriptingHelper.GenerateCodeForLength(initializer.LeftSpacing));
			stringBuilder.AppendLine("options.RightSpacing = " + ScriptingHelper.GenerateCodeForLength(initializer.RightSpacing));
			stringBuilder.AppendLine("options.LeftGrowthRate = " + ScriptingHelper.GenerateCodeForParameter(initializer.LeftGrowthRate, null));
			stringBuilder.AppendLine("options.RightGrowthRate = " + ScriptingHelper.GenerateCodeForParameter(initializer.RightGrowthRate, null));
			stringBuilder.AppendLine("options.CopyToParallelEdges = " + ScriptingHelper.GenerateCodeForParameter(initializer.CopytoParallelEdges, null));
			stringBuilder.AppendLine("options.LinkSourceBlockEdge = " + ScriptingHelper.GenerateCodeForParameter(linkSourceBlockEdge, null));
			ICommandInfo commandInfo = initializer.CommandInfo;
			// When the command has info, its name is appended as a trailing Execute argument, e.g.
			// ", Name"; with none, the call ends at options.
			string str = (commandInfo == null) ? string.Empty : (", " + commandInfo.Name);
			stringBuilder.AppendLine("edgeSelection = " + initializer.EdgeSelection.GenerateSelection(false));
			stringBuilder.AppendLine("sourceEdge = " + initializer.SourceEdge.GenerateSelection(false));
			stringBuilder.AppendLine("result = BlockEdgeParams.Execute(edgeSelection, sourceEdge, options" + str + ")");
			return stringBuilder.ToString();
		}
	}
}
