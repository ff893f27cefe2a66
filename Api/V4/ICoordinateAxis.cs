namespace OblaLio.Api.V4
{
    using OblaLio.Api.V4.Geometry;

    /// <summary>
    /// A linked occurrence of a <see cref="CoordinateAxis"/>.
    /// </summary>
	public interface ICoordinateAxis : IDocObject
	{
		#region Public Properties
        /// <summary>
        /// Gets the moniker.
        /// </summary>
        Moniker<ICoordinateAxis> Moniker { get; }

        /// <summary>
		/// Gets the master <see cref="OblaLio.Api.V4.CoordinateAxis"/>.
		/// </summary>
        CoordinateAxis Master { get; }

        /// <summary>
        /// Gets the <see cref="ICoordinateAxis"/> in Layout, which may be another occurrence if this instance is an occurrence.
        /// </summary>
        ICoordinateAxis Original { get; }

        /// <summary>
        /// Gets the occurrence of this axis reached through the given instance path to the master.
        /// </summary>
        ICoordinateAxis GetOccurrence(System.Collections.Generic.IList<Instance> pathToMaster);

        ICoordinateAxis GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this axis in the same occurrence context as the given companion
        /// object.
        /// </summary>
        ICoordinateAxis GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the parent.
        /// </summary>
        ICoordinateSystem Parent { get; }

        /// <summary>
        /// Gets the axis type.
        /// </summary>
        AxisType AxisType { get; }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        Direction Direction { get; }
        #endregion
	}
}
