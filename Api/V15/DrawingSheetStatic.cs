namespace OblaLio.Api.V15
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Static methods for accessing a drawing sheet
    /// </summary>
    internal class DrawingSheetStatic : RemoteStatic
    {

        private static DrawingSheetStatic instance;
        public static DrawingSheetStatic Instance
        {
            get { return instance ?? (instance = SingleCall.Create<DrawingSheetStatic>()); }
        }


        /// <summary>
        /// Creates a drawing sheet that can be added to a drawing
        /// </summary>
        /// <param name="doc">The document whose design will be the basis for the drawing</param>
        /// <param name="width">The sheet width</param>
        /// <param name="height">The sheet height</param>
        /// <returns>The new drawing sheet</returns>
        public DrawingSheet Create(Document doc, double width, double height)
        {
            Argument.ObjectIsNotNull("doc", doc);
            Argument.LengthIsPositive("width", width);
            Argument.LengthIsPositive("height", height);

            return Result<DrawingSheet>(Access.Write, UseThread.Main, () =>
            {
                return DrawingSheet.Wrap(OblaLio.Drawing.DrawingSheetFactory.CreateSimpleDrawingSheet(
                    OblaLio.Drawing.Drawing.DemandDrawing(Design.GetDesign(DocManager.Instance.GetContext(Document.Unwrap("doc", doc)))),
                    width, height));
            });
        }

    }
}
