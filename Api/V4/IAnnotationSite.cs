namespace OblaLio.Api.V4
{
    using System.Collections.Generic;

    using OblaLio.Api.V4.Geometry;

    /// <summary>
	/// A linked occurrence of an <see cref="IAnnotationSiteMaster"/>.
	/// </summary>
	public interface IAnnotationSite : IDesignCurveSite, IDocObject, IDeletable, IHasGeometry<Plane>
	{
		/// <summary>
		/// Gets the master.
		/// </summary>
        IAnnotationSiteMaster Master { get; }

        /// <summary>
        /// Gets the notes.
        /// </summary>
        ICollection<INote> Notes { get; }
	}
}
