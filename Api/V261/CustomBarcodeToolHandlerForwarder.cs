/*
 * Adapts a public BarcodeToolHandler to the internal ICustomBarcodeToolHandler, converting barcode
 * types with BarcodeTypeHelper in each direction and passing data, module width and sizes straight
 * through.
 */
using System;

namespace OblaLio.Api.V261
{
	internal class CustomBarcodeToolHandlerForwarder : ICustomBarcodeToolHandler
	{
		private readonly BarcodeToolHandler handler;
		public OblaLio.Annotations.BarcodeType Type
		{
			get
			{
				return BarcodeTypeHelper.ToInternal(this.handler.Type);
			}
		}
		public string Data
		{
			get
			{
				return this.handler.Data;
			}
		}
		public double ModuleWidth
		{
			get
			{
				return this.handler.ModuleWidth;
			}
		}
		public CustomBarcodeToolHandlerForwarder(BarcodeToolHandler handler)
		{
			// The handler is given to Api.KeepAlive with true before it is stored.
			OblaLio.Api.V4.Api.KeepAlive(handler, true);
			this.handler = handler;
		}
		public bool TryGetSize(OblaLio.Annotations.BarcodeType type, out double? moduleWidth, out double? width, out double? height, out double? fontSize)
		{
			// The incoming internal type is converted to the public one before the handler is
			// called, and the out values come back unchanged.
			return this.handler.TryGetSize(BarcodeTypeHelper.ToExternal(type), out moduleWidth, out width, out height, out fontSize);
		}
	}
}
