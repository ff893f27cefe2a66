using System.Collections.Generic;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// A block material: a named material of the blocking of a part, made up of block volumes.
    /// </summary>
    public class BlockMaterial : DocObject, IBlockMaterial
    {
        internal BlockMaterial(OblaLio.IBlockMaterial subject)
            : base(subject)
        {
        }

        private OblaLio.IBlockMaterial Subject
        {
            get { return Unwrap("this", this); }
        }

        internal static OblaLio.IBlockMaterial Unwrap(string argName, BlockMaterial wrapper)
        {
            return (OblaLio.IBlockMaterial)Unwrap(argName, (DocObject)wrapper);
        }

        /// <summary>
        /// Gets the block volumes made of this material.
        /// </summary>
        public ICollection<IBlockVolume> BlockVolumes
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return BlockVolumeGeneral.Wrap(Subject.BlockVolumes); }); }
        }

        /// <summary>
        /// Gets or sets the name of the material.
        /// </summary>
        public string Name
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return NameHelper.GetName(this); }); }
            set { RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate { NameHelper.SetName(this, value); }); }
        }

        [Extension(typeof(OblaLio.BlockMaterial))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new BlockMaterial((OblaLio.IBlockMaterial)subject);
            }
        }
    }
}
