/*
 * Immutable pair of a position and a weight for a weighted control point; neither value is checked
 * when built.
 */
using System;

namespace OblaLio.Api.V4.Geometry
{
    [Serializable]
    public struct ControlPoint
    {
        private readonly Point position;
        private readonly double weight;

        public ControlPoint(Point position, double weight)
        {
            this.position = position;
            this.weight = weight;
        }

        public Point Position { get { return position; } }
        public double Weight { get { return weight; } }
    }
}
