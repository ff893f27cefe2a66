// Stand-in for the CAD application (host): spot-weld joints - a joint keeps the faces it joins and its welds, each weld a point on one face paired with points on the mated faces.
using System;
using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
    // A weld point: where it lies on its face, with the face's parameters and normal there.
    public class SpotWeldPoint
    {
        readonly INominalFace face;
        readonly ParamUV uv;
        readonly Point3D location;
        readonly Direction surfaceNormal;

        public SpotWeldPoint(INominalFace face, ParamUV uv, Point3D location, Direction surfaceNormal)
        {
            if (face == null)
                throw new ArgumentNullException("face");
            this.face = face;
            this.uv = uv;
            this.location = location;
            this.surfaceNormal = surfaceNormal;
        }

        // The point on its face, made by evaluating the face's surface at the parameters.
        public static SpotWeldPoint Create(INominalFace face, ParamUV uv)
        {
            if (face == null)
                throw new ArgumentNullException("face");
            ISurfaceEvaluation evaluation = face.ModelerFace.GetSurface<ISurface>().Evaluate(uv);
            return new SpotWeldPoint(face, evaluation.Param, evaluation.Point, evaluation.Normal);
        }

        public ParamUV UV
        {
            get { return uv; }
        }

        public Point3D Location
        {
            get { return location; }
        }

        public Direction SurfaceNormal
        {
            get { return surfaceNormal; }
        }

        // The face in the given document context; the point's own face belongs to one context only.
        public INominalFace GetNominalFace(IEvalContext context)
        {
            return face.Context == context ? face : null;
        }
    }

    // The welds of a joint: each pairs a point with the points it is welded to.
    public class SpotWeldGeometry
    {
        readonly List<Pair<SpotWeldPoint, SpotWeldPoint[]>> weldPairs = new List<Pair<SpotWeldPoint, SpotWeldPoint[]>>();

        public IList<Pair<SpotWeldPoint, SpotWeldPoint[]>> WeldPairs
        {
            get { return weldPairs; }
        }
    }

    // A joint lies on a layer, which it follows in colour and visibility.
    public interface ISpotWeld : IHasLayer
    {
        SpotWeldGeometry Geometry { get; }
        ICollection<INominalFace> BaseFaces { get; }
        ICollection<INominalFace> MatingFaces { get; }
    }

    // A joint as seen through a component.
    public interface ISpotWeldOcc : ISpotWeld, IOccurrence
    {
    }

    // A joint of a part, on the part's default layer.
    public class SpotWeld : LayeredEvaluation, ISpotWeld
    {
        readonly SpotWeldGeometry geometry = new SpotWeldGeometry();
        readonly List<INominalFace> baseFaces;
        readonly List<INominalFace> matingFaces;

        SpotWeld(IPart parent, ICollection<INominalFace> baseFaces, ICollection<INominalFace> matingFaces)
            : base(parent, null)
        {
            this.baseFaces = new List<INominalFace>(baseFaces);
            this.matingFaces = new List<INominalFace>(matingFaces);
        }

        public static SpotWeld Create(IPart parent, ICollection<INominalFace> baseFaces, ICollection<INominalFace> matingFaces)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            if (baseFaces == null)
                throw new ArgumentNullException("baseFaces");
            if (matingFaces == null)
                throw new ArgumentNullException("matingFaces");
            return new SpotWeld(parent, baseFaces, matingFaces);
        }

        public SpotWeldGeometry Geometry
        {
            get { return geometry; }
        }

        public ICollection<INominalFace> BaseFaces
        {
            get { return baseFaces.ToArray(); }
        }

        public ICollection<INominalFace> MatingFaces
        {
            get { return matingFaces.ToArray(); }
        }

        // Adds a weld: a point and the points welded to it.
        public void AddWeld(SpotWeldPoint point, params SpotWeldPoint[] weldedTo)
        {
            if (point == null)
                throw new ArgumentNullException("point");
            geometry.WeldPairs.Add(new Pair<SpotWeldPoint, SpotWeldPoint[]>(point, weldedTo));
            Changed();
        }
    }
}

namespace OblaLio.Collections
{
    [Serializable]
    public struct Pair<TFirst, TSecond>
    {
        readonly TFirst first;
        readonly TSecond second;

        public Pair(TFirst first, TSecond second)
        {
            this.first = first;
            this.second = second;
        }

        public TFirst First
        {
            get { return first; }
        }

        public TSecond Second
        {
            get { return second; }
        }
    }
}
