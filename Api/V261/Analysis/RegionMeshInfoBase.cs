using OblaLio.Api.V261;
using OblaLio.Api.V4;

namespace OblaLio.Api.V261.Analysis
{
  /// <summary>
  /// Implements both the generic and the non-generic interface, so add-ins without T can still read
  /// each value as object.
  /// </summary>
  public abstract class RegionMeshInfoBase<T> : Base, IRegionMeshInfo<T>, IRegionMeshInfo
  {
    /// <summary>
    /// Internal, so derived types are kept within this assembly.
    /// </summary>
    internal RegionMeshInfoBase(T subject)
      : base(subject)
    {
    }

    public abstract T Id { get; }

    /// <summary>
    /// Inherited from IRegionMeshInfo.
    /// </summary>
    object IRegionMeshInfo.Id => Id;

    public abstract T NodeCount { get; }

    /// <summary>
    /// Inherited from IRegionMeshInfo.
    /// </summary>
    object IRegionMeshInfo.NodeCount => NodeCount;

    public abstract T NumNodes();

    /// <summary>
    /// Inherited from IRegionMeshInfo.
    /// </summary>
    object IRegionMeshInfo.NumNodes() => NumNodes();
  }
}
