namespace OblaLio.Api.V261.Unsupported.Internal
{
    using SG = OblaLio.Api.V4.Geometry;
    using SM = OblaLio.Modeler;

    [System.Serializable]
    public class RayFireOptions
    {
        /// <summary>
        /// The ray width (or radius if TightTolerance is false). Set to 0 for a zero width ray.
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// The ray direction
        /// </summary>
        public OblaLio.Api.V4.Geometry.Direction Direction { get; set; }

        /// <summary>
        /// The maximum distance by which to extend the ray.
        /// </summary>
        public double MaxDistance { get; set; }

        /// <summary>
        /// The minimum distance from an intersection to be considered part of a ray
        /// </summary>
        public double MinDistance { get; set; }

        /// <summary>
        /// If true, tolerances are used for ray to geometry tests.
        /// The build tolerant modeler's tolerance will be used (same as SolidModeler.CreateSphere()) for ray intersections.
        /// </summary>
        public bool TightTolerance { get; set; }

        /// <summary>
        /// If true, ray can pass through back faces.
        /// </summary>
        public bool PickBackFaces { get; set; }

        /// <summary>
        /// The max number of hits. 0 means unlimited
        /// </summary>
        public int MaxHits { get; set; }

        /// <summary>
        /// Always return SurfaceParam, CurveParam, and EdgePart.  These are by default only calculated
        /// for first and last best results.
        /// </summary>
        public bool RequestParams { get; set; }

        /// <summary>
        /// Whether to request the "secondary" results for the ray fire.
        /// For each RayFireResult there will be one or two results inside the RayFireSecondaryResults
        /// collection, corresponding to the parent Face, Edge or Point objects that are hit by surfaces.
        /// </summary>
        public bool RequestSecondary { get; set; }

        public static SM.RayFireOptions UnWrap(RayFireOptions opts)
        {
            return new SM.RayFireOptions
            {
                Direction = SG.Direction.Unwrap("dir", opts.Direction),
                MaxDistance = opts.MaxDistance,
                MinDistance = opts.MinDistance,
                MaxHits = opts.MaxHits,
                PickBackFaces = opts.PickBackFaces,
                Radius = opts.Radius,
                RequestParams = opts.RequestParams,
                TightTolerance = opts.TightTolerance,
                RequestSecondary = opts.RequestSecondary
            };
        }
    }
}
