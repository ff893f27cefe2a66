// Stand-in for the CAD application (host): plain NURBS curve and surface data, evaluated with de Boor's algorithm.
using System;
using System.Collections.Generic;

namespace OblaLio.Geometry
{
    // A NURBS curve as the kernel hands it over: distinct knots with multiplicities, control
    // points packed VertexDimension to a point, and one weight per point (or none).
    [Serializable]
    public class BSplineData
    {
        public int Degree { get; set; }
        public bool IsClosed { get; set; }
        public bool IsPeriodic { get; set; }
        public double[] KnotsArray { get; set; }
        public int[] KnotMultiplicityArray { get; set; }
        public int VertexDimension { get; set; }
        public double[] VertexArray { get; set; }
        public double[] WeightsArray { get; set; }
    }

    // A NURBS surface as the kernel hands it over: orders (uK, vK), control point counts (uN, vN),
    // expanded knot lists, control points packed xyz with U outer and V inner, and weights.
    [Serializable]
    public class NurbsSurfaceData
    {
        public int uK, vK;
        public int uN, vN;
        public bool uClosed, vClosed;
        public bool uPeriodic, vPeriodic;
        public IList<double> uKnotsList, vKnotsList;
        public IList<double> controlsList;
        public IList<double> weightsList;
        public double knotsTolerance;
    }

    // The knots of one parameter direction and de Boor's algorithm on homogeneous points.
    [Serializable]
    internal class KnotVector
    {
        private readonly int degree;
        private readonly double[] knots;
        private readonly int count;
        private readonly bool periodic;

        public KnotVector(int degree, int count, IList<double> expandedKnots, bool periodic)
        {
            if (degree < 1)
                throw new ArgumentException("The degree must be at least 1.");
            if (count <= degree)
                throw new ArgumentException("There must be more control points than the degree.");
            if (expandedKnots == null)
                throw new ArgumentNullException("expandedKnots");
            var list = new List<double>(expandedKnots);
            // Some kernels leave out the outermost knot at each end.
            if (list.Count == count + degree - 1)
            {
                list.Insert(0, list[0]);
                list.Add(list[list.Count - 1]);
            }
            if (list.Count != count + degree + 1)
                throw new ArgumentException("The number of knots does not match the degree and the number of control points.");
            this.degree = degree;
            this.count = count;
            this.knots = list.ToArray();
            this.periodic = periodic;
        }

        public double Start { get { return knots[degree]; } }
        public double End { get { return knots[count]; } }

        public ParameterRange Range
        {
            get { return new ParameterRange(periodic ? ParameterizationType.Periodic : ParameterizationType.Bounded, new Interval(Start, End)); }
        }

        // points: count homogeneous points (wx, wy, wz, w).
        public double[] DeBoor(double[][] points, double t)
        {
            t = Range.Fit(t);
            int k = degree;
            while (k < count - 1 && t >= knots[k + 1])
                k++;
            var d = new double[degree + 1][];
            for (int j = 0; j <= degree; j++)
                d[j] = (double[])points[j + k - degree].Clone();
            for (int r = 1; r <= degree; r++)
            {
                for (int j = degree; j >= r; j--)
                {
                    double left = knots[j + k - degree], right = knots[j + 1 + k - r];
                    double alpha = right == left ? 0 : (t - left) / (right - left);
                    for (int c = 0; c < 4; c++)
                        d[j][c] = (1 - alpha) * d[j - 1][c] + alpha * d[j][c];
                }
            }
            return d[degree];
        }

        public static Point3D ToPoint(double[] h)
        {
            return new Point3D(h[0] / h[3], h[1] / h[3], h[2] / h[3]);
        }

        public static double[] Homogeneous(Point3D p, double w)
        {
            return new[] { p.X * w, p.Y * w, p.Z * w, w };
        }

        // The derivative of f at t by second-order differences: central inside the range,
        // one-sided at the ends of a bounded range.
        public Vector Derivative(Func<double, Point3D> f, double t)
        {
            double h = (End - Start) * 1e-5;
            if (!periodic && t - h < Start)
                return (-3 * (f(t) - Point3D.Origin) + 4 * (f(t + h) - Point3D.Origin) - (f(t + 2 * h) - Point3D.Origin)) / (2 * h);
            if (!periodic && t + h > End)
                return (3 * (f(t) - Point3D.Origin) - 4 * (f(t - h) - Point3D.Origin) + (f(t - 2 * h) - Point3D.Origin)) / (2 * h);
            return (f(t + h) - f(t - h)) / (2 * h);
        }
    }

    [Serializable]
    public class BSplineCurve : CurveBase, ISpline, INurbsCurve
    {
        private readonly BSplineData data;
        private readonly Point3D[] points;
        private readonly double[] weights;
        private readonly KnotVector knots;
        private readonly double[][] homogeneous;

