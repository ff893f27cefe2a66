/*
 * Writes the script for a mesh creation command, choosing which options appear from the blocking
 * type and the size function. Every option is nullable and emitted only when set. Cartesian
 * blocking swaps the defeaturing and connect-tolerance group for Cartesian size, grid spacing and
 * key point settings. The curvature and proximity group is written only for a non-Fixed size
 * function, and the block file settings only for the BlockFile type. The options and the body and
 * sweep-face selections then feed one Execute call.
 */
using OblaLio.Api.Scripting;
using OblaLio.Commands;
using OblaLio.Commands.Script;
using System.Text;

namespace OblaLio.Api.V19.Scripting.Internal.ScriptGeneration
{
	public class CreateMeshScriptGenerator : ScriptGenerator<AmiCreateEditMeshCommandInitializer>
	{
		public override string GenerateScript(AmiCreateEditMeshCommandInitializer initializer)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Both flags are false when BlockingType is unset, so an unset type takes the
			// non-Cartesian branch and writes no block file settings.
			bool isCartesian = initializer.BlockingType != null && initializer.BlockingType == BlockingDecompositionType.Cartesian;
			bool isBlockFile = initializer.BlockingType != null && initializer.BlockingType == BlockingDecompositionType.BlockFile;
			stringBuilder.AppendLine("options = CreateMeshOptions()");
			if (initializer.SolidElementShape != null)
			{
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
			// Defeaturing options are written only for non-Cartesian blocking; with Cartesian
			// blocking they are skipped even when the initializer holds values for them.
			if (!isCartesian)
			{
				if (initializer.MeshBasedDefeaturing != null)
				{
					stringBuilder.AppendLine("options.MeshBasedDefeaturing = " + ScriptingHelper.GenerateCodeForParameter(initializer.MeshBasedDefeaturing.Value, null));
				}
				if (initializer.DefeatureSize != null)
				{
					double? defeatureSize = initializer.DefeatureSize;
					double num = 0.0;
					// A positive DefeatureSize is written as a length; zero or a negative value
					// goes through the double helper, e.g. 2.0 becomes a length and 0 a bare
					// number.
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
					stringBuilder.AppendLine("options.ConnectTolerance = " + ScriptingHelper.GenerateCodeForDouble(initializer.ConnectTolerance.Value));
				}
			}
			else
			{
				// The Cartesian branch writes its own size settings instead, with CartesianSize
				// split the same way: a positive value as a length, zero or below as a plain
				// double.
				if (initializer.CartesianSizeType != null)
				{
					stringBuilder.AppendLine("options.CartesianSizeType = " + ScriptingHelper.GenerateCodeForParameter(initializer.CartesianSizeType.Value, null));
				}
				if (initializer.CartesianSize != null)
				{
					double? defeatureSize = initializer.CartesianSize;
					double num = 0.0;
					if (defeatureSize.GetValueOrDefault() > num & defeatureSize != null)
					{
						stringBuilder.AppendLine("options.CartesianSize = " + ScriptingHelper.GenerateCodeForLength(initializer.CartesianSize.Value));
					}
					else
					{
						stringBuilder.AppendLine("options.CartesianSize = " + ScriptingHelper.GenerateCodeForDouble(initializer.CartesianSize.Value));
					}
				}
				if (initializer.GridSpacing != null)
				{
					stringBuilder.AppendLine("options.GridSpacing = " + ScriptingHelper.GenerateCodeForParameter(initializer.GridSpacing.Value, null));
				}
				if (initializer.KeyPointTolerance != null)
				{
					// KeyPointTolerance, like ConnectTolerance and GrowthRate, is rendered as a
					// plain double.
					stringBuilder.AppendLine("options.KeyPointTolerance = " + ScriptingHelper.GenerateCodeForDouble(initializer.KeyPointTolerance.Value));
				}
			}
			if (initializer.GrowthRate != null)
			{
				stringBuilder.AppendLine("options.GrowthRate = " + ScriptingHelper.GenerateCodeForDouble(initializer.GrowthRate.Value));
			}
			// The size function type and all curvature and proximity settings are written only
			// when a size function type is set and it is not Fixed; for Fixed or unset they are
			// all left out, including the type itself.
			if (initializer.SizeFunctionType != null && initializer.SizeFunctionType != SizeFunctionType.Fixed)
			{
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
			}
			if (initializer.MidsideNodes != null)
			{
				stringBuilder.AppendLine("options.MidsideNodes = " + ScriptingHelper.GenerateCodeForParameter(initializer.MidsideNodes.Value, null));
			}
			// For a BlockFile type the file name is written whatever its value, while
			// ImproveAssociation is still written only when set.
			if (isBlockFile)
			{
				stringBuilder.AppendLine("options.BlockFileName = " + ScriptingHelper.GenerateCodeForParameter(initializer.BlockFileName, null));
				if (initializer.ImproveAssociation != null)
				{
					stringBuilder.AppendLine("options.ImproveAssociation = " + ScriptingHelper.GenerateCodeForBoolean(initializer.ImproveAssociation.Value));
				}
			}
			// BlockMaterialOption does not depend on the blocking type and is written whenever it
			// has a value.
			if (initializer.BlockMaterialOption != null)
			{
				stringBuilder.AppendLine("options.BlockMaterialOption = " + ScriptingHelper.GenerateCodeForParameter(initializer.BlockMaterialOption.Value, null));
			}
			ICommandInfo commandInfo = initializer.CommandInfo;
			// A present command info adds its name as the last Execute argument after options.
			string str = (commandInfo == null) ? string.Empty : (", " + commandInfo.Name);
			stringBuilder.AppendLine("bodySelection = " + initializer.BodySelection.GenerateSelection(false));
			stringBuilder.AppendLine("sweepFaceSelection = " + initializer.SweepFaceSelection.GenerateSelection(false));
			stringBuilder.AppendLine("result = CreateMesh.Execute(bodySelection, sweepFaceSelection, options" + str + ")");
			return stringBuilder.ToString();
		}
	}
}
