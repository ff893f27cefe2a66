/*
 * Wraps an internal block material occurrence as the public V4 IBlockMaterial, so API callers
 * reach the internal object through this wrapper. The nested Creator, tied by its extension
 * attribute to IBlockMaterialOcc, builds the wrapper from an evaluation. The static Wrap and
 * Unwrap helpers convert single objects and collections by delegating to DocObjectGeneral.
 * Instance members read through Subject, which unwraps this instance again, or through Master for
 * the name, and the hiding members only narrow base results to the block material types.
 */
using OblaLio.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V261
{
    using OblaLio;
    using OblaLio.Api.V4;

    class BlockMaterialGeneral : DocObjectGeneral, IBlockMaterial
    {
        /// <summary>
        /// CreateWrapper casts its subject without a check, so only evaluations that implement
        /// IBlockMaterialOcc may be passed to it.
        /// </summary>
        [ExtensionAttribute(typeof(IBlockMaterialOcc))]
        internal class Creator : WrapperCreator<IEvaluation, OblaLio.Api.V4.IDocObject>
        {
            public override OblaLio.Api.V4.IDocObject CreateWrapper(IEvaluation subject)
            {
                return new BlockMaterialGeneral((IBlockMaterialOcc)subject);
            }
        }

        internal BlockMaterialGeneral(IBlockMaterialOcc subject)
            : base(subject)
        {
        }

        internal new IBlockMaterialOcc RawSubject
        {
            get { return (IBlockMaterialOcc)base.RawSubject; }
        }

        IBlockMaterialOcc Subject
        {
            // Goes through the static Unwrap with the argument name "this", so this instance
            // passes through DocObjectGeneral.Unwrap like any other argument instead of reading
            // RawSubject directly.
            get { return (IBlockMaterialOcc)Unwrap("this", this); }
        }

        internal static IBlockMaterial Wrap(OblaLio.IBlockMaterial subject)
        {
            return (IBlockMaterial)DocObjectGeneral.Wrap(subject);
        }

        internal static ICollection<IBlockMaterial> Wrap(ICollection<OblaLio.IBlockMaterial> subjects)
        {
            // Each element goes through the single-object Wrap above; the list overload below does
            // the same for IList.
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static IList<IBlockMaterial> Wrap(IList<OblaLio.IBlockMaterial> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static OblaLio.IBlockMaterial Unwrap(string argName, IBlockMaterial wrapper)
        {
            return (OblaLio.IBlockMaterial)DocObjectGeneral.Unwrap(argName, wrapper);
        }

        internal static ICollection<OblaLio.IBlockMaterial> Unwrap(string argName, ICollection<IBlockMaterial> wrappers)
        {
            // argName is captured by the lambda so every element is unwrapped under the same
            // argument name.
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<OblaLio.IBlockMaterial> Unwrap(string argName, IList<IBlockMaterial> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        public Moniker<IBlockMaterial> Moniker
        {
            get { return Moniker<IBlockMaterial>.GetMoniker(this.Subject); }
        }

        public new IBlockMaterial Original
        {
            get { return (IBlockMaterial)base.Original; }
        }

        public new BlockMaterial Master
        {
            get { return (BlockMaterial)base.Master; }
        }

        /// <summary>
        /// These members hide the base versions only to narrow the return type; each cast assumes
        /// the base returns an IBlockMaterial wrapper for this subject.
        /// </summary>
        public new IBlockMaterial GetOccurrence(IList<Instance> instancePath)
        {
            return (IBlockMaterial)base.GetOccurrence(instancePath);
        }

        public new IBlockMaterial GetOccurrence(Instance instance)
        {
            return (IBlockMaterial)base.GetOccurrence(instance);
        }

        public new IBlockMaterial GetOccurrence(IDocObject companionOcc)
        {
            return (IBlockMaterial)base.GetOccurrence(companionOcc);
        }


		public new IBlocking Parent
		{
			get { return (IBlocking)base.Parent; }
		}
		

		public ICollection<IBlockVolume> BlockVolumes 
		{ 
			// The internal BlockVolumes collection is read and wrapped inside the delegate, so
			// both happen under read access, on any thread, through RemoteObject.Result.
			get { return RemoteObject.Result<ICollection<IBlockVolume>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return BlockVolumeGeneral.Wrap(((OblaLio.IBlockMaterial)Subject).BlockVolumes); }); }
		}
		

		public string Name
		{
			// Both accessors go through Master, so setting Name on an occurrence changes the name
			// held by the master material.
			get { return Master.Name; }
			set { Master.Name = value; }
		}
		
    }
}
