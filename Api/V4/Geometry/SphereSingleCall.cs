using OblaLio.Modeler;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using OblaLio.Geometry;
using RemoteObject = OblaLio.Api.V4.RemoteObject;

namespace OblaLio.Api.V4.Geometry
{
	internal class SphereSingleCall
		: RemoteObject
	{
		public Sphere Create(Frame frame, double radius)
		{
			// The radius is checked to be positive before any model access takes place.
			Argument.LengthIsPositive("radius", radius);
			return Result(Access.PermittedWrite, () => {
				// The sphere is built from the frame origin, its X and Y directions, and the
				// radius.
				IFrame frameMod = Frame.Unwrap("frame", frame);
				return Sphere.Wrap(
					new OblaLio.Geometry.Sphere(frameMod.Origin, frameMod.DirX, frameMod.DirY, radius)
					);
			});
		}
	}
}
