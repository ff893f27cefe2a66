/*
 * Wraps the geometry layer's Transformations so the public API can hand it out and take it back;
 * TransformationsHelper converts both ways, turning null into null.
 */
namespace OblaLio.Api.V261.Geometry
{
    /// <summary>
    /// The transformations of a move, as the move tool applies them.
    /// </summary>
    public class Transformations
    {
        readonly OblaLio.Geometry.Transformations subject;

        Transformations(OblaLio.Geometry.Transformations subject)
        {
            this.subject = subject;
        }

        /// <summary>
        /// A null subject gives null rather than an empty wrapper, so optional values pass straight
        /// through.
        /// </summary>
        internal static Transformations Wrap(OblaLio.Geometry.Transformations subject)
        {
            return subject == null ? null : new Transformations(subject);
        }

        internal OblaLio.Geometry.Transformations Subject
        {
            get { return subject; }
        }
    }

    internal static class TransformationsHelper
    {
        public static Transformations ToExternal(OblaLio.Geometry.Transformations transformations)
        {
            return Transformations.Wrap(transformations);
        }

        /// <summary>
        /// The inverse of ToExternal: a wrapper gives back the very subject it was built around.
        /// </summary>
        public static OblaLio.Geometry.Transformations ToInternal(Transformations transformations)
        {
            return transformations == null ? null : transformations.Subject;
        }
    }
}
