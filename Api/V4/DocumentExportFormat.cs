namespace OblaLio.Api.V4
{
    /// <summary>
	/// An export format for whole documents.
	/// </summary>
	public enum DocumentExportFormat
	{
		/// <summary>
		/// CATIA® V5 Part.
		/// </summary>
		CatiaV5Part,

		/// <summary>
		/// CATIA® V5 Assembly.
		/// </summary>
		CatiaV5Assembly,
		
		/// <summary>
		/// IGES.
		/// </summary>
		Iges,

		/// <summary>
		/// STEP.
		/// </summary>
		Step,

		/// <summary>
		/// VDA.
		/// </summary>
		Vda,

		/// <summary>
		/// JTOpen.
		/// </summary>
		JtOpen,

		/// <summary>
		/// Parasolid Text.
		/// </summary>
		ParasolidText,

		/// <summary>
		/// Parasolid Binary.
		/// </summary>
		ParasolidBinary,

		/// <summary>
		/// ACIS Text.
		/// </summary>
		AcisText,

		/// <summary>
		/// ACIS Binary.
		/// </summary>
		AcisBinary,

		/// <summary>
		/// Rhino 3DM.
		/// </summary>
		Rhino,
	}
}
