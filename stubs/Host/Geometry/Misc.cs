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
    public partial class TessellationInfo
    {
        private double surfaceDeviation;
        private double angleDeviation;

        public TessellationInfo(double surfaceDeviation, double angleDeviation)
        {
            this.surfaceDeviation = surfaceDeviation;
            this.angleDeviation = angleDeviation;
            CurveDeviation = surfaceDeviation;
        }

        // Also the largest facet aspect ratio and edge length (0: no limit); the flag is kept as
        // given.
        public TessellationInfo(double surfaceDeviation, double angleDeviation, double maximumAspectRatio, double maximumEdgeLength, bool strict)
            : this(surfaceDeviation, angleDeviation)
        {
            MaximumAspectRatio = maximumAspectRatio;
            MaximumEdgeLength = maximumEdgeLength;
            Strict = strict;
        }

        public double SurfaceDeviation { get { return surfaceDeviation; } }
        public double AngleDeviation { get { return angleDeviation; } }
        public double MaximumAspectRatio { get; private set; }
        public double MaximumEdgeLength { get; private set; }
        public bool Strict { get; private set; }
        public double CurveDeviation { get; set; }
        public bool Watertight { get; set; }
        public bool ReturnEmptyErrorFaces { get; set; }
    }
}
