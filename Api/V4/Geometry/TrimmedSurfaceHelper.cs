/*
 * Gets a trimmed surface's underlying surface as the requested type. Plane and Cylinder use the
 * subject's typed GetSurface; any other type wraps the general surface and gives null when it does
 * not match.
 */
using System;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
    internal static class TrimmedSurfaceHelper
    {
        public static TSurface GetSurface<TSurface>(IWrapper_ITrimmedSurface wrapper) where TSurface : Surface
        {
            Type type = typeof (TSurface);
            if (TypeHelper.IsType<Plane>(type))
            {
                return (TSurface) (object) Plane.Wrap(wrapper.Subject.GetSurface<IPlane>());
            }
            if (TypeHelper.IsType<Cylinder>(type))
            {
                return (TSurface) (object) Cylinder.Wrap(wrapper.Subject.GetSurface<ICylinder>());
            }
            return Surface.Wrap(wrapper.Subject.Surface) as TSurface;
        }
    }
}
