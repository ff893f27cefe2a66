namespace OblaLio.Api.V4
{
	using OblaLio.Api.V4.Geometry;

	/// <summary>
	/// A linked occurrence of a <see cref="DatumPlane"/>.
	/// </summary>
	public interface IDatumPlane : IAnnotationSite, ITransformable, IHasVisibility
	{
        /// <summary>
        /// Gets the moniker.
        /// </summary>
        Moniker<IDatumPlane> Moniker { get; }

        /// <summary>
		/// Gets the master.
		/// </summary>
        DatumPlane Master { get; }

        /// <summary>
        /// Gets the <see cref="IDatumPlane"/> in Layout, which may be another occurrence if this instance is an occurrence.
        /// </summary>
        IDatumPlane Original { get; }

        /// <summary>
        /// Gets the occurrence of this datum plane reached through the given instance path to the
        /// master.
        /// </summary>
        IDatumPlane GetOccurrence(System.Collections.Generic.IList<Instance> pathToMaster);

        IDatumPlane GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this datum plane beside the given companion object.
        /// </summary>
        IDatumPlane GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the parent.
        /// </summary>
        IPart Parent { get; }
    }
}
