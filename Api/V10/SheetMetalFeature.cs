namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a feature of a sheet-metal part, such as a form.
    /// </summary>
    public abstract class SheetMetalFeature : DocObject
    {
        internal SheetMetalFeature(OblaLio.IEvaluation subject)
            : base(subject)
        {
        }

        /// <summary>
        /// Wraps a feature through the registered creators; a <c>null</c> subject gives a <c>null</c> wrapper.
        /// </summary>
        internal static new SheetMetalFeature Wrap(OblaLio.IEvaluation subject)
        {
            return (SheetMetalFeature)DocObject.Wrap(subject);
        }

        /// <summary>
        /// Unwraps a feature; a <c>null</c> wrapper gives a <c>null</c> subject, a deleted one throws.
        /// </summary>
        internal static new OblaLio.IEvaluation Unwrap(string argName, SheetMetalFeature wrapper)
        {
            return DocObject.Unwrap(argName, wrapper);
        }
    }
}
