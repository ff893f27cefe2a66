/*
 * Wraps internal block volumes, master or occurrence, as the public IBlockVolume. The single Wrap
 * relies on DocObjectGeneral.Wrap and casts its result, and the nested Creator, marked for
 * OblaLio.IBlockVolume, builds the wrapper from an evaluation.
 */
using System.Collections.Generic;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// General wrapper for a block volume, master or occurrence.
    /// </summary>
    internal class BlockVolumeGeneral : DocObjectGeneral, IBlockVolume
    {
        internal BlockVolumeGeneral(OblaLio.IBlockVolume subject)
            : base(subject)
        {
        }

        internal static IBlockVolume Wrap(OblaLio.IBlockVolume subject)
        {
            return (IBlockVolume)DocObjectGeneral.Wrap(subject);
        }

        /// <summary>
        /// The method group Wrap resolves to the single-object overload above, so every element
        /// goes through DocObjectGeneral.Wrap.
        /// </summary>
        internal static ICollection<IBlockVolume> Wrap(ICollection<OblaLio.IBlockVolume> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<OblaLio.IBlockVolume, IBlockVolume>(subjects, Wrap);
        }

        [Extension(typeof(OblaLio.IBlockVolume))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new BlockVolumeGeneral((OblaLio.IBlockVolume)subject);
            }
        }
    }
}
