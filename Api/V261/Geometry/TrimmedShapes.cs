using OblaLio.Api.V10.Geometry;
using OblaLio.Api.V4;

namespace OblaLio.Api.V261.Geometry
{
    /// <summary>
    /// An object whose shape is a trimmed space (a solid region).
    /// </summary>
    public interface IHasTrimmedSpace
    {
        /// <summary>
        /// Gets the shape of the object.
        /// </summary>
        ITrimmedSpace Shape { get; }
    }

    /// <summary>
    /// An object whose shape is trimmed geometry.
    /// </summary>
    public interface IHasTrimmedGeometry
    {
        /// <summary>
        /// Gets the shape of the object.
        /// </summary>
        ITrimmedGeometry Shape { get; }
    }

    /// <summary>
    /// Application data of a shape with the transform that places it.
    /// </summary>
    internal struct TransformedData<T>
    {
        public OblaLio.Geometry.Matrix Transform;
        public T Data;

        public static bool operator ==(TransformedData<T> a, TransformedData<T> b)
        {
            return a.Transform == b.Transform && Equals(a.Data, b.Data);
        }

        public static bool operator !=(TransformedData<T> a, TransformedData<T> b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is TransformedData<T> && this == (TransformedData<T>)obj;
        }

        public override int GetHashCode()
        {
            return Transform.GetHashCode() ^ (Data == null ? 0 : Data.GetHashCode());
        }
    }

    /// <summary>
    /// A shape whose collisions the application can compute from its modeler body.
    /// </summary>
    internal interface IHasCollisionData
    {
        TransformedData<OblaLio.Modeler.ISolidBody> TransformedData { get; }
    }

    /// <summary>
    /// A shape whose separation from others the application can compute.
    /// </summary>
    internal interface IHasSeparationData
    {
        TransformedData<OblaLio.Geometry.IBoundedSpatialWithExtremePointsAndSpan> TransformedData { get; }
    }

    internal static class TrimmedSpaceHelper
    {
        /// <summary>
        /// How the two spaces meet, from their modeler bodies.
        /// </summary>
        public static Collision GetCollision(ITrimmedSpace a, ITrimmedSpace b)
        {
            Argument.ObjectIsNotNull("other", b);
            TransformedData<OblaLio.Modeler.ISolidBody> dataA = GetData(a);
            TransformedData<OblaLio.Modeler.ISolidBody> dataB = GetData(b);
            switch (OblaLio.Modeler.BodyCollision.Classify(dataA.Data, dataA.Transform, dataB.Data, dataB.Transform))
            {
                case OblaLio.Modeler.CollisionType.None: return Collision.None;
                case OblaLio.Modeler.CollisionType.Intersect: return Collision.Intersect;
                case OblaLio.Modeler.CollisionType.AInsideB:
                case OblaLio.Modeler.CollisionType.Same: return Collision.AInsideB;
                case OblaLio.Modeler.CollisionType.BInsideA: return Collision.BInsideA;
            }
            throw Error.UnexpectedCase("Unknown collision.");
        }

        static TransformedData<OblaLio.Modeler.ISolidBody> GetData(ITrimmedSpace space)
        {
            var data = space as IHasCollisionData;
            if (data == null)
                throw new System.ArgumentException("The shape has no modeler body.", "other");
            return data.TransformedData;
        }
    }

    internal static class TrimmedGeometryHelper
    {
        /// <summary>
        /// The closest points of the two shapes.
        /// </summary>
        public static Separation GetClosestSeparation(ITrimmedGeometry a, ITrimmedGeometry b)
        {
            Argument.ObjectIsNotNull("other", b);
            TransformedData<OblaLio.Geometry.IBoundedSpatialWithExtremePointsAndSpan> dataA = GetData(a);
            TransformedData<OblaLio.Geometry.IBoundedSpatialWithExtremePointsAndSpan> dataB = GetData(b);
            OblaLio.Geometry.Point3D pointA, pointB;
            OblaLio.Geometry.SeparationHelper.GetClosestPoints(dataA.Data, dataA.Transform, dataB.Data, dataB.Transform, out pointA, out pointB);
            return new Separation(OblaLio.Api.V4.Geometry.Point.Wrap(pointA), OblaLio.Api.V4.Geometry.Point.Wrap(pointB));
        }

        static TransformedData<OblaLio.Geometry.IBoundedSpatialWithExtremePointsAndSpan> GetData(ITrimmedGeometry geometry)
        {
            var data = geometry as IHasSeparationData;
            if (data == null)
                throw new System.ArgumentException("The shape has no separation data.", "other");
            return data.TransformedData;
        }
    }
}
