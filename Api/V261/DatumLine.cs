/*
 * Wraps a datum line evaluation as a DocObject, with a typed Unwrap that hands off to
 * DocObject.Unwrap.
 */
namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// A datum line.
    /// </summary>
    public class DatumLine : DocObject
    {
        internal DatumLine(OblaLio.IEvaluation subject)
            : base(subject)
        {
        }

        internal static new OblaLio.IEvaluation Unwrap(string argName, DatumLine wrapper)
        {
            return DocObject.Unwrap(argName, wrapper);
        }
    }
}
