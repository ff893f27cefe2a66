/*
 * Builds the script text for a blocking-creation command from nullable initializer fields, writing
 * each option line only when its value is set, so an unset value leaves that option out of the
 * recorded script. After the options come the body and sweep-face selections. An Execute call then
 * receives both selections, the options and, if present, the command's name. Values are rendered
 * by a helper chosen by kind: lengths, angles, plain doubles and general parameters.
 */
using OblaLio.Api.Scripting;
using OblaLio.Commands;
using OblaLio.Commands.Script;
using System.Text;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
	public class CreateBlockingScriptGenerator : ScriptGenerator<CreateBlockingCommandInitializer>
	{
		public override string GenerateScript(CreateBlockingCommandInitializer initializer)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("options = CreateBlockingOptions()");
			if (initializer.SolidElementShape != null)
			{
				// The shape is unwrapped with .Value only after the null check, so an unset shape
				// adds no line instead of throwing.
				stringBuilder.AppendLine("options.SolidElementShape = " + ScriptingHelper.GenerateCodeForParameter(initializer.SolidElementShape.Value, null));
			}
			if (initializer.SurfaceElementShape != null)
			{
				stringBuilder.AppendLine("options.SurfaceElementShape = " + ScriptingHelper.GenerateCodeForParameter(initializer.SurfaceElementShape.Value, null));
			}
			if (initializer.BlockingType != null)
			{
				stringBuilder.AppendLine("options.BlockingType = " + ScriptingHelper.GenerateCodeForParameter(initializer.BlockingType.Value, null));
			}
			if (initializer.ElementSize != null)
			{
				stringBuilder.AppendLine("options.ElementSize = " + ScriptingHelper.GenerateCodeForLength(initializer.ElementSize.Value));
			}
			if (initializer.DefeatureSize != null)
			{
				// DefeatureSize is written as a length only when it is greater than zero; zero or
				// a negative value goes through the plain double helper instead, e.g. 0.5 is
				// rendered as a length while 0 is rendered as a bare number.
				double? defeatureSize = initializer.DefeatureSize;
				double num = 0.0;
				if (defeatureSize.GetValueOrDefault() > num & defeatureSize != null)
				{
					stringBuilder.AppendLine("options.DefeatureSize = " + ScriptingHelper.GenerateCodeForLength(initializer.DefeatureSize.Value));
				}
				else
				{
					stringBuilder.AppendLine("options.DefeatureSize = " + ScriptingHelper.GenerateCodeForDouble(initializer.DefeatureSize.Value));
				}
			}
			if (initializer.ConnectTolerance != null)
			{
				// ConnectTolerance and GrowthRate are rendered as plain doubles rather than
				// lengths.
				stringBuilder.AppendLine("options.ConnectTolerance = " + ScriptingHelper.GenerateCodeForDouble(initializer.ConnectTolerance.Value));
			}
			if (initializer.GrowthRate != null)
			{
				stringBuilder.AppendLine("options.GrowthRate = " + ScriptingHelper.GenerateCodeForDouble(initializer.GrowthRate.Value));
			}
			if (initializer.SizeFunctionType != null)
			{
				stringBuilder.AppendLine("options.SizeFunctionType = " + ScriptingHelper.GenerateCodeForParameter(initializer.SizeFunctionType.Value, null));
			}
			if (initializer.CurvatureMinimumSize != null)
			{
				stringBuilder.AppendLine("options.CurvatureMinimumSize = " + ScriptingHelper.GenerateCodeForLength(initializer.CurvatureMinimumSize.Value));
			}
			if (initializer.CurvatureNormalAngle != null)
			{
				stringBuilder.AppendLine("options.CurvatureNormalAngle = " + ScriptingHelper.GenerateCodeForAngle(initializer.CurvatureNormalAngle.Value));
			}
			if (initializer.ProximityMinimumSize != null)
			{
				stringBuilder.AppendLine("options.ProximityMinimumSize = " + ScriptingHelper.GenerateCodeForLength(initializer.ProximityMinimumSize.Value));
			}
			if (initializer.NumberOfCellsAcrossGap != null)
			{
				stringBuilder.AppendLine("options.NumberOfCellsAcrossGap = " + ScriptingHelper.GenerateCodeForParameter(initializer.NumberOfCellsAcrossGap.Value, null));
			}
			if (initializer.ProximitySizeFunctionSources != null)
			{
				stringBuilder.AppendLine("options.ProximitySizeFunctionSources = " + ScriptingHelper.GenerateCodeForParameter(initializer.ProximitySizeFunctionSources.Value, null));
			}
			if (initializer.MidsideNodes != null)
			{
				stringBuilder.AppendLine("options.MidsideNodes = " + ScriptingHelper.GenerateCodeForParameter(initializer.MidsideNodes.Value, null));
			}
			// The block file name is recorded only for the BlockFile blocking type; for any other
			// type, or when no type is set, the name is left out even if the initializer carries
			// one.
			if (initializer.BlockingType != null && initializer.BlockingType == BlockingDecompositionType.BlockFile)
			{
				stringBuilder.AppendLine("options.BlockFileName = " + ScriptingHelper.GenerateCodeForParameter(initializer.BlockFileName, null));
			}
			ICommandInfo commandInfo = initializer.CommandInfo;
			// When command info exists, its name becomes a trailing Execute argument after the
			// options.
			string str = (commandInfo == null) ? string.Empty : (", " + commandInfo.Name);
			stringBuilder.AppendLine("bodySelection = " + initializer.BodySelection.GenerateSelection(false));
			stringBuilder.AppendLine("sweepFaceSelection = " + initializer.SweepFaceSelection.GenerateSelection(false));
			stringBuilder.AppendLine("result = CreateBlocking.Execute(bodySelection, sweepFaceSelection, options" + str + ")");
			return stringBuilder.ToString();
		}
	}
}
