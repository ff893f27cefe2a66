// Stand-in for the CAD application (host): all of space as a geometry, a surface evaluation kept as given, the comparison of two frames' planes, a face's surface as its geometry, and an empty dictionary.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using OblaLio.Geometry;

namespace OblaLio.Geometry
{
    // The whole of space: every point lies in it and projects onto itself.
    [Serializable]
    public class Space : IGeometry
    {
        public Point3D ProjectPoint(Point3D point)
        {
            return point;
        }

        public bool ContainsPoint(Point3D point)
        {
            return true;
        }

        public IGeometry CreateTransformedCopy(Matrix trans)
        {
            if (trans == null)
                throw new ArgumentNullException("trans");
            return new Space();
        }
    }

    // A point on a surface with its parameters and normal, as given.
    [Serializable]
    public class SurfaceEvaluation : ISurfaceEvaluation
    {
        readonly ParamUV param;
        readonly Point3D point;
        readonly Direction normal;

        public SurfaceEvaluation(ParamUV param, Point3D point, Direction normal)
        {
            this.param = param;
            this.point = point;
            this.normal = normal;
        }

        public ParamUV Param
        {
            get { return param; }
        }

        public Point3D Point
        {
            get { return point; }
        }

        public Direction Normal
        {
            get { return normal; }
        }
    }

    public static class GeometryComparisonHelper
    {
        // True when the XY planes of the two frames are one plane: b's origin lies in a's plane
        // and their Z axes are parallel.
        public static bool CoincidentForms(IFrame a, IFrame b)
        {
            if (a == null)
                throw new ArgumentNullException("a");
            if (b == null)
                throw new ArgumentNullException("b");
            return Accuracy.LengthIsZero(Vector.Dot(b.Origin - a.Origin, a.DirZ)) && a.DirZ.IsParallelTo(b.DirZ);
        }
    }
}

namespace OblaLio.Modeler
{
    public static class FaceGeometryHelper
    {
        // The face's surface when it is of the type asked for, else null.
        public static TGeometry GetGeometry<TGeometry>(this IFace face) where TGeometry : class, ISurface
        {
            if (face == null)
                throw new ArgumentNullException("face");
            return face.GetSurface<TGeometry>();
        }
    }
}

namespace OblaLio.Collections
{
    public static class EmptyDictionary<TKey, TValue>
    {
        public static readonly IDictionary<TKey, TValue> Default = new ReadOnlyDictionary<TKey, TValue>(new Dictionary<TKey, TValue>());
    }
}
