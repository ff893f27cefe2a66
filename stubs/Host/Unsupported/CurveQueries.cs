// Stand-in for the CAD application: the modeler's curve queries - parameters at lengths along a curve, projection of a curve
// onto a plane, extension of a trimmed curve along its own geometry or up to a plane, translated copies and planarity of curves -
// and the script helper that runs work on the main thread and keeps the last script error message.
using System;
using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;

namespace OblaLio.SessionCore
{
    public static partial class ScriptHelper
    {
        public static string ScriptErrorMessage { get; private set; }

        // This process has one thread for the host: the work runs here and now.
        public static void ExecuteAllOnMainThread(Action action)
        {
            action();
        }

        public static void SetScriptErrorMessage(string message)
        {
            ScriptErrorMessage = message;
        }
    }
}

namespace OblaLio
{
    using OblaLio.Modeler;

    // The modeler's curve queries, as extensions of the modeler and of trimmed curves.
    public static class CurveQueries
    {
        // For each length, the parameter at that length along the curve from startParam, found by bisection
        // on the curve's own length; false (with the end of the range) where the curve is shorter.
        public static void FindCurveParamsAtLengths(this IModeler modeler, ICurve curve, double startParam, ICollection<double> lengths, out ICollection<Pair<bool, double>> found)
        {
            if (curve == null)
                throw new ArgumentNullException("curve");
            found = new List<Pair<bool, double>>();
            double end = curve.Parameterization.Range.End;
            foreach (double length in lengths)
            {
                double hi = startParam + Math.Max(length, 1);
                while (hi < end && Math.Abs(curve.GetLength(new Interval(startParam, hi))) < length)
                    hi = startParam + 2 * (hi - startParam);
                hi = Math.Min(hi, end);
                if (Math.Abs(curve.GetLength(new Interval(startParam, hi))) < length - Accuracy.LengthAccuracy)
                {
                    found.Add(new Pair<bool, double>(false, hi));
                    continue;
                }
                double lo = startParam;
                for (int i = 0; i < 200 && hi - lo > 1e-13; i++)
                {
                    double mid = (lo + hi) / 2;
                    if (Math.Abs(curve.GetLength(new Interval(startParam, mid))) < length)
                        lo = mid;
                    else
                        hi = mid;
                }
                found.Add(new Pair<bool, double>(true, (lo + hi) / 2));
            }
        }

        // A line projects onto a plane as the segment between its projected ends; a curve that lies in a plane
        // parallel to the target projects as its copy moved along the normal. Any other curve is not projected here.
        public static ICollection<ITrimmedCurve> ProjectTrimmedCurveToSurface(this IModeler modeler, ITrimmedCurve curve, IPlane plane)
        {
            var projected = new List<ITrimmedCurve>();
            Point3D start = plane.ProjectPoint(curve.StartPoint).Point;
            Point3D end = plane.ProjectPoint(curve.EndPoint).Point;
            if (curve.Curve is ILine)
            {
                if (start != end)
                    projected.Add(new LineSegment(start, end));
                return projected;
            }
            IPlane own;
            if (TrimmedCurve.IsPlanarTrimmedCurve(curve, out own) && own.Frame.DirZ.IsParallelTo(plane.Frame.DirZ))
                projected.Add(TrimmedCurve.Create(curve, Matrix.CreateTranslation(start - curve.StartPoint)));
            return projected;
        }

        public static ICurve CurveCreateTransformedCopy(this ITrimmedCurve curve, Matrix trans)
        {
            return curve.Curve.CreateTransformedCopy(trans);
        }

        public static bool IsGeometry<TCurve>(this ITrimmedCurve curve) where TCurve : class, ICurve
        {
            return curve.Curve is TCurve;
        }
    }
}

namespace OblaLio.Modeler
{
    public static class ExtendCurveHelper
    {
        // Moves the chosen end of the interval by distance (in parameter; negative from the start) along the
        // curve's own geometry, within its parameter range (a periodic curve at most once round). A linear
        // extension of a curve other than a line is a different curve, which this stand-in does not make: null.
        public static ITrimmedCurve ExtendCurvePoint(ITrimmedCurve curve, double param, bool fromStart, double distance, bool linearExtension, out bool geometryExtended, bool keepSense)
        {
            geometryExtended = false;
            if (linearExtension && !(curve.Curve is ILine))
                return null;
            IParameterization parameterization = curve.Curve.Parameterization;
            double start = curve.Interval.Start, end = curve.Interval.End;
            if (fromStart)
                start = param + distance;
            else
                end = param + distance;
            if (parameterization.IsPeriodic)
            {
                if (end - start > parameterization.Period)
                    return null;
            }
            else if (start < parameterization.Range.Start || end > parameterization.Range.End)
                return null;
            geometryExtended = true;
            return TrimmedCurve.Create(curve.Curve, new Interval(start, end));
        }
    }
}

namespace OblaLio.Geometry
{
    using OblaLio.Modeler;

    // A helix: a curve this stand-in names but does not make.
    public interface IHelix : ICurve
    {
    }

