namespace OblaLio.Api.V261.Geometry
{
    using OblaLio.Api.V4;

    /// <summary>
    /// The NURBS definition of a curve, as the modeler holds it.
    /// </summary>
    public class NurbsCurveUV
    {
        readonly OblaLio.Geometry.ISpline subject;

        internal NurbsCurveUV(OblaLio.Geometry.ISpline subject)
        {
            this.subject = subject;
        }

        internal static OblaLio.Geometry.ISpline Unwrap(string argName, NurbsCurveUV wrapper)
        {
            Argument.ObjectIsNotNull(argName, wrapper);
            return wrapper.subject;
        }
    }
}
