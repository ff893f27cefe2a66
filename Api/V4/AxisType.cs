namespace OblaLio.Api.V4
{
	/// <summary>
	/// The principal axis types available in OblaLio.
	/// </summary>
	public enum AxisType
	{
		/// <summary>
		/// One value for each principal axis.
		/// </summary>
		AxisX,
		AxisY,
		AxisZ
	}
}