    public static class TrimCurveUpToHelper
    {
        public static ITrimmedCurve ExtendCurvePointUpTo(ITrimmedCurve curve, bool fromStart, IFace face)
        {
            var plane = face.Surface as IPlane;
            return plane == null ? null : ExtendCurvePointUpTo(curve, fromStart, plane);
        }

        // Follows the curve beyond the chosen end to where it first meets the plane: steps of the trimmed span,
        // up to a thousand, then bisection on the signed distance. Null where it never meets it.
        public static ITrimmedCurve ExtendCurvePointUpTo(ITrimmedCurve curve, bool fromStart, IPlane plane)
        {
            ICurve geometry = curve.Curve;
            Interval range = geometry.Parameterization.Range;
            double step = (fromStart ? -1 : 1) * Math.Max(curve.Interval.Span, Accuracy.LengthAccuracy);
            double from = fromStart ? curve.Interval.Start : curve.Interval.End;
            Func<double, double> height = t => Vector.Dot(geometry.Evaluate(t).Point - plane.Frame.Origin, plane.Frame.DirZ);
            double h0 = height(from);
            for (int i = 1; i <= 1000; i++)
            {
                double to = from + step;
                if (!geometry.Parameterization.IsPeriodic && (to < range.Start || to > range.End))
                    return null;
                double h1 = height(to);
                if (Math.Abs(h1) <= Accuracy.LengthAccuracy || Math.Sign(h1) != Math.Sign(h0))
                {
                    double a = from, b = to;
                    for (int k = 0; k < 200 && Math.Abs(b - a) > 1e-13; k++)
                    {
                        double mid = (a + b) / 2;
                        if (Math.Sign(height(mid)) == Math.Sign(h0))
                            a = mid;
                        else
                            b = mid;
                    }
                    double hit = (a + b) / 2;
                    return TrimmedCurve.Create(geometry, fromStart ? new Interval(hit, curve.Interval.End) : new Interval(curve.Interval.Start, hit));
                }
                from = to;
                h0 = h1;
            }
            return null;
        }
    }

    public static class PlanarCurves
    {
        // Points along each curve: its ends and evenly spaced points between them.
        private static List<Point3D> Samples(IEnumerable<ITrimmedCurve> curves)
        {
            var points = new List<Point3D>();
            foreach (ITrimmedCurve curve in curves)
            {
                for (int i = 0; i <= 16; i++)
                    points.Add(curve.Curve.Evaluate(curve.Interval.Start + curve.Interval.Span * i / 16).Point);
            }
            return points;
        }

        // The plane through the first point, the point farthest from it and the point farthest from the line
        // through both, with the largest distance of any point from it; no plane where all points are on one line.
        public static bool FitPlane(IEnumerable<ITrimmedCurve> curves, double tolerance, out IPlane plane, out double deviation)
        {
            plane = null;
            deviation = -1;
            List<Point3D> points = Samples(curves);
            if (points.Count == 0)
                return false;
            Point3D p0 = points[0], p1 = p0;
            foreach (Point3D p in points)
            {
                if ((p - p0).Magnitude > (p1 - p0).Magnitude)
                    p1 = p;
            }
            if ((p1 - p0).Magnitude <= Accuracy.LengthAccuracy)
                return false;
            Direction dirX = (p1 - p0).Direction;
            Vector best = new Vector(0, 0, 0);
            foreach (Point3D p in points)
            {
                Vector off = (p - p0) - Vector.Dot(p - p0, dirX) * dirX;
                if (off.Magnitude > best.Magnitude)
                    best = off;
            }
            if (best.Magnitude <= Accuracy.LengthAccuracy)
                return false;
            Direction dirY = best.Direction;
            Direction normal = Vector.Cross(dirX.UnitVector, dirY.UnitVector).Direction;
            deviation = 0;
            foreach (Point3D p in points)
                deviation = Math.Max(deviation, Math.Abs(Vector.Dot(p - p0, normal)));
            plane = new Plane(p0, dirX, dirY);
            return deviation <= tolerance;
        }
    }

    public partial class TrimmedCurve
    {
        public static bool IsPlanarTrimmedCurve(ITrimmedCurve curve, out IPlane plane)
        {
            double deviation;
            return PlanarCurves.FitPlane(new[] { curve }, Accuracy.LengthAccuracy, out plane, out deviation);
        }

        public static bool IsPlanarSet(IList<ITrimmedCurve> curves)
        {
            IPlane plane;
            return IsPlanarSet(curves, out plane);
        }

        public static bool IsPlanarSet(IList<ITrimmedCurve> curves, out IPlane plane)
        {
            return IsPlanarSet(curves, Accuracy.LengthAccuracy, out plane);
        }

        public static bool IsPlanarSet(IList<ITrimmedCurve> curves, double tolerance, out IPlane plane)
        {
            double deviation;
            return IsPlanarSet(curves, tolerance, out plane, out deviation);
        }

        public static bool IsPlanarSet(ICollection<ITrimmedCurve> curves, double tolerance, out IPlane plane, out double deviation)
        {
            bool planar = PlanarCurves.FitPlane(curves, tolerance, out plane, out deviation);
            if (!planar)
                plane = null;
            return planar;
        }
    }
}
