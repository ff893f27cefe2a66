/*
 * Creates a named layer in the presentation of a companion layer, as a RemoteObject call.
 */
using System;
using OblaLio.Geometry;
using ApplicationException = System.ApplicationException;
using Object = System.Object;
using NotSupportedException = System.NotSupportedException;
using System.Drawing;
using OblaLio.Api.V4.Modeler;
using Body = OblaLio.Api.V4.Modeler.Body;
using Direction = OblaLio.Api.V4.Geometry.Direction;
using Vector = OblaLio.Api.V4.Geometry.Vector;

namespace OblaLio.Api.V4
{
   internal class LayerSingleCall : RemoteObject
   {
      public Layer Create(Layer companion, String name, Color color)
      {
         // The arguments are checked before Result starts the write, so a bad companion or name
         // fails with nothing changed.
         Argument.ObjectIsNotNull("companion", companion);
         Argument.StringIsNotEmpty("name", name);
         Argument.StringIsNotTrimmable("name", name);
         return Result(Access.Write, UseThread.Any,
            delegate
            {
               OblaLio.ILayer internalCompanion = Layer.Unwrap("companion", companion);
               IPresentation internalView = Presentation.GetPresentation(internalCompanion);

               // Any layer that already uses the exact name, compared case-sensitively, stops
               // creation with the shared NameAlreadyExists exception. Only then does DemandLayer
               // build the layer with the given colour.
               foreach (OblaLio.ILayer allLayer in internalView.Layers)
               {
                  if (allLayer.Name == name)
                  {
                     throw Layer.NameAlreadyExists;
                  }
               }

               return Layer.Wrap(OblaLio.LayerHelper.DemandLayer(internalView, name, color));
            });
      }
   }
}
