/*
 * Builds a cylinder wrapper from a frame and a radius. A non-positive radius is rejected before
 * the build runs through RemoteObject.Result, which passes the frame's origin, X and Y directions
 * to the core cylinder.
 */
namespace OblaLio.Api.V4.Geometry
{
    internal class CylinderSingleCall : RemoteObject
    {
        public Cylinder Create(Frame frame, double radius)
        {
            Argument.LengthIsPositive("radius", radius);

            return Result<Cylinder>(Access.PermittedWrite, UseThread.Any, delegate ()
                {
                    OblaLio.Geometry.IFrame __frame = Frame.Unwrap("frame", frame);
                    return Cylinder.Wrap(
                        new OblaLio.Geometry.Cylinder(__frame.Origin, __frame.DirX, __frame.DirY, radius));
                });
        }
    }
}
