using OblaLio.Api.V4.Geometry;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Builds circles on the remote side under write access on any thread.
    /// </summary>
    class CircleSingleCall : RemoteObject
    {
        public Circle Create(Frame frame, double radius)
        {
            // Rejects a non-positive radius before any remote work is done.
            Argument.LengthIsPositive("radius", radius);
            return Result(Access.PermittedWrite, UseThread.Any, delegate()
            {
                IFrame sc_frame = Frame.Unwrap("frame", frame);
                // Only origin, DirX and DirY of the frame are passed; the normal follows from
                // them.
                return Circle.Wrap(new OblaLio.Geometry.Circle(sc_frame.Origin, sc_frame.DirX, sc_frame.DirY, radius));
            });
        }
    }
}
