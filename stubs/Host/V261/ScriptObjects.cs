// Stand-in for the CAD application: the kinds of document object that the V261 script type map names.
namespace OblaLio
{
    /// <summary>
    /// Declares document object kinds as interfaces over IEvaluation or IDatum; only IBlocking and
    /// IBlockMaterial add members, a hexa blocking and block volumes.
    /// </summary>
    public interface IPatternBase : IEvaluation { }
    public interface IDatumLine : IDatum { }
    public interface IDatumPoint : IDatum { }
    public interface IMesh : IEvaluation { }
    public interface IMeshPoint : IEvaluation { }
    public interface IBeam : IEvaluation { }
    public interface INominalHole : IEvaluation { }
    public interface IFacePoint : IEvaluation { }
    public interface ICustomObject : IEvaluation { }
    public interface IBlocking : IEvaluation { OblaLio.BlockModeler.IHexaBlocking GetHexaBlocking(); }
    public interface IBlockVolume : IEvaluation { }
    public interface IBlockFace : IEvaluation { }
    public interface IBlockMaterial : IEvaluation { System.Collections.Generic.ICollection<IBlockVolume> BlockVolumes { get; } }
    public interface IBlockEdge : IEvaluation { }
    public interface IBlockVertex : IEvaluation { }
    public interface IBlockEdgePoint : IEvaluation { }
    public interface IAnalysisMeshAspect : IEvaluation { }
    public interface IBolt : IEvaluation { }
}

namespace OblaLio.Sketch
{
    public interface ICurvePoint : IEvaluation { }
    public interface ICurveFolder : IEvaluation { }
    public interface ISuperSketchCurveFolder : IEvaluation { }
    public interface IDimension : IEvaluation { }
    public interface ISketchConstraintProxy : IEvaluation { }
}

namespace OblaLio.Annotations
{
    public interface IBarcodeLabel : IEvaluation { }
}
