namespace OblaLio.Api.V4
{
	using System.Collections.Generic;

	using Geometry;

	/// <summary>
	/// An annotation site is a planar surface that is used for placing annotations.
	/// </summary>
	public interface IAnnotationSiteMaster : IAnnotationSite, IDesignCurveSiteMaster
	{
        /// <summary>
        /// Gets the notes.
        /// </summary>
        new ICollection<Note> Notes { get; }
	}
}
