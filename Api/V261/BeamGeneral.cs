/*
 * Wraps an internal beam, master or occurrence, as the public IBeam. The nested Creator, marked by
 * its Extension attribute for OblaLio.IBeam, casts an evaluation and builds the wrapper. Unwrap
 * casts back whatever DocObjectGeneral.Unwrap returns.
 */
namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// General wrapper for a beam, master or occurrence.
    /// </summary>
    internal class BeamGeneral : DocObjectGeneral, IBeam
    {
        internal BeamGeneral(OblaLio.IBeam subject)
            : base(subject)
        {
        }

        internal static OblaLio.IBeam Unwrap(string argName, IBeam wrapper)
        {
            return (OblaLio.IBeam)DocObjectGeneral.Unwrap(argName, wrapper);
        }

        [Extension(typeof(OblaLio.IBeam))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new BeamGeneral((OblaLio.IBeam)subject);
            }
        }
    }
}
