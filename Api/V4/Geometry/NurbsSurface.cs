/*
 * Exposes an internal NURBS surface through the public API and converts between wrapper objects
 * and internal subjects, one at a time or in collections. The DataU, DataV, ControlPoints and
 * IsRational getters all call EnsureData first. On its first successful run, EnsureData reads the
 * modeler's NURBS data, decides whether the surface is rational from its weights, turns the flat
 * coordinate list into a two-dimensional grid, and groups repeated knot values into
 * knot/multiplicity pairs. Creation runs the other way: NurbsSurfaceSingleCall expands the knots
 * and flattens the grid, then asks the default modeler for a B-spline surface.
 */
using System;
using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;
using INurbsSurface = OblaLio.Geometry.INurbsSurface;

namespace OblaLio.Api.V4.Geometry
{
    /// <summary>
    /// Represents a parameterized non-uniform rational B-spline (NURBS) in three-dimensional space.
    /// </summary>
    public class NurbsSurface : Surface
    {
        /// <summary>
        /// The four cached fields are filled together by EnsureData, and a non-null controlPoints
        /// marks them as filled; isRational is true only when some weight differs from exactly 1.0.
        /// </summary>
        private bool isRational;
        private NurbsData nurbsDataU;
        private NurbsData nurbsDataV;
        private ControlPoint[,] controlPoints;

        internal NurbsSurface(INurbsSurface subject) : base(subject)
        {
        }

        /// <summary>
        /// Resolves this wrapper to its INurbsSurface subject through Unwrap, with "this" as the
        /// argument name.
        /// </summary>
        private INurbsSurface Subject
        {
            get
            {
                return NurbsSurface.Unwrap("this", this);
            }
        }

        /// <summary>
        /// Delegates to Surface.Wrap and casts, so a wrapper of any other type throws
        /// InvalidCastException, while a null result passes through the cast as null.
        /// </summary>
        internal static NurbsSurface Wrap(INurbsSurface subject)
        {
            return (NurbsSurface) Surface.Wrap(subject);
        }

        internal static ICollection<NurbsSurface> Wrap(ICollection<INurbsSurface> subjects)
        {
            return CollectionHelper.ConvertAll<INurbsSurface, NurbsSurface>(subjects, new Converter<INurbsSurface, NurbsSurface>(NurbsSurface.Wrap));
        }

        internal static IList<NurbsSurface> Wrap(IList<INurbsSurface> subjects)
        {
            return ListHelper.ConvertAll<INurbsSurface, NurbsSurface>(subjects, new Converter<INurbsSurface, NurbsSurface>(NurbsSurface.Wrap));
        }

        internal static INurbsSurface Unwrap(string argName, NurbsSurface wrapper)
        {
            return (INurbsSurface) Surface.Unwrap(argName, wrapper);
        }

        internal static ICollection<INurbsSurface> Unwrap(string argName, ICollection<NurbsSurface> wrappers)
        {
            return CollectionHelper.ConvertAll<NurbsSurface, INurbsSurface>(wrappers, (NurbsSurface wrapper) => NurbsSurface.Unwrap(argName, wrapper));
        }

