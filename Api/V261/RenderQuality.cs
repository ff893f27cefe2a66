namespace OblaLio.Api.V261
{
    /// <summary>
    /// The quality at which bodies are faceted for display: a quality level, or custom tolerances.
    /// </summary>
    public class RenderQuality
    {
        internal RenderQuality(OblaLio.UserSettings settings)
            : this(settings.TessellationQuality, settings.CustomTessQuality)
        {
        }

        internal RenderQuality(int quality, OblaLio.CustomTessQuality customTessQuality)
        {
            Quality = quality;
            if (IsCustom && customTessQuality != null)
            {
                CustomSurfaceTolerance = customTessQuality.SurfaceTolerance;
                CustomNormalTolerance = customTessQuality.NormalTolerance;
                CustomMaxEdgeLength = customTessQuality.MaxEdgeLength;
            }
        }

        /// <summary>
        /// The quality level, or <see cref="OblaLio.Geometry.TessellationInfo.CustomTessellationQuality"/> when custom.
        /// </summary>
        public int Quality { get; }

        /// <summary>
        /// Whether the custom tolerances apply instead of a quality level.
        /// </summary>
        public bool IsCustom
        {
            get { return Quality == OblaLio.Geometry.TessellationInfo.CustomTessellationQuality; }
        }

        /// <summary>
        /// The largest distance of a facet from the surface, when custom.
        /// </summary>
        public double? CustomSurfaceTolerance { get; }

        /// <summary>
        /// The largest angle between the normals of neighbouring facets, when custom.
        /// </summary>
        public double? CustomNormalTolerance { get; }

        /// <summary>
        /// The longest facet edge, when custom.
        /// </summary>
        public double? CustomMaxEdgeLength { get; }
    }
}
