namespace OblaLio.Api.V4
{
    using System;

    /// <summary>
	/// A face style.
	/// </summary>
	public enum BodyStyle
	{
		/// <summary>
		/// Standard opaque solid.
		/// </summary>
		Opaque,

		/// <summary>
		/// Transparent material.
		/// </summary>
		Transparent,

		/// <summary>
		/// Metal material.
		/// </summary>
		[Obsolete("not supported - use Opaque")]
		Metal
	}
}
