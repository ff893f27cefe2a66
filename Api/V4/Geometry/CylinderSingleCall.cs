using OblaLio.Api.V4.Geometry;
using OblaLio.Geometry;
namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Builds cylinders on the remote side under write access.
    /// </summary>
    class CylinderSingleCall : RemoteObject
    {
        public Cylinder Create(Frame frame, double radius)
        {
            // Rejects a non-positive radius, which also keeps the U offset division defined.
            Argument.LengthIsPositive("radius", radius);
            return Result(Access.PermittedWrite, UseThread.Any, delegate()
            {
                IFrame sc_frame = Frame.Unwrap("frame", frame);
                // Axis is the frame's normal, made from DirX and DirY.
                return Cylinder.Wrap(new OblaLio.Geometry.Cylinder(sc_frame.Origin, sc_frame.DirX, sc_frame.DirY, radius));
            });
        }
    }
}
