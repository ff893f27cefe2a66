using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Represents evaluation information for a point on a surface.
    /// </summary>
    public class SurfaceEvaluation : RemoteObject
    {
        /// <summary>
        /// The surface is kept so that nearby parameters and points can be evaluated again when
        /// estimating directions.
        /// </summary>
        private readonly Surface surface;
        private readonly ISurfaceEvaluation subject;

        internal SurfaceEvaluation(Surface surface, ISurfaceEvaluation subject)
        {
            this.surface = surface;
            this.subject = subject;
        }

        /// <summary>
        /// Gets the parameters of the evaluated point.
        /// </summary>
        public PointUV Param
        {
            get
            {
                return PointUV.Wrap(subject.Param);
            }
        }

        /// <summary>
        /// Gets the coordinates of this evaluated point.
        /// </summary>
        public Point Point
        {
            get
            {
                return Point.Wrap(subject.Point);
            }
        }

        /// <summary>
        /// Gets the normal.
        /// </summary>
        public Direction Normal
        {
            get
            {
                return Direction.Wrap(subject.Normal);
            }
        }

        /// <summary>
        /// Gets the tangent direction on the surface that corresponds to a direction in parameter space.
        /// </summary>
        /// <param name="dir">The direction in parameter space.</param>
        /// <returns>The tangent direction.</returns>
        public Direction GetTangent(DirectionUV dir)
        {
            // A zero input returns at once; otherwise the sampling loop below would never find a
            // non-zero step.
            if (dir.IsZero)
                return Direction.Zero;
            // On a plane, U and V map linearly onto the frame axes, so no sampling is needed.
            var plane = surface as Plane;
            if (plane != null)
            {
                Frame frame = plane.Frame;
                return (frame.DirX * dir.U + frame.DirY * dir.V).Direction;
            }
            PointUV param = Param;
            Point point = this.Point;
            Direction normal = Normal;
            // Finite difference: the step starts at 100 times LinearResolution and grows fivefold
            // (100r, 500r, 2500r, ...) until the step's tangential part is non-zero. The loop only
            // exits through that return.
            double num = 100.0 * Accuracy.LinearResolution;
            while (true)
            {
                Point point2 = this.surface.Evaluate(param + num * dir).Point;
                Vector vector = point2 - point;
                // Removing the normal component keeps the result in the tangent plane at the
                // evaluated point.
                Vector vector2 = vector - vector.Project(normal);
                Direction direction = vector2.Direction;
                if (!direction.IsZero)
                    return direction;
                num *= 5.0;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:OblaLio.Api.V4.Geometry.DirectionUV"/> that represents this <see cref="T:OblaLio.Api.V4.Geometry.Direction"/> in a surface's parameter space. The direction will closely follow the direction of the regular surface parameters on the surface.
        /// </summary>
        /// <param name="dir">The direction to project.</param>
        /// <returns>A direction in parameter space.</returns>
        public DirectionUV ProjectDirection(Direction dir)
        {
            if (dir.IsZero)
                return DirectionUV.Zero;
            Vector unitVector = dir.UnitVector;
            var plane = surface as Plane;
            if (plane != null)
            {
                Frame frame = plane.Frame;
                return DirectionUV.Create(Vector.Dot(unitVector, frame.DirX.UnitVector), Vector.Dot(unitVector, frame.DirY.UnitVector));
            }
            // Only the tangential part of dir is used, so a direction along the normal gives
            // DirectionUV.Zero.
            Vector vector2 = unitVector - unitVector.Project(Normal);
            Direction direction = vector2.Direction;
            if (direction.IsZero)
                return DirectionUV.Zero;
            Parameterization parameterizationU = this.surface.ParameterizationU;
            Parameterization parameterizationV = this.surface.ParameterizationV;
            PointUV param = Param;
            Point point = this.Point;
            // Step in 3D, project back onto the surface, and grow the step fivefold until the
            // parameters actually move.
            double num = 100.0 * Accuracy.LinearResolution;
            while (true)
            {
                Point point2 = point + num * direction;
                PointUV param2 = this.surface.ProjectPoint(point2).Param;
                // The difference is taken the short way round on periodic parameters, so a step
                // across the seam does not come out as almost a whole period.
                VectorUV shortestRouteUV = GetShortestRouteUV(parameterizationU, parameterizationV, param, param2);
                DirectionUV directionUV = shortestRouteUV.Direction;
                if (!directionUV.IsZero)
                    return directionUV;
                num *= 5.0;
            }
        }

        private static VectorUV GetShortestRouteUV(Parameterization parameterizationU, Parameterization parameterizationV, PointUV paramA, PointUV paramB)
        {
            return VectorUV.Create(GetShortestSpan(paramB.U - paramA.U, parameterizationU), GetShortestSpan(paramB.V - paramA.V, parameterizationV));
        }

        /// <summary>
        /// A non-periodic span is returned unchanged. For a periodic one, any span above half the
        /// period is taken the other way round. For example, 9 with period 10 becomes -1.
        /// </summary>
        private static double GetShortestSpan(double span, Parameterization parameterization)
        {
            if (parameterization.IsPeriodic)
            {
                Interval range = parameterization.Range.Value;
                double period = range.Span;
                double tolerance = OblaLio.Geometry.Accuracy.DoubleAccuracy;
                span = OblaLio.Geometry.AngleHelper.ClampMin(span, 0.0, period, tolerance);
                if (span > period / 2.0)
                    span -= period;
            }
            return span;
        }
    }
}
