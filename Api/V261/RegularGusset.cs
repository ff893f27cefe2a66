using System;

namespace OblaLio.Api.V261
{
    /// <summary>
    /// A gusset given by its width and depth.
    /// </summary>
    [Serializable]
    public abstract class RegularGusset
    {
        /// <summary>
        /// Initializes a new gusset.
        /// </summary>
        /// <param name="width">The width of the gusset.</param>
        /// <param name="depth">The depth of the gusset.</param>
        protected RegularGusset(double width, double depth)
        {
            Width = width;
            Depth = depth;
        }

        /// <summary>
        /// Gets the width of the gusset.
        /// </summary>
        public double Width { get; }

        /// <summary>
        /// Gets the depth of the gusset.
        /// </summary>
        public double Depth { get; }
    }
}
