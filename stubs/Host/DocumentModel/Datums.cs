// Stand-in for the CAD application (host): datum planes and coordinate systems of a part, with the three axes of each coordinate system.
using OblaLio.Geometry;
using OblaLio.Modeler;

namespace OblaLio
{
    public enum DatumType
    {
        Plane
    }

    public interface IPlanarEvaluation
    {
        IPlane Plane { get; }
    }

    public interface IDatum : IHasLayer, OblaLio.Geometry.IHasModificationLock
    {
    }

    public class Datum : LayeredEvaluation, IDatum, IPlanarEvaluation, ITransformable
    {
        IPlane plane;

        Datum(IPart parent, IPlane plane, ILayer layer, string name)
            : base(parent, layer)
        {
            this.plane = plane;
            Name = name;
        }

        public static IDatum CreateComplete(IPart parent, IPlane plane, DatumType type, ILayer layer, string name)
        {
            return new Datum(parent, plane, layer, name);
        }

        public IPlane Plane
        {
            get { return plane; }
        }

        public void Transform(Matrix trans)
        {
            plane = plane.CreateTransformedCopy(trans);
            Changed();
        }
    }

    public interface ICoordinateSystem : IHasLayer, ITransformable, OblaLio.Geometry.IHasModificationLock
    {
        IFrame Frame { get; }

        // The default coordinate system of a part; it cannot be changed.
        bool IsDefault { get; }
        bool IsLeftHanded { get; set; }
        CoordinateType Type { get; set; }
        Point3D Origin { get; }
    }

    public interface ICoordinateSystemAxis : IEvaluation
    {
        AxisId AxisId { get; }
        ILine Line { get; }
    }

    // A coordinate system: a frame, with an axis along each of its directions.
    public class CoordinateSystem : LayeredEvaluation, ICoordinateSystem, ICoordinateSystemOcc
    {
        IFrame frame;
        bool isLeftHanded;
        CoordinateType type;

        CoordinateSystem(IPart parent, IFrame frame, string name)
            : base(parent, null)
        {
            this.frame = frame;
            Name = name;
            new CoordinateSystemAxis(this, AxisId.X);
            new CoordinateSystemAxis(this, AxisId.Y);
            new CoordinateSystemAxis(this, AxisId.Z);
        }

        public static ICoordinateSystem Create(IPart parent, IFrame frame, string name)
        {
            return new CoordinateSystem(parent, frame, name);
        }

        public IFrame Frame
        {
            get { return frame; }
        }

        public void Transform(Matrix trans)
        {
            frame = new Frame(frame, trans);
            Changed();
        }

        /// <summary>
        /// Always false in this stub, so no coordinate system made here reports itself as a part's
        /// default, whereas the host gives true for the default coordinate system of a part.
        /// </summary>
        public bool IsDefault
        {
            get { return false; }
        }

        public bool IsLeftHanded
        {
            get { return isLeftHanded; }
            set
            {
                isLeftHanded = value;
                Changed();
            }
        }

        public CoordinateType Type
        {
            get { return type; }
            set
            {
                type = value;
                Changed();
            }
        }

        public Point3D Origin
        {
            get { return frame.Origin; }
        }
    }

    public class CoordinateSystemAxis : Evaluation, ICoordinateSystemAxis
    {
        readonly CoordinateSystem system;
        readonly AxisId axisId;

        internal CoordinateSystemAxis(CoordinateSystem system, AxisId axisId)
            : base(system)
        {
            this.system = system;
            this.axisId = axisId;
        }

        public AxisId AxisId
        {
            get { return axisId; }
        }

        // The line through the origin of the coordinate system along this axis.
        public ILine Line
        {
            get
            {
                IFrame frame = system.Frame;
                Direction direction = axisId == AxisId.X ? frame.DirX : axisId == AxisId.Y ? frame.DirY : frame.DirZ;
                return new Line(frame.Origin, direction);
            }
        }
    }
}
