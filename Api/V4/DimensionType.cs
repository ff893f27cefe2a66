namespace OblaLio.Api.V4
{
	/// <summary>
	/// A dimension type.
	/// </summary>
	public enum DimensionType
	{
		/// <summary>
		/// A linear dimension.
		/// </summary>
		Linear,

		/// <summary>
		/// An angular dimension.
		/// </summary>
		Angular,

		/// <summary>
		/// A diametric dimension.
		/// </summary>
		Diametric,

		/// <summary>
		/// A radial dimension.
		/// </summary>
		Radial
	}
}
