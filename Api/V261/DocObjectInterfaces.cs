using OblaLio.Api.V4;

namespace OblaLio.Api.V261
{
    /// <summary>
    /// Represents a datum line, master or occurrence.
    /// </summary>
    public interface IDatumLine : IDocObject
    {
    }

    /// <summary>
    /// Represents a datum point, master or occurrence.
    /// </summary>
    public interface IDatumPoint : IDocObject
    {
    }

    /// <summary>
    /// Represents a design mesh, master or occurrence.
    /// </summary>
    public interface IDesignMesh : IDocObject
    {
    }

    /// <summary>
    /// Represents an item of a design mesh, master or occurrence.
    /// </summary>
    public interface IDesignMeshItem : IDocObject
    {
    }

    /// <summary>
    /// Represents a point on a curve, master or occurrence.
    /// </summary>
    public interface ICurvePoint : IDocObject
    {
        /// <summary>
        /// Gets the master curve point.
        /// </summary>
        new CurvePoint Master { get; }
    }

    /// <summary>
    /// Represents a beam, master or occurrence.
    /// </summary>
    public interface IBeam : IDocObject
    {
    }

    /// <summary>
    /// Represents a hole, master or occurrence.
    /// </summary>
    public interface IHole : IDocObject
    {
    }

    /// <summary>
    /// Represents a point on a face, master or occurrence.
    /// </summary>
    public interface IFacePoint : IDocObject
    {
    }

    /// <summary>
    /// Represents a barcode, master or occurrence.
    /// </summary>
    public interface IBarcode : IDocObject
    {
    }

    /// <summary>
    /// Represents a custom object, master or occurrence.
    /// </summary>
    public interface ICustomObject : IDocObject
    {
    }

    /// <summary>
    /// Represents a blocking, master or occurrence.
    /// </summary>
    public interface IBlocking : IDocObject
    {
    }

    /// <summary>
    /// Represents a block volume, master or occurrence.
    /// </summary>
    public interface IBlockVolume : IDocObject
    {
    }

    /// <summary>
    /// Represents a block face, master or occurrence.
    /// </summary>
    public interface IBlockFace : IDocObject
    {
    }

    /// <summary>
    /// Represents a block material, master or occurrence.
    /// </summary>
    public interface IBlockMaterial : IDocObject
    {
        /// <summary>
        /// Gets the block volumes made of this material.
        /// </summary>
        System.Collections.Generic.ICollection<IBlockVolume> BlockVolumes { get; }

        /// <summary>
        /// Gets or sets the name of the material.
        /// </summary>
        string Name { get; set; }
    }

    /// <summary>
    /// Represents a block edge, master or occurrence.
    /// </summary>
    public interface IBlockEdge : IDocObject
    {
    }

    /// <summary>
    /// Represents a block vertex, master or occurrence.
    /// </summary>
    public interface IBlockVertex : IDocObject
    {
    }

    /// <summary>
    /// Represents a point on a block edge, master or occurrence.
    /// </summary>
    public interface IBlockEdgePoint : IDocObject
    {
    }

    /// <summary>
    /// Represents a mesh analysis of a blocking, master or occurrence.
    /// </summary>
    public interface IBlockMeshAnalysis : IDocObject
    {
    }

    /// <summary>
    /// Represents a bolt, master or occurrence.
    /// </summary>
    public interface IBolt : IDocObject
    {
    }
}
