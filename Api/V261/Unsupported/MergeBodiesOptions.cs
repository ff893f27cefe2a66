namespace OblaLio.Api.V261.Unsupported
{
    using System;

    /// <summary>
    /// Additional MergeBodiesOptions with options to control how body merging occurs.
    /// </summary>
    [System.Serializable]
    public class MergeBodiesOptions
    {

        private bool merge;
        private double tolerance;

        private MergeBodiesOptions()
        {
        }

        /// <summary>
        /// Creates a string representation of the current MergeBodiesOptions.
        /// </summary>
        public override string ToString()
        {
            return $"MergeBodiesOptions : Merge {Merge}, AllowDisjoint {Tolerance}";
        }

        /// <summary>
        /// Gets or sets whether the merged body results should be merged.
        /// Setting false will ensure that the resulting body patterns are the same as the inputs.
        /// Setting true will lose part boundaries.
        /// </summary>
        public bool Merge
        {
            get
            {
                return this.merge;
            }
            set
            {
                this.merge = value;
            }
        }

        /// <summary>
        /// Gets or sets the tolerance to merge the bodies.
        /// When a larger tolerance is set, gaps between body boundaries up to the tolerance are allowed (welded).
        /// Defaults to zero.
        /// </summary>
        public double Tolerance
        {
            get
            {
                return this.tolerance;
            }
            set
            {
                this.tolerance = value;
            }
        }

        /// <summary>
        /// Creates an instance of <see cref="MergeBodiesOptions"/>.
        /// </summary>
        public static MergeBodiesOptions Create()
        {
            return new MergeBodiesOptions();
        }

        
        /// <summary>
        /// Converts from API type MergeBodiesOptions to the modeler's MergeBodiesOptions.
        /// </summary>
        /// <param name="opts">non-null API MergeBodiesOptions object</param>
        /// <returns>New instance of the modeler's MergeBodiesOptions</returns>
        public static OblaLio.Modeler.MergeBodiesOptions UnWrap(MergeBodiesOptions opts)
        {
            return new OblaLio.Modeler.MergeBodiesOptions()
            {
                Merge = opts.Merge,
                Tolerance = opts.Tolerance,
            };
        }
    }
}
