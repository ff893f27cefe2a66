/*
 * Orders points along an edge. SortG projects each polyline point onto the edge's curve, folds
 * parameters of a periodic curve into the edge's interval, and returns the input points in
 * ascending parameter order. Sort pairs the points into segments, chains them in _connectedList
 * through repeated passes of Add, and returns the chain's vertices from start to end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;
using Point = OblaLio.Api.V261.Geometry.Point;

namespace OblaLio.Api.V261
{
    class SegmentSorter2
    {
        /// <summary>
        /// Chain built by Add from start to end; Sort never clears it, so repeated calls on one
        /// instance keep extending it.
        /// </summary>
        private List<Segment> _connectedList = new List<Segment>();

        public ICollection<Point> SortG(IEdge modelerEdge, ICollection<Point3D> polyLine)
        {
            ICollection<Point> result = new List<Point>();
            OblaLio.Geometry.ICurve curve = modelerEdge.Curve;
            if (curve == null)
                return null;
            IParameterization parameterization = curve.Parameterization;
            Interval interval = modelerEdge.Interval;
            SortedDictionary<double, Point3D> sortedSet = new SortedDictionary<double, Point3D>();
            foreach (Point3D point in polyLine)
            {
                ICurveEvaluation curveEvaluation = curve.ProjectPoint(point);
                double t = curveEvaluation.Param;
                // A periodic projection can land one period outside the interval; for interval [2,
                // 8] and period 6.283, t = 8.5 becomes 2.217, while a shift that would still fall
                // outside is not applied.
                if (parameterization.IsPeriodic)
                {
                    double tolerance = 0.001;
                    if (Math.Abs(t - interval.Low) < tolerance)
                        t = interval.Low;
                    else if (Math.Abs(t - interval.High) < tolerance)
                        t = interval.High;
                    else if (t < interval.Low)
                    {
                        double shifted = t + parameterization.Period;
                        if (shifted < interval.High)
                            t = shifted;
                    }
                    else if (t > interval.High)
                    {
                        double shifted = t - parameterization.Period;
                        if (shifted > interval.Low)
                            t = shifted;
                    }
                    // A shifted value can end up within tolerance of an end, so the snap is
                    // repeated.
                    if (Math.Abs(t - interval.Low) < tolerance)
                        t = interval.Low;
                    if (Math.Abs(t - interval.High) < tolerance)
                        t = interval.High;
                }
                // Keys are exact parameters, so a later point with the same t overwrites the
                // earlier one; the stored value is the input point, not its projection.
                sortedSet[t] = point;
            }

            foreach (var pair in sortedSet)
                result.Add(Point.Create(pair.Value.X, pair.Value.Y, pair.Value.Z));

            return result;
        }

        public List<Point> Sort(Point3D[] points)
        {
            List<Point> result = new List<Point>(points.Length);

            HashSet<int> toRemove = new HashSet<int>();

            var segments = new List<Segment>();

            // Consecutive entries form one segment: points[0] to points[1], points[2] to
            // points[3], and so on.
            for (int i = 0; i < points.Length; i += 2)
            {
                segments.Add(new Segment(points[i], points[i + 1]));
            }

            // Passes repeat until one attaches nothing, since a segment may touch the chain only
            // after others join it; segments that never connect are left out.
            do
            {
                toRemove.Clear();

                int i = -1;
                foreach (Segment segment in segments)
                {
                    i++;

                    if (Add(segment))
                    {
                        toRemove.Add(i);
                    }
                }

                // Removal happens after the pass so the indices in toRemove still match segments.
                List<Segment> newSegments = new List<Segment>();
                for (int j = 0; j < segments.Count; j++)
                {
                    if (!toRemove.Contains(j))
                    {
                        newSegments.Add(segments[j]);
                    }
                }


                segments.Clear();
                segments.AddRange(newSegments);

            } while (toRemove.Count > 0);

            // Each segment adds its start and the last adds its end, so n chained segments yield n
            // + 1 points.
            foreach (Segment segment in _connectedList)
            {
                result.Add(Point.Create(segment.P0.X, segment.P0.Y, segment.P0.Z));
            }

            Point3D end = _connectedList.GetTail().P1;
            result.Add(Point.Create(end.X, end.Y, end.Z));

            return result;
        }

        /// <summary>
        /// Joins a segment to either end of the chain, reversing it when its endpoints face the
        /// wrong way, and reports whether it joined. The first matching case wins, using squared
        /// distances against the squared length accuracy.
        /// </summary>
        private bool Add(Segment segment)
        {
            if (_connectedList.Count == 0)
            {
                _connectedList.Add(segment);
                return true;
            }

            Point3D start = _connectedList.GetFirstMember().P0;
            Point3D end = _connectedList.GetTail().P1;

            if (Point3D.GetDistanceSquaredOfTwoPoints(start, segment.P1) <= Accuracy.LengthAccuracySquared)
            {
                _connectedList.Insert(0, segment);
                return true;
            }

            if (Point3D.GetDistanceSquaredOfTwoPoints(end, segment.P0) <= Accuracy.LengthAccuracySquared)
            {
                _connectedList.Add(segment);
                return true;
            }

            if (Point3D.GetDistanceSquaredOfTwoPoints(end, segment.P1) <= Accuracy.LengthAccuracySquared)
            {
                _connectedList.Add(new Segment(segment.P1, segment.P0));
                return true;
            }

            if (Point3D.GetDistanceSquaredOfTwoPoints(start, segment.P0) <= Accuracy.LengthAccuracySquared)
            {
                _connectedList.Insert(0, new Segment(segment.P1, segment.P0));
                return true;
            }

            return false;
        }

        private struct Segment
        {
            internal Point3D P0;
            internal Point3D P1;

            public Segment(Point3D p0, Point3D p1)
            {
                P0 = p0;
                P1 = p1;
            }
        }
    }
}
