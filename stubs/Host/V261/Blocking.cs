// Stand-in for the CAD application: the blocking of a part for meshing - named block materials, each holding the block volumes made of it.
using System.Collections.Generic;

namespace OblaLio
{
    // A block material, master or occurrence.
    public interface IBlockMaterialOcc : IBlockMaterial
    {
    }

    public class Blocking : Evaluation, IBlocking
    {
        Blocking(IPart parent)
            : base(parent)
        {
        }

        public static Blocking Create(IPart parent)
        {
            return new Blocking(parent);
        }

        OblaLio.BlockModeler.HexaBlocking hexaBlocking;

        // The hexa blocking of this blocking, made on first use.
        public OblaLio.BlockModeler.IHexaBlocking GetHexaBlocking()
        {
            return hexaBlocking ?? (hexaBlocking = new OblaLio.BlockModeler.HexaBlocking(this));
        }
    }

    public class BlockMaterial : Evaluation, IBlockMaterialOcc
    {
        BlockMaterial(IBlocking blocking, string name)
            : base(blocking)
        {
            Name = name;
        }

        public static BlockMaterial Create(IBlocking blocking, string name)
        {
            return new BlockMaterial(blocking, name);
        }

        public ICollection<IBlockVolume> BlockVolumes
        {
            get { return GetChildren<IBlockVolume>(); }
        }
    }

    public class BlockVolume : Evaluation, IBlockVolume
    {
        BlockVolume(IBlockMaterial material)
            : base(material)
        {
        }

        public static BlockVolume Create(IBlockMaterial material)
        {
            return new BlockVolume(material);
        }
    }
}

namespace OblaLio
{
    // A block material seen through a component: its volumes are the occurrences of the original's.
    public class BlockMaterialOccurrence : OccurrenceBase, IBlockMaterialOcc
    {
        internal BlockMaterialOccurrence(Component instance, IEvaluation original)
            : base(instance, original)
        {
        }

        public ICollection<IBlockVolume> BlockVolumes
        {
            get { return GetChildren<IBlockVolume>(); }
        }
    }
}
