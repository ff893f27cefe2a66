namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// A point on a curve, such as the end of a design edge.
    /// </summary>
    public class CurvePoint : DocObject, ICurvePoint
    {
        internal CurvePoint(OblaLio.IBoundedGeometric subject)
            : base(subject)
        {
        }

        CurvePoint ICurvePoint.Master
        {
            get { return (CurvePoint)((IDocObject)this).Master; }
        }

        internal static new OblaLio.IBoundedGeometric Unwrap(string argName, CurvePoint wrapper)
        {
            return (OblaLio.IBoundedGeometric)DocObject.Unwrap(argName, wrapper);
        }
    }
}