        public BSplineCurve(BSplineData data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            if (data.KnotsArray == null || data.KnotMultiplicityArray == null || data.VertexArray == null)
                throw new ArgumentException("The spline data is incomplete.", "data");
            int dimension = data.VertexDimension > 0 ? data.VertexDimension : 3;
            int n = data.VertexArray.Length / dimension;
            points = new Point3D[n];
            weights = new double[n];
            homogeneous = new double[n][];
            for (int i = 0; i < n; i++)
            {
                points[i] = new Point3D(data.VertexArray[dimension * i],
                    dimension > 1 ? data.VertexArray[dimension * i + 1] : 0,
                    dimension > 2 ? data.VertexArray[dimension * i + 2] : 0);
                weights[i] = data.WeightsArray != null ? data.WeightsArray[i] : 1;
                homogeneous[i] = KnotVector.Homogeneous(points[i], weights[i]);
            }
            var expanded = new List<double>();
            for (int i = 0; i < data.KnotsArray.Length; i++)
                for (int j = 0; j < data.KnotMultiplicityArray[i]; j++)
                    expanded.Add(data.KnotsArray[i]);
            knots = new KnotVector(data.Degree, n, expanded, data.IsPeriodic);
            this.data = Copy(data, points, data.WeightsArray != null ? weights : null);
        }

        private static BSplineData Copy(BSplineData data, Point3D[] points, double[] weights)
        {
            var vertices = new double[3 * points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                vertices[3 * i] = points[i].X;
                vertices[3 * i + 1] = points[i].Y;
                vertices[3 * i + 2] = points[i].Z;
            }
            return new BSplineData
            {
                Degree = data.Degree,
                IsClosed = data.IsClosed,
                IsPeriodic = data.IsPeriodic,
                KnotsArray = (double[])data.KnotsArray.Clone(),
                KnotMultiplicityArray = (int[])data.KnotMultiplicityArray.Clone(),
                VertexDimension = 3,
                VertexArray = vertices,
                WeightsArray = weights == null ? null : (double[])weights.Clone()
            };
        }

        public BSplineData GetBSplineData()
        {
            return Copy(data, points, data.WeightsArray);
        }

        public ICurve GetModelerCurve()
        {
            return this;
        }

        internal override ParameterRange Range { get { return knots.Range; } }

        internal override Point3D PointAt(double t)
        {
            return KnotVector.ToPoint(knots.DeBoor(homogeneous, t));
        }

        internal override Vector DerivativeAt(double t)
        {
            return knots.Derivative(PointAt, t);
        }

        // NURBS are affinely invariant: moving the control points moves the curve.
        public override ICurve CreateTransformedCopy(Matrix trans)
        {
            var moved = new Point3D[points.Length];
            for (int i = 0; i < points.Length; i++)
                moved[i] = trans * points[i];
            return new BSplineCurve(Copy(data, moved, data.WeightsArray));
        }
    }

    [Serializable]
    public class BSplineSurface : SurfaceBase, INurbsSurface, IModelerSurface
    {
        private readonly NurbsSurfaceData data;
        private readonly KnotVector knotsU, knotsV;
        private readonly double[][][] homogeneous;

        public BSplineSurface(int orderU, int orderV, int countU, int countV, bool closedU, bool closedV, bool periodicU, bool periodicV,
            IList<double> knotsU, IList<double> knotsV, IList<double> controls, IList<double> weights)
        {
            if (controls == null)
                throw new ArgumentNullException("controls");
            if (controls.Count < 3 * countU * countV)
                throw new ArgumentException("There are fewer control points than the counts say.", "controls");
            this.knotsU = new KnotVector(orderU - 1, countU, knotsU, periodicU);
            this.knotsV = new KnotVector(orderV - 1, countV, knotsV, periodicV);
            homogeneous = new double[countU][][];
            for (int i = 0; i < countU; i++)
            {
                homogeneous[i] = new double[countV][];
                for (int j = 0; j < countV; j++)
                {
                    int index = i * countV + j;
                    var p = new Point3D(controls[3 * index], controls[3 * index + 1], controls[3 * index + 2]);
                    homogeneous[i][j] = KnotVector.Homogeneous(p, weights != null ? weights[index] : 1);
                }
            }
            data = new NurbsSurfaceData
            {
                uK = orderU, vK = orderV, uN = countU, vN = countV,
                uClosed = closedU, vClosed = closedV, uPeriodic = periodicU, vPeriodic = periodicV,
                uKnotsList = new List<double>(knotsU), vKnotsList = new List<double>(knotsV),
                controlsList = new List<double>(controls),
                weightsList = weights == null ? null : new List<double>(weights),
                knotsTolerance = Accuracy.DoubleAccuracy
            };
        }

