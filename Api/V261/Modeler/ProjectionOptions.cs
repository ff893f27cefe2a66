namespace OblaLio.Api.V261.Modeler
{
    using Geometry = OblaLio.Api.V4.Geometry;

    [System.Serializable]
    public class ProjectionOptions
    {
        #region private fields
        private bool simplify = true;
        private double simplifyTol = Geometry.Accuracy.LinearResolution;
        #endregion

        #region public fields
        /// <summary>
        /// Determines if and how projection can extend beyond the boundary of the underlying 
        /// surfaces.
        /// </summary>
        public ProjectionExtent Extent { get; private set; }

        /// <summary>
        /// Determines if the curves are wrapped onto the surfaces.
        /// </summary>
        public bool WrapCurves { get; private set; }

        /// <summary>
        /// Determines if the result is extended wherever possible.
        /// </summary>
        public bool ExtendCurves { get; private set; }

        /// <summary>
        /// Determines if simplification is enabled. This uses an iterative simplification
        /// along with a balance of the original input curve vs. the result to determine
        /// the best result.
        /// </summary>
        public bool Simplify
        {
            get { return this.simplify; }
            set { this.simplify = value; }
        }

        /// <summary>
        /// Determines if simplification is enabled and what the simplification tolerance is.
        /// </summary>
        public double SimplifyTolerance
        {
            get { return this.simplifyTol; }
            set { this.simplifyTol = value; }
        }
        #endregion

        /// <summary>
        /// Default ctor.
        /// </summary>
        public ProjectionOptions() { }

        /// <summary>
        /// Designates what parts of the geometry to consider for the
        /// projection.
        /// </summary>
        /// <param name="extent">Which faces to consider</param>
        /// <param name="extendCurves">Extend the result wherever possible</param>
        public ProjectionOptions( ProjectionExtent extent, bool extendCurves )
        {
            this.Extent = extent;
            this.ExtendCurves = extendCurves;
        }

        /// <summary>
        /// Determines what to consider for the projection.  
        /// </summary>
        /// <param name="wrapCurves">whether to wrap the curves or not</param>
        public ProjectionOptions( bool wrapCurves )
        {
            this.WrapCurves = wrapCurves;
        }

        /// <summary>
        /// Determines what parts of the geometry to consider for the
        /// projection.
        /// </summary>
        /// <param name="extent">Which faces to consider</param>
        /// <param name="extendCurves">Extend the result wherever possible</param>
        /// <param name="wrapCurves">whether to wrap the curves or not</param>
        public ProjectionOptions( ProjectionExtent extent, bool extendCurves, bool wrapCurves )
        {
            this.Extent = extent;
            this.ExtendCurves = extendCurves;
            this.WrapCurves = wrapCurves;
        }

        /// <summary>
        /// Default ProjectionOptions, as made by the default constructor.
        /// </summary>
        public static readonly ProjectionOptions Default = new ProjectionOptions();
    }

    internal static class ProjectionOptionsHelper
    {
        public static OblaLio.Modeler.ImprintOptionsStruct ToInternal(
            this ProjectionOptions options )
        {
            bool allSurfaces;
            switch ( options.Extent )
            {
                case ProjectionExtent.ClosestFaces:
                    allSurfaces = false;
                    break;
                case ProjectionExtent.AllFaces:
                default:
                    allSurfaces = true;
                    break;
            }

            var imprintOptions = new OblaLio.Modeler.ImprintOptionsStruct(
                allSurfaces,
                false,
                false,
                options.WrapCurves,
                options.ExtendCurves,
                0.0 );
            imprintOptions.SetSimplify( options.Simplify );
            imprintOptions.SetSimplifyTolerance( options.SimplifyTolerance );
            return imprintOptions;
        }
    }
}
