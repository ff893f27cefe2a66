using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
	internal static class SpatialHelper
	{
		/// <summary>
		/// Converts the point to the internal type, projects it onto the wrapped spatial object,
		/// and wraps the result.
		/// </summary>
		public static Point ProjectPoint(IWrapper_ISpatial wrapper, Point point)
		{
			return Point.Wrap(wrapper.Subject.ProjectPoint(Point.Unwrap("point", point)));
		}

		public static bool ContainsPoint(IWrapper_ISpatial wrapper, Point point)
		{
			return wrapper.Subject.ContainsPoint(Point.Unwrap("point", point));
		}

	}
}