        public NurbsSurfaceData GetNurbsData(bool approximate)
        {
            return new NurbsSurfaceData
            {
                uK = data.uK, vK = data.vK, uN = data.uN, vN = data.vN,
                uClosed = data.uClosed, vClosed = data.vClosed, uPeriodic = data.uPeriodic, vPeriodic = data.vPeriodic,
                uKnotsList = new List<double>(data.uKnotsList), vKnotsList = new List<double>(data.vKnotsList),
                controlsList = new List<double>(data.controlsList),
                weightsList = data.weightsList == null ? null : new List<double>(data.weightsList),
                knotsTolerance = data.knotsTolerance
            };
        }

        internal override ParameterRange RangeU { get { return knotsU.Range; } }
        internal override ParameterRange RangeV { get { return knotsV.Range; } }

        internal override Point3D PointAt(double u, double v)
        {
            var column = new double[homogeneous.Length][];
            for (int i = 0; i < homogeneous.Length; i++)
                column[i] = knotsV.DeBoor(homogeneous[i], v);
            return KnotVector.ToPoint(knotsU.DeBoor(column, u));
        }

        private void Derivatives(double u, double v, out Vector du, out Vector dv)
        {
            du = knotsU.Derivative(x => PointAt(x, v), u);
            dv = knotsV.Derivative(y => PointAt(u, y), v);
        }

        internal override Direction NormalAt(double u, double v)
        {
            Vector du, dv;
            Derivatives(u, v, out du, out dv);
            return Vector.Cross(du, dv).Direction;
        }

        // The best of a sampling of the domain, refined by Gauss-Newton steps, shortened where needed.
        internal override ParamUV ProjectParam(Point3D point)
        {
            ParameterRange rangeU = RangeU, rangeV = RangeV;
            const int samples = 24;
            double bestU = knotsU.Start, bestV = knotsV.Start, bestDistance = double.MaxValue;
            for (int i = 0; i <= samples; i++)
            {
                for (int j = 0; j <= samples; j++)
                {
                    double u = knotsU.Start + (knotsU.End - knotsU.Start) * i / samples;
                    double v = knotsV.Start + (knotsV.End - knotsV.Start) * j / samples;
                    double d = (PointAt(u, v) - point).Magnitude;
                    if (d < bestDistance)
                    {
                        bestDistance = d;
                        bestU = u;
                        bestV = v;
                    }
                }
            }
            for (int iteration = 0; iteration < 50; iteration++)
            {
                Vector du, dv;
                Derivatives(bestU, bestV, out du, out dv);
                Vector diff = PointAt(bestU, bestV) - point;
                double a11 = Vector.Dot(du, du), a12 = Vector.Dot(du, dv), a22 = Vector.Dot(dv, dv);
                double b1 = -Vector.Dot(du, diff), b2 = -Vector.Dot(dv, diff);
                double det = a11 * a22 - a12 * a12;
                if (Math.Abs(det) < 1e-30)
                    break;
                double stepU = (b1 * a22 - a12 * b2) / det, stepV = (a11 * b2 - a12 * b1) / det;
                double nextU, nextV, distance;
                // A step that moves away is halved until it comes closer or is too short to matter.
                while (true)
                {
                    nextU = rangeU.Fit(bestU + stepU);
                    nextV = rangeV.Fit(bestV + stepV);
                    distance = (PointAt(nextU, nextV) - point).Magnitude;
                    if (distance <= bestDistance + Accuracy.DoubleAccuracy || Math.Abs(stepU) + Math.Abs(stepV) < 1e-14)
                        break;
                    stepU /= 2;
                    stepV /= 2;
                }
                if (distance > bestDistance + Accuracy.DoubleAccuracy)
                    break;
                bool done = Math.Abs(nextU - bestU) + Math.Abs(nextV - bestV) < 1e-14;
                bestU = nextU;
                bestV = nextV;
                bestDistance = distance;
                if (done)
                    break;
            }
            return new ParamUV(bestU, bestV);
        }

        public override ISurface CreateTransformedCopy(Matrix trans)
        {
            var moved = new double[data.controlsList.Count];
            for (int i = 0; i + 2 < moved.Length; i += 3)
            {
                Point3D p = trans * new Point3D(data.controlsList[i], data.controlsList[i + 1], data.controlsList[i + 2]);
                moved[i] = p.X;
                moved[i + 1] = p.Y;
                moved[i + 2] = p.Z;
            }
            return new BSplineSurface(data.uK, data.vK, data.uN, data.vN, data.uClosed, data.vClosed, data.uPeriodic, data.vPeriodic,
                data.uKnotsList, data.vKnotsList, moved, data.weightsList);
        }
    }
}
