// Stand-in for the CAD application: the modeler's face queries - smallest radius of a face's surface, a grid of samples over a face, and a name tag kept on a face.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using OblaLio.Collections;
using OblaLio.Geometry;

namespace OblaLio
{
    using OblaLio.Modeler;

    // The modeler's face queries, as extensions of the modeler.
    public static class FaceQueries
    {
        private static readonly ConditionalWeakTable<IFace, string> tags = new ConditionalWeakTable<IFace, string>();

        // The smallest radius of the face's surface and where it is: a cylinder, sphere or torus has one
        // everywhere (the face's middle is given); a cone's is where the face (or the whole surface) is
        // nearest its apex; a plane or a free-form surface has none that this stand-in knows.
        public static IList<Pair<double, ParamUV>> FindMinRadius(this IModeler modeler, IFace face, bool searchInAllSurfaceDomain)
        {
            if (face == null)
                throw new ArgumentNullException("face");
            var found = new List<Pair<double, ParamUV>>();
            ISurface surface = face.Surface;
            BoxUV box = face.BoxUV;
            if (surface is ICylinder)
                found.Add(new Pair<double, ParamUV>(((ICylinder)surface).Radius, box.Center));
            else if (surface is ISphere)
                found.Add(new Pair<double, ParamUV>(((ISphere)surface).Radius, box.Center));
            else if (surface is ITorus)
                found.Add(new Pair<double, ParamUV>(((ITorus)surface).MinorRadius, box.Center));
            else if (surface is ICone)
            {
                Interval v = box.IntervalV;
                if (searchInAllSurfaceDomain && !double.IsInfinity(surface.ParameterizationV.Range.Start) && !double.IsInfinity(surface.ParameterizationV.Range.End))
                    v = surface.ParameterizationV.Range;
                double u = box.Center.U;
                ILine axis = ((ICone)surface).Axis;
                var atStart = new ParamUV(u, v.Start);
                var atEnd = new ParamUV(u, v.End);
                double rStart = DistanceToAxis(surface.Evaluate(atStart).Point, axis);
                double rEnd = DistanceToAxis(surface.Evaluate(atEnd).Point, axis);
                found.Add(rStart <= rEnd ? new Pair<double, ParamUV>(rStart, atStart) : new Pair<double, ParamUV>(rEnd, atEnd));
            }

            return found;
        }

        // Samples at (nU + 1) x (nV + 1) parameters spread evenly over the face's parameter box; a sample
        // outside the face's boundary has no point. Parameters within snapTol of the box's sides snap to them.
        public static IList<IList<FaceEvaluation>> FindFaceSampleGrid(this IModeler modeler, IFace face, int nUDivisions, int nVDivisions, double snapTol)
        {
            if (face == null)
                throw new ArgumentNullException("face");
            if (nUDivisions < 1 || nVDivisions < 1)
                throw new ArgumentOutOfRangeException(nUDivisions < 1 ? "nUDivisions" : "nVDivisions");
            BoxUV box = face.BoxUV;
            var grid = new List<IList<FaceEvaluation>>();
            for (int i = 0; i <= nUDivisions; i++)
            {
                var row = new List<FaceEvaluation>();
                double u = Snap(box.IntervalU, box.IntervalU.Start + box.IntervalU.Span * i / nUDivisions, snapTol);
                for (int j = 0; j <= nVDivisions; j++)
                {
                    double v = Snap(box.IntervalV, box.IntervalV.Start + box.IntervalV.Span * j / nVDivisions, snapTol);
                    var param = new ParamUV(u, v);
                    ISurfaceEvaluation eval = face.Surface.Evaluate(param);
                    Direction normal = face.IsReversed ? -eval.Normal : eval.Normal;
                    Point3D? point = face.ContainsParam(param) ? eval.Point : (Point3D?)null;
                    row.Add(new FaceEvaluation(face, param, point, normal, null));
                }

                grid.Add(row);
            }

            return grid;
        }

        public static bool SetTagAttribute(this IModeler modeler, IFace face, string name)
        {
            if (face == null || string.IsNullOrEmpty(name))
                return false;
            tags.Remove(face);
            tags.Add(face, name);
            return true;
        }

        public static bool GetTagAttribute(this IModeler modeler, IFace face, ref string name)
        {
            string tag;
            if (face == null || !tags.TryGetValue(face, out tag))
                return false;
            name = tag;
            return true;
        }

        public static bool CleanTagAttribute(this IModeler modeler, IFace face)
        {
            return face != null && tags.Remove(face);
        }

        private static double DistanceToAxis(Point3D point, ILine axis)
        {
            Point3D onAxis = axis.ProjectPoint(point).Point;
            return (point - onAxis).Magnitude;
        }

        private static double Snap(Interval range, double value, double tolerance)
        {
            if (Math.Abs(value - range.Start) <= tolerance)
                return range.Start;
            if (Math.Abs(value - range.End) <= tolerance)
                return range.End;
            return value;
        }
    }
}
