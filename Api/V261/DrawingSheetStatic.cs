/*
 * Keeps one lazily created shared instance whose Create validates its arguments, then passes sheet
 * creation to RemoteObject.Result as a delegate with write access on the main thread.
 */
namespace OblaLio.Api.V261 {
internal class DrawingSheetStatic : RemoteStatic {
        private static DrawingSheetStatic _instance;
        public static DrawingSheetStatic Instance {
            get {
                if (_instance == null)
                    _instance = SingleCall.Create<DrawingSheetStatic>();
                return _instance;
            }
        }
        /// <summary>
        /// A null document or a non-positive width or height is rejected before the delegate is
        /// built.
        /// </summary>
        public DrawingSheet Create(Document doc, double width, double height) {
            Argument.ObjectIsNotNull("doc", doc);
            Argument.LengthIsPositive("width", width);
            Argument.LengthIsPositive("height", height);
            return RemoteObject.Result<DrawingSheet>(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate {
                // Goes from the unwrapped document to its context, design and drawing, builds a
                // sheet of the given size there, and wraps it.
                return DrawingSheet.Wrap(OblaLio.Drawing.DrawingSheetFactory.CreateSimpleDrawingSheet(OblaLio.Drawing.Drawing.DemandDrawing(Design.GetDesign(DocManager.Instance.GetContext(Document.Unwrap("doc", doc)))), width, height));
            });
        }
        }
}
