using OblaLio.Api.V10.Extensibility;

namespace OblaLio.Api.V10 
{ 
	/// <summary>Provides static (shared) methods for creating and working with drawing sheets in a document.</summary>
	internal class DrawingSheetStatic : RemoteStatic
	{
		private static DrawingSheetStatic instance;

		/// <summary>Gets the shared instance.</summary>
		public static DrawingSheetStatic Instance
		{
			get { return instance ?? (instance = SingleCall.Create<DrawingSheetStatic>()); }
		}

		/// <summary>Creates a simple drawing sheet.</summary>
		///<param name="doc">A document in which to create the drawing sheet.</param>
		///<param name="width">The width of the drawing area.</param>
		///<param name="height">The height of the drawing area.</param>
		public DrawingSheet Create(Document doc, double width, double height)
		{
			Argument.ObjectIsNotNull("doc", doc);
			Argument.LengthIsPositive("width", width);
			Argument.LengthIsPositive("height", height);
			return Result<DrawingSheet>(Access.Write, UseThread.Main,
				() => DrawingSheet.Wrap(OblaLio.Drawing.DrawingSheetFactory.CreateSimpleDrawingSheet(OblaLio.Drawing.Drawing.DemandDrawing(Design.GetDesign(DocManager.Instance.GetContext(Document.Unwrap("doc", doc)))), width, height)));
		}
	}
}
