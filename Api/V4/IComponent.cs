namespace OblaLio.Api.V4
{
    using System.Collections.Generic;

    using OblaLio.Api.V4.Geometry;

    /// <summary>
	/// A component is an instance of a part in a physical context.
	/// </summary>
	/// <remarks>
	/// <para>Components can be linked or unlinked. A linked component has no <see cref="OblaLio.Api.V4.Geometry.Matrix"/> 
	/// specific to that component, but instead uses the one provided by a <see cref="OblaLio.Api.V4.Link"/>. In all 
	/// other respects a linked component is the same as an unlinked component. <see cref="CommandCapsule.CreateLinkCommand"/> 
	/// and <see cref="CommandCapsule.CreateUnlinkCommand"/> will create and break links for components.</para>
	/// </remarks>
	public interface IComponent : IInstance, ITransformable
	{
        /// <summary>
        /// Gets the moniker.
        /// </summary>
        Moniker<IComponent> Moniker { get; }

		/// <summary>
		/// Gets the master <see cref="OblaLio.Api.V4.Component"/>.
		/// </summary>
        Component Master { get; }

        /// <summary>
        /// Gets the component in Layout, which may be another occurrence if this instance is an occurrence.
        /// </summary>
        IComponent Original { get; }

        /// <summary>
        /// Gets the occurrence of this component reached through the given instance path to the
        /// master.
        /// </summary>
        IComponent GetOccurrence(IList<Instance> pathToMaster);

        /// <summary>
        /// Gets the occurrence of this component under the given instance.
        /// </summary>
        IComponent GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this component in the same occurrence context as the given
        /// companion object.
        /// </summary>
        IComponent GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the parent.
        /// </summary>
        IPart Parent { get; }

        /// <summary>
        /// Gets the part to which the component refers.
        /// </summary>
        IPart Content { get; }
	}
}
