/*
 * Abstract base that a client subclasses to supply a barcode's type, data and module width.
 * TryGetSize may be overridden; by default it passes all four out values to TryGetHelper.Failed.
 */
using System;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    public abstract class BarcodeToolHandler : KeepAliveObject
    {
        public abstract BarcodeType Type
        {
            get;
        }
        public abstract string Data
        {
            get;
        }
        public abstract double ModuleWidth
        {
            get;
        }
        public virtual bool TryGetSize(BarcodeType type, out double? moduleWidth, out double? width, out double? height, out double? fontSize)
        {
            return TryGetHelper.Failed<double?, double?, double?, double?>(out moduleWidth, out width, out height, out fontSize);
        }
    }
}
