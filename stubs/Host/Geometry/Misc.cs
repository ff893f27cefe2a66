// Stand-in for the CAD application (host): small geometry enums and settings that the API passes around.
using System;

namespace OblaLio.Geometry
{
    public enum DimensionType
    {
        Linear,
        Angular,
        Radial,
        Diametric
    }

    public enum DimensionValueType
    {
        Length,
        Angle
    }

    // Tessellation tolerances: the largest distance of a facet from its surface and the largest
    // angle, in degrees, between neighbouring facet normals.
    [Serializable]
    public class TessellationInfo
    {
        private readonly double surfaceDeviation;
        private readonly double angleDeviation;

        public TessellationInfo(double surfaceDeviation, double angleDeviation)
        {
            this.surfaceDeviation = surfaceDeviation;
            this.angleDeviation = angleDeviation;
        }

        public double SurfaceDeviation { get { return surfaceDeviation; } }
        public double AngleDeviation { get { return angleDeviation; } }
    }
}
