namespace OblaLio.Api.V4
{
    using System.Collections.Generic;

    using OblaLio.Api.V4.Geometry;

    /// <summary>
	/// A linked occurrence of a <see cref="CoordinateSystem"/>.
	/// </summary>
	public interface ICoordinateSystem : IHasVisibility, IHasFrame, ITransformable, OblaLio.Api.V261.Geometry.IHasCurveShape
	{
		#region Public Properties

        /// <summary>
        /// Gets the moniker.
        /// </summary>
        Moniker<ICoordinateSystem> Moniker { get; }

        /// <summary>
		/// Gets the master <see cref="OblaLio.Api.V4.CoordinateSystem"/>.
		/// </summary>
        CoordinateSystem Master { get; }

        /// <summary>
        /// Gets the component in Layout, which may be another occurrence if this instance is an occurrence.
        /// </summary>
        ICoordinateSystem Original { get; }

        /// <summary>
        /// Gets the occurrence of this coordinate system reached through the given instance path to
        /// the master.
        /// </summary>
        ICoordinateSystem GetOccurrence(IList<Instance> pathToMaster);

        ICoordinateSystem GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this coordinate system in the same occurrence context as the
        /// given companion object.
        /// </summary>
        ICoordinateSystem GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the parent.
        /// </summary>
        IPart Parent { get; }

        /// <summary>
        /// Gets the axes.
        /// </summary>
        ICollection<ICoordinateAxis> Axes { get; }

        /// <summary>
        /// Gets the specified axis.
        /// </summary>
        /// <param name="axisType">The axis type to query.</param>
        /// <returns>An instance of the the <see cref="CoordinateAxis"/> class.</returns>
        ICoordinateAxis GetAxis(AxisType axisType);
		#endregion
	}
}