        internal static IList<INurbsSurface> Unwrap(string argName, IList<NurbsSurface> wrappers)
        {
            return ListHelper.ConvertAll<NurbsSurface, INurbsSurface>(wrappers, (NurbsSurface wrapper) => NurbsSurface.Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Returns a new helper on each access, so no state is carried from one Create call to the
        /// next.
        /// </summary>
        private static NurbsSurfaceSingleCall SingleCall
        {
            get
            {
                return new NurbsSurfaceSingleCall();
            }
        }

        /// <summary>
        /// A null surface gives null instead of an exception; otherwise this is the same as
        /// CreateTransformedCopy.
        /// </summary>
        public static NurbsSurface operator *(Matrix trans, NurbsSurface curve)
        {
            if (curve != null)
            {
                return curve.CreateTransformedCopy(trans);
            }
            return null;
        }

        /// <summary>
        /// Creates a new surface by transforming this one.
        /// </summary>
        /// <param name="trans">The matrix that represents the transform.</param>
        /// <returns>The new surface.</returns>
        public NurbsSurface CreateTransformedCopy(Matrix trans)
        {
            // The subject does the transform; the new subject is wrapped again and cast back to
            // NurbsSurface.
            return (NurbsSurface) Surface.Wrap(Subject.CreateTransformedCopy(Matrix.Unwrap("trans", trans)));
        }

        /// <summary>
        /// Creates a new NURBS surface.
        /// </summary>
        /// <param name="dataU">The U-direction knots and degree.</param>
        /// <param name="dataV">The V-direction knots and degree.</param>
        /// <param name="controlPoints">The control points.</param>
        /// <returns>The new surface.</returns>
        public static NurbsSurface Create(NurbsData dataU, NurbsData dataV, ControlPoint[,] controlPoints)
        {
            return SingleCall.Create(dataU, dataV, controlPoints);
        }

        /// <summary>
        /// Fills the cached fields at most once; later calls return at the first check.
        /// </summary>
        private void EnsureData()
        {
            if (this.controlPoints != null)
            {
                return;
            }
            // If the modeler gives no NURBS data, the fields stay unset, so the getters return
            // false or null and the next access tries again.
            NurbsSurfaceData nurbsData = ((IModelerSurface) Subject).GetNurbsData(false);
            if (nurbsData == null)
            {
                return;
            }
            this.isRational = false;
            // A surface with no weights list counts as non-rational.
            if (nurbsData.weightsList != null)
            using (var enumerator = (IEnumerator<double>)nurbsData.weightsList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    double weight = (double)enumerator.Current;
                    // The test is exact, with no tolerance: weights {1, 1, 0.5} make the surface
                    // rational and stop at the third weight, while {1, 1, 1} leave it
                    // non-rational.
                    if (weight != 1.0)
                    {
                        this.isRational = true;
                        break;
                    }
                }
            }
            // Weights are passed only for a rational surface; otherwise every control point gets
            // weight 1.
            this.controlPoints = NurbsSurface.GetControlPoints(nurbsData.uN, nurbsData.vN, nurbsData.controlsList, this.isRational ? nurbsData.weightsList : null);
            // Each direction's expanded knot list is collapsed with the same tolerance into
            // distinct knots with multiplicities.
            this.nurbsDataU = new NurbsData(nurbsData.uK, nurbsData.uClosed, nurbsData.uPeriodic, NurbsSurface.GetKnots(nurbsData.uKnotsList, nurbsData.knotsTolerance));
            this.nurbsDataV = new NurbsData(nurbsData.vK, nurbsData.vClosed, nurbsData.vPeriodic, NurbsSurface.GetKnots(nurbsData.vKnotsList, nurbsData.knotsTolerance));
        }

        /// <summary>
        /// Reads the flat lists in row-major order, with U as the outer index. For example, with
        /// nControlPointsV = 4, point [2,1] has pointIndex 9, its coordinates at 27 to 29, and its
        /// weight at 9; controlsList must hold 3·nU·nV values and weightsList must hold nU·nV.
        /// </summary>
        private static ControlPoint[,] GetControlPoints(int nControlPointsU, int nControlPointsV, IList<double> controlsList, IList<double> weightsList)
        {
            var points = new ControlPoint[nControlPointsU, nControlPointsV];
            for (int i = 0; i < nControlPointsU; ++i)
            {
                for (int j = 0; j < nControlPointsV; ++j)
                {
                    int pointIndex = i * nControlPointsV + j;
                    int controlIndex = 3 * pointIndex;
                    double x = controlsList[controlIndex + 0];
                    double y = controlsList[controlIndex + 1];
                    double z = controlsList[controlIndex + 2];
                    double weight = 1;
                    if (weightsList != null)
                    {
                        int weightIndex = pointIndex;
                        weight = weightsList[weightIndex];
                    }
                    Point position = Point.Create(x, y, z);
                    points[i, j] = new ControlPoint(position, weight);
                }
            }
            return points;
        }

        /// <summary>
        /// Groups runs of nearly equal values: {0,0,0,1,2,2} gives (0,3), (1,1), (2,2).
        /// </summary>
        private static Knot[] GetKnots(IList<double> expandedKnots, double knotTolerance)
        {
            // An empty list returns the shared empty array instead of allocating one.
            if (expandedKnots.Count == 0)
            {
                return EmptyArray<Knot>.Default;
            }
            var knotList = new List<Knot>();
            double parameter = expandedKnots[0];
            int multiplicity = 1;
            for (int i = 1; i < expandedKnots.Count; ++i)
            {
                double expandedKnot = expandedKnots[i];
                // Each value is compared with the one just before it, not with the first value of
                // its run. A chain of small steps can therefore merge into one knot, and the
                // signed difference expects values in non-decreasing order.
                if (expandedKnot - parameter < knotTolerance)
                {
                    ++multiplicity;
                }
                else
                {
                    knotList.Add(new Knot(parameter, multiplicity));
                    multiplicity = 1;
                }
                // The value carried forward is the latest one, so a merged knot's parameter is the
                // last value of its run.
                parameter = expandedKnot;
            }
            // The last run has no following value to close it, so it is added after the loop.
            knotList.Add(new Knot(parameter, multiplicity));
            return knotList.ToArray();
        }

        /// <summary>
        /// Gets a value indicating whether this NURBS surface is rational.
        /// </summary>
        public bool IsRational
        {
            get
            {
                // Calling any one of these four getters first fills all four cached values.
                EnsureData();
                return isRational;
            }
        }

        /// <summary>
        /// Gets data for the surface in the U-direction.
        /// </summary>
        public NurbsData DataU
        {
            get
            {
                EnsureData();
                return nurbsDataU;
            }
        }

        /// <summary>
        /// Gets data for the surface in the V-direction.
        /// </summary>
        public NurbsData DataV
        {
            get
            {
                EnsureData();
                return nurbsDataV;
            }
        }

        /// <summary>
        /// Gets the control points.
        /// </summary>
        public ControlPoint[,] ControlPoints
        {
            get
            {
                EnsureData();
                // Returns the cached array itself, not a copy.
                return controlPoints;
            }
        }

        /// <summary>
        /// Builds the NurbsSurface wrapper for an INurbsSurface subject; the attribute ties this
        /// creator to that interface type.
        /// </summary>
        [ExtensionAttribute(typeof(INurbsSurface))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new NurbsSurface((INurbsSurface) subject);
            }
        }
    }

