/*
 * Builds a standalone body from a beam's cross-section face. The public BeamMethods forwards to a
 * lazily created BeamMethodsStatic, whose Result call runs the work with read access on any
 * thread. It reads the beam's profile aspect, gets the section face with its frame, copies that
 * one face out of its solid body, and moves the copy by the inverse of the frame matrix before
 * wrapping it for the caller.
 */
namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Collections;
    using OblaLio.Geometry;
    using OblaLio.Api.V261;
    using OblaLio.Api.V4;
    using OblaLio.Api.V261.Unsupported;
    using OblaLio.Api.V261.Unsupported.Internal;
    using OblaLio.Modeler;
    using Modeler = OblaLio.Api.V4.Modeler;

    /// <summary>
    /// Contains methods related to the Beam API
    /// </summary>
    public class BeamMethods
    {
        #region Member Variables

        /// <summary>
        /// Holds the instance created on first access through Static and reused after that.
        /// </summary>
        private static BeamMethodsStatic factory;

        static BeamMethodsStatic Static
        {
            get { return factory ?? (factory = SingleCall.Create<BeamMethodsStatic>()); }
        }
        #endregion

        public static Modeler.Body GetSectionBody(IBeam beam)
        {
            return Static.GetSectionBody(beam);
        }
    }
    class BeamMethodsStatic : RemoteStatic
    {
        public Modeler.Body GetSectionBody(IBeam beam)
        {
            return Result(Access.Read, UseThread.Any, () =>
            {
                var beamProfile = Beam.GetBeamProfileAspect(OblaLio.Api.V261.BeamGeneral.Unwrap("beam", beam));
                // Each missing step (no profile aspect, no section face, or a face not on a solid
                // body) gives a null result, not an exception.
                if (beamProfile == null)
                    return null;

                IFrame frame;
                var face = beamProfile.GetSectionFace(out frame);
                if (face == null)
                    return null;

                var to = OblaLio.Geometry.Matrix.CreateTransformToFrame(frame);
                var solidBody = face.Body as ISolidBody;
                if (solidBody == null)
                    return null;
                var body = ((ISolidBodyInternal)solidBody).CopyFaces(
                    ListHelper.List<IFace>(face), null);
                body.Transform(to.Inverse);

                return Modeler.Body.Wrap(body);
            });
        }
    }
}
