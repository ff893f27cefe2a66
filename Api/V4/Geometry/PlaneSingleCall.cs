/*
 * Builds a wrapped plane from a wrapped frame inside the inherited Result call, with
 * PermittedWrite access on any thread; the plane takes the frame's origin, X and Y directions.
 */
using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4.Geometry
{
    class PlaneSingleCall : RemoteObject
    {
        public Plane Create(Frame frame)
        {
            return
            Result(
                Access.PermittedWrite,
                UseThread.Any,
                delegate()
                {
                    OblaLio.Geometry.IFrame geoFrame = Frame.Unwrap("frame", frame);
                    return Plane.Wrap(
                        new OblaLio.Geometry.Plane(geoFrame.Origin, geoFrame.DirX, geoFrame.DirY));
                });
        }
    }
}
