namespace OblaLio.Api.V4 
{
    /// <summary>
    /// An object that can be deleted.
    /// </summary>
	public interface IDeletable
	{
		/// <summary>
		/// Deletes the object.
		/// </summary>
		/// <remarks>
		/// <para>
		/// If the object is already deleted, this method will perform no operation.
		/// </para>
		/// </remarks>
		void Delete();

		/// <summary>
		/// Gets a value indicating whether the object is deleted.
		/// </summary>
		/// <remarks>
		/// <para>
		/// In OblaLio, once an object has been deleted it can never be undeleted. However, the
		/// .NET API may wrap more than one deleted object in a single wrapper instance, so this
		/// should still be queried before attempting any operation.
		/// </para>
		/// </remarks>
		bool IsDeleted { get; }
	}
}
