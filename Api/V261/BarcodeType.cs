/*
 * Defines the public barcode kinds and converts them to and from the annotations' internal
 * BarcodeType, member by member.
 */
namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// The kind of a barcode.
    /// </summary>
    public enum BarcodeType
    {
        /// <summary>Code 39.</summary>
        Code39,
        /// <summary>Code 128.</summary>
        Code128,
        /// <summary>Data Matrix.</summary>
        DataMatrix
    }

    /// <summary>
    /// ToExternal and ToInternal are inverses for the three kinds, and
    /// CustomBarcodeToolHandlerForwarder uses one for each direction.
    /// </summary>
    internal static class BarcodeTypeHelper
    {
        public static BarcodeType ToExternal(OblaLio.Annotations.BarcodeType type)
        {
            switch (type)
            {
                case OblaLio.Annotations.BarcodeType.Code39: return BarcodeType.Code39;
                case OblaLio.Annotations.BarcodeType.Code128: return BarcodeType.Code128;
                case OblaLio.Annotations.BarcodeType.DataMatrix: return BarcodeType.DataMatrix;
            }
            // Reached only when the value matches none of the three cases, such as a cast integer,
            // because the switch has no default.
            throw Error.UnexpectedCase("Unknown barcode type.");
        }

        public static OblaLio.Annotations.BarcodeType ToInternal(BarcodeType type)
        {
            switch (type)
            {
                case BarcodeType.Code39: return OblaLio.Annotations.BarcodeType.Code39;
                case BarcodeType.Code128: return OblaLio.Annotations.BarcodeType.Code128;
                case BarcodeType.DataMatrix: return OblaLio.Annotations.BarcodeType.DataMatrix;
            }
            throw Error.UnexpectedCase("Unknown barcode type.");
        }
    }
}
