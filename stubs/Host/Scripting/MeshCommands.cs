// Stand-in for the CAD application (host): recorded meshing and blocking commands - their options and selections as given, for the script generators to write out.
using OblaLio.Commands.Script;

namespace OblaLio.Commands.Script
{
    public enum BlockingDecompositionType
    {
        Cartesian,
        BlockFile
    }

    public enum SizeFunctionType
    {
        Fixed
    }
}

namespace OblaLio.Commands
{
    public class BlockEdgeMeshParamsCommandInitializer
    {
        public int SizeMode { get; set; }
        public int NumberDivision { get; set; }
        public double ElementSize { get; set; }
        public int Behavior { get; set; }
        public double Bias { get; set; }
        public int BiasOption { get; set; }
        public double BiasFactor { get; set; }
        public double LeftSpacing { get; set; }
        public double RightSpacing { get; set; }
        public double LeftGrowthRate { get; set; }
        public double RightGrowthRate { get; set; }
        public bool CopytoParallelEdges { get; set; }
        // The id of the block edge the sizes are linked to; 0 for none.
        public int LinkSourceBlockEdge { get; set; }
        public ICommandInfo CommandInfo { get; set; }
        public ScriptSelection EdgeSelection { get; set; }
        public ScriptSelection SourceEdge { get; set; }
    }

    // Mesh sizes on faces, as block face parameters or as a face size control.
    public abstract class FaceMeshSizeCommandInitializer
    {
        public double ElementSize { get; set; }
        public double DefeatureSize { get; set; }
        public double GrowthRate { get; set; }
        public double GrowthHeight { get; set; }
        public int SizeFunction { get; set; }
        public double CurvatureMinSize { get; set; }
        public double CurvatureNormalAngle { get; set; }
        public int ProximityDirection { get; set; }
        public double ProximityMinSize { get; set; }
        public int NumCellsAcrossGap { get; set; }
        public int ProximitySizeFunctionSource { get; set; }
        public ICommandInfo CommandInfo { get; set; }
        public ScriptSelection FaceSelection { get; set; }
    }

    public class BlockFaceMeshParamsCommandInitializer : FaceMeshSizeCommandInitializer
    {
    }

    public class AmiCreateFaceSizeControlCommandInitializer : FaceMeshSizeCommandInitializer
    {
    }

    public class ConvertBlockFaceCommandInitializer
    {
        public int? ConvertType { get; set; }
        public int? ElementShape { get; set; }
        public ICommandInfo CommandInfo { get; set; }
        public ScriptSelection FaceSelection { get; set; }
        public ScriptSelection SideVertexSelection { get; set; }
        public ScriptSelection EndVertexSelection { get; set; }
    }

    // The options shared by blocking and meshing bodies; an option not given is null.
    public abstract class BodyMeshCommandInitializer
    {
        public int? SolidElementShape { get; set; }
        public int? SurfaceElementShape { get; set; }
        public BlockingDecompositionType? BlockingType { get; set; }
        public double? ElementSize { get; set; }
        public double? DefeatureSize { get; set; }
        public double? ConnectTolerance { get; set; }
        public double? GrowthRate { get; set; }
        public SizeFunctionType? SizeFunctionType { get; set; }
        public double? CurvatureMinimumSize { get; set; }
        public double? CurvatureNormalAngle { get; set; }
        public double? ProximityMinimumSize { get; set; }
        public int? NumberOfCellsAcrossGap { get; set; }
        public int? ProximitySizeFunctionSources { get; set; }
        public int? MidsideNodes { get; set; }
        public string BlockFileName { get; set; }
        public ICommandInfo CommandInfo { get; set; }
        public ScriptSelection BodySelection { get; set; }
        public ScriptSelection SweepFaceSelection { get; set; }
    }

    public class CreateBlockingCommandInitializer : BodyMeshCommandInitializer
    {
    }

    public class AmiCreateEditMeshCommandInitializer : BodyMeshCommandInitializer
    {
        public bool? MeshBasedDefeaturing { get; set; }
        public int? CartesianSizeType { get; set; }
        public double? CartesianSize { get; set; }
        public double? GridSpacing { get; set; }
        public double? KeyPointTolerance { get; set; }
        public bool? ImproveAssociation { get; set; }
        public int? BlockMaterialOption { get; set; }
    }

    public class InflationInputs
    {
        public int InflationOptions { get; set; }
        public int NumLayers { get; set; }
        public int MaxLayers { get; set; }
        public double FirstLayerHeight { get; set; }
        public double FirstAspectRatio { get; set; }
        public double AspectRatio { get; set; }
        public double InflationGrowthRate { get; set; }
        public double TransitionRatio { get; set; }
        public double MaxThickness { get; set; }
    }

    public class AmiCreateBoundaryLayersControlCommandInitializer
    {
        public InflationInputs InflationInputs { get; set; }
        public ICommandInfo CommandInfo { get; set; }
        public ScriptSelection Selection { get; set; }
        public ScriptSelection SecondarySelection { get; set; }
    }

    public class DeleteBlockMeshCommandInitializer
    {
        public int DeleteMeshSettings { get; set; }
        public ScriptSelection Selection { get; set; }
    }

    public class AmiDeleteMeshObjectsCommandInitializer
    {
        public int DeleteMeshSettings { get; set; }
        public ICommandInfo CommandInfo { get; set; }
        public ScriptSelection Selection { get; set; }
    }
}
