/*
 * Holds one lazily made DrawingSheetStatic from SingleCall.Create and creates a sized drawing
 * sheet for a document. It checks the arguments, unwraps the document, demands the drawing of its
 * design and builds and wraps a simple sheet, all in one call with write access on the main
 * thread.
 */
using System.IO;
using OblaLio.Api.V22;

namespace OblaLio.Api.V22
   {
   internal class DrawingSheetStatic : RemoteStatic
      {
   
      #region Public Properties

      private static DrawingSheetStatic instance;
      
      public static DrawingSheetStatic Instance
         {
         get
            {
            return instance ?? ( instance = SingleCall.Create<DrawingSheetStatic>() );
            }
         }

      #endregion

      #region Public Methods

      public DrawingSheet Create(Document doc, double width, double height)
               {
         Argument.ObjectIsNotNull(nameof(doc), doc);
         // Both sizes are checked before the write call is entered.
         Argument.LengthIsPositive(nameof(width), width);
         Argument.LengthIsPositive(nameof(height), height);

         return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, () => DrawingSheet.Wrap(OblaLio.Drawing.DrawingSheetFactory.CreateSimpleDrawingSheet(OblaLio.Drawing.Drawing.DemandDrawing(OblaLio.Api.V22.Design.GetDesign(OblaLio.Application.DocManager.Instance.GetContext(Document.Unwrap(nameof(doc), doc)))), width, height)));
         }

      #endregion
   }
}
