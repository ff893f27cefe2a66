/*
 * Generates the script for a boundary-layer creation command. It reads all inflation settings from
 * the initializer's InflationInputs and writes them without condition onto a new options object. A
 * primary and a secondary selection are then emitted and passed with the options to Execute.
 */
using OblaLio.Api.Scripting;
using OblaLio.Commands;
using OblaLio.Commands.Script;
using System.Text;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
	public class CreateBoundaryLayersScriptGenerator : ScriptGenerator<AmiCreateBoundaryLayersControlCommandInitializer>
	{
		public override string GenerateScript(AmiCreateBoundaryLayersControlCommandInitializer initializer)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("options = CreateBoundaryLayersOptions()");
			// Every option is read through InflationInputs, so a null InflationInputs would throw
			// here before any script is returned.
			stringBuilder.AppendLine("options.InflationOptions = " + ScriptingHelper.GenerateCodeForParameter(initializer.InflationInputs.InflationOptions, null));
			stringBuilder.AppendLine("options.NumLayers = " + ScriptingHelper.GenerateCodeForParameter(initializer.InflationInputs.NumLayers, null));
			stringBuilder.AppendLine("options.MaxLayers = " + ScriptingHelper.GenerateCodeForParameter(initializer.InflationInputs.MaxLayers, null));
			// FirstLayerHeight and MaxThickness are lengths and use the length helper; counts,
			// ratios and rates use the general parameter helper.
			stringBuilder.AppendLine("options.FirstLayerHeight = " + ScriptingHelper.GenerateCodeForLength(initializer.InflationInputs.FirstLayerHeight));
			stringBuilder.AppendLine("options.FirstAspectRatio = " + ScriptingHelper.GenerateCodeForParameter(initializer.InflationInputs.FirstAspectRatio, null));
			stringBuilder.AppendLine("options.AspectRatio = " + ScriptingHelper.GenerateCodeForParameter(initializer.InflationInputs.AspectRatio, null));
			stringBuilder.AppendLine("options.InflationGrowthRate = " + ScriptingHelper.GenerateCodeForParameter(initializer.InflationInputs.InflationGrowthRate, null));
			stringBuilder.AppendLine("options.TransitionRatio = " + ScriptingHelper.GenerateCodeForParameter(initializer.InflationInputs.TransitionRatio, null));
			stringBuilder.AppendLine("options.MaxThickness = " + ScriptingHelper.GenerateCodeForLength(initializer.InflationInputs.MaxThickness));
			ICommandInfo commandInfo = initializer.CommandInfo;
			// With command info, its name is appended after options as an extra Execute argument;
			// otherwise nothing is appended.
			string str = (commandInfo == null) ? string.Empty : (", " + commandInfo.Name);
			stringBuilder.AppendLine("selection = " + initializer.Selection.GenerateSelection(false));
			stringBuilder.AppendLine("secondarySelection = " + initializer.SecondarySelection.GenerateSelection(false));
			stringBuilder.AppendLine("result = CreateBoundaryLayers.Execute(selection, secondarySelection, options" + str + ")");
			return stringBuilder.ToString();
		}
	}
}
