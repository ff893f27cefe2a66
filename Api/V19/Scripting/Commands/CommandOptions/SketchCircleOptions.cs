using System;
using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V19.Scripting.Commands.CommandOptions
{
    /// <summary>
    /// Options for a sketch circle: the arc's parameter range and, for a circle given by a 2-D
    /// centre, the directions of its axes in the sketch plane.
    /// </summary>
    public class SketchCircleOptions
    {
        /// <summary>
        /// Creates options for a whole circle whose axes are the sketch plane's axes.
        /// </summary>
        public SketchCircleOptions()
        {
            StartParam = 0;
            EndParam = 2 * Math.PI;
            DirU = DirectionUV.DirU;
            DirV = DirectionUV.DirV;
        }

        /// <summary>
        /// Gets or sets the angle, in radians, at which the arc starts.
        /// </summary>
        public double StartParam { get; set; }

        /// <summary>
        /// Gets or sets the angle, in radians, at which the arc ends.
        /// </summary>
        public double EndParam { get; set; }

        /// <summary>
        /// Gets or sets the direction, in the sketch plane, of the circle's X axis.
        /// </summary>
        public DirectionUV DirU { get; set; }

        /// <summary>
        /// Gets or sets the direction, in the sketch plane, of the circle's Y axis.
        /// </summary>
        public DirectionUV DirV { get; set; }
    }
}