    internal class NurbsSurfaceSingleCall : RemoteObject
    {
        public NurbsSurface Create(NurbsData dataU, NurbsData dataV, ControlPoint[,] controlPoints)
        {
            // All three arguments are checked for null before any work is queued.
            Argument.ObjectIsNotNull("dataU", dataU);
            Argument.ObjectIsNotNull("dataV", dataV);
            Argument.ObjectIsNotNull("controlPoints", controlPoints);
            // The build runs inside Result with write access on any thread, and Result's return
            // value is the new wrapper.
            return Result(Access.PermittedWrite, UseThread.Any, () =>
                 {
                     int orderU = dataU.Order;
                     int countU = controlPoints.GetLength(0);
                     // The knot count is order plus control-point count: order 4 with 6 points
                     // needs 10 knots. If the multiplicities add up to more, the index runs past
                     // the array and throws; if they add up to less, the remaining slots stay 0.
                     var knotsU = new double[orderU + countU];
                     int knotIndexU = 0;
                     for (int i = 0; i < dataU.Knots.Count; ++i)
                     {
                         // Expands each knot by its multiplicity: (0,4), (1,2), (2,4) give
                         // 0,0,0,0,1,1,2,2,2,2.
                         for (int j = 0; j < dataU.Knots[i].Multiplicity; ++j)
                             knotsU[knotIndexU++] = dataU.Knots[i].Parameter;
                     }
                     int orderV = dataV.Order;
                     // The V count comes from the grid's second dimension, matching the [i, j]
                     // layout that GetControlPoints builds.
                     int countV = controlPoints.GetLength(1);
                     var knotsV = new double[orderV + countV];
                     int knotIndexV = 0;
                     for (int i = 0; i < dataV.Knots.Count; ++i)
                     {
                         for (int j = 0; j < dataV.Knots[i].Multiplicity; ++j)
                             knotsV[knotIndexV++] = dataV.Knots[i].Parameter;
                     }
                     int count = countU * countV;
                     // Flattens in the same row-major order that GetControlPoints reads, and
                     // always passes weights, even when they are all 1.
                     var controls = new double[3 * count];
                     var weights = new double[count];
                     int controlIndex = 0;
                     int weightIndex = 0;
                     for (int i = 0; i < countU; ++i)
                     {
                         for (int j = 0; j < countV; ++j)
                         {
                             Point position = controlPoints[i, j].Position;
                             controls[controlIndex++] = position.X;
                             controls[controlIndex++] = position.Y;
                             controls[controlIndex++] = position.Z;
                             weights[weightIndex++] = controlPoints[i, j].Weight;
                         }
                     }
                     // The modeler's result is cast to INurbsSurface and wrapped.
                     return NurbsSurface.Wrap((INurbsSurface) OblaLio.Modeler.DefaultModeler.Modeler.CreateBSplineSurface(orderU, orderV, countU, countV, dataU.IsClosed, dataV.IsClosed, dataU.IsPeriodic, dataV.IsPeriodic, knotsU, knotsV, controls, weights));
                 });
        }
    }
}
