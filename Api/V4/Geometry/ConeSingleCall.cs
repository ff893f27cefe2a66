using OblaLio.Api.V4.Geometry;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Builds cones on the remote side under write access.
    /// </summary>
    class ConeSingleCall : RemoteObject
    {
        public Cone Create(Frame frame, double radius, double halfAngle)
        {
            // Both radius and half angle must be positive; checked before the remote call.
            Argument.LengthIsPositive("radius", radius);
            Argument.AngleIsPositive("halfAngle", halfAngle);
            return Result(Access.PermittedWrite, UseThread.Any, delegate()
            {
                IFrame sc_frame = Frame.Unwrap("frame", frame);
                return Cone.Wrap(new OblaLio.Geometry.Cone(sc_frame.Origin, sc_frame.DirX, sc_frame.DirY, radius, halfAngle));
            });
        }
    }
}
