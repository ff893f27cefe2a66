/*
 * Holds an immutable, serializable result of evaluating a face at one point: the face, its UV
 * position, an optional 3D point, the surface normal and an optional second topology at that
 * point. Wrap builds it from the modeler's evaluation by copying each coordinate into new API
 * values.
 */
using OblaLio.Api.V4.Geometry;
using Point = OblaLio.Api.V4.Geometry.Point;

namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4;
    using Modeler = OblaLio.Api.V4.Modeler;
    [System.Serializable]
    public class FaceEvaluation : RemoteObject
    {
        private readonly Modeler.Face _face;

        private readonly PointUV _pointUV;
        /// <summary>
        /// Nullable, because an evaluation may carry no 3D point.
        /// </summary>
        private readonly Point? _point3D;
        private readonly Direction _faceNormal;
        /// <summary>
        /// Null when the modeler reported no secondary topology.
        /// </summary>
        private readonly Modeler.Topology _otherTopologyOnPoint;

        private FaceEvaluation(Modeler.Face face, PointUV pointUv, Point? point3D, Direction faceNormal, Modeler.Topology topologyOnPoint)
        {
            _face = face;
            _pointUV = pointUv;
            _point3D = point3D;
            _faceNormal = faceNormal;
            _otherTopologyOnPoint = topologyOnPoint;
        }

        public Modeler.Face Face { get { return _face; } }

        public bool HasPoint { get { return _point3D.HasValue; } }

        public Modeler.Topology SecondaryTopology { get { return _otherTopologyOnPoint; } }

        /// <summary>
        /// Reads the nullable directly, so it throws InvalidOperationException when HasPoint is
        /// false; check HasPoint first.
        /// </summary>
        public Point Point { get { return _point3D.Value; } }

        public PointUV UV { get { return _pointUV; } }

        public Direction Normal { get { return _faceNormal; } }

        /// <summary>
        /// Wraps the modeler face and topology, and rebuilds the UV position, point and normal
        /// component by component.
        /// </summary>
        public static FaceEvaluation Wrap(OblaLio.Modeler.FaceEvaluation item)
        {
            Modeler.Face faceOutput = Modeler.Face.Wrap(item.Face);
            PointUV pointUV = PointUV.Create(item.PointUV.U, item.PointUV.V);
            Point? point3D = null;
            if (item.Point.HasValue)
                point3D = Point.Create(item.Point.Value.X, item.Point.Value.Y, item.Point.Value.Z);
            Direction faceDir = Direction.Create(item.Normal.X, item.Normal.Y, item.Normal.Z);
            Modeler.Topology otherTopology = null;

            if (item.SecondaryTopology != null)
                otherTopology = Modeler.Topology.Wrap(item.SecondaryTopology);
            return new FaceEvaluation(faceOutput, pointUV, point3D, faceDir, otherTopology);
        }
    }
}
