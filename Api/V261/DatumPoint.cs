/*
 * Wraps a datum point evaluation as a DocObject, with a typed Unwrap that hands off to
 * DocObject.Unwrap.
 */
namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// A datum point.
    /// </summary>
    public class DatumPoint : DocObject
    {
        internal DatumPoint(OblaLio.IEvaluation subject)
            : base(subject)
        {
        }

        internal static new OblaLio.IEvaluation Unwrap(string argName, DatumPoint wrapper)
        {
            return DocObject.Unwrap(argName, wrapper);
        }
    }
}
