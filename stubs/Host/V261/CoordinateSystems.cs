// Stand-in for the CAD application: coordinate systems as masters or occurrences, a part's implicit default coordinate system with axes made on demand, suppression of objects, and a point as a curve.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using OblaLio.Geometry;
using OblaLio.Modeler;

namespace OblaLio
{
    public enum CoordinateType
    {
        Cartesian,
        Cylindrical
    }

    public interface IFramedEvaluation : IEvaluation
    {
        IFrame Frame { get; }
    }

    // An object that can be suppressed (left out of the model while it stays in the document).
    public interface IHasSuppressState
    {
    }

    // A coordinate system, master or occurrence.
    public interface ICoordinateSystemOcc : ICoordinateSystem, IFramedEvaluation, IHasSuppressState
    {
    }

    // The default coordinate system of a part: the world frame, right-handed and Cartesian. It
    // has no axis children; its axes are made when asked for. It cannot be changed.
    public class ImplicitCoordinateSystem : LayeredEvaluation, ICoordinateSystemOcc
    {
        ImplicitCoordinateSystem(IPart parent)
            : base(parent, null)
        {
            Name = "Default";
        }

        public static ImplicitCoordinateSystem Create(IPart parent)
        {
            return new ImplicitCoordinateSystem(parent);
        }

        public IFrame Frame
        {
            get { return OblaLio.Geometry.Frame.World; }
        }

        public bool IsDefault
        {
            get { return true; }
        }

        public bool IsLeftHanded
        {
            get { return false; }
            set { throw ReadOnly(); }
        }

        public CoordinateType Type
        {
            get { return CoordinateType.Cartesian; }
            set { throw ReadOnly(); }
        }

        public Point3D Origin
        {
            get { return Frame.Origin; }
        }

        public void Transform(Matrix trans)
        {
            throw ReadOnly();
        }

        public ICoordinateSystemAxis GetAxis(AxisId axisId)
        {
            return new ImplicitAxis(this, axisId);
        }

        static Exception ReadOnly()
        {
            return new InvalidOperationException("The default coordinate system cannot be changed.");
        }
    }

    // An axis of an implicit coordinate system; it belongs to no parent's children.
    public class ImplicitAxis : ICoordinateSystemAxis
    {
        readonly ImplicitCoordinateSystem system;
        readonly AxisId axisId;
        readonly Definition definition = new Definition();

        internal ImplicitAxis(ImplicitCoordinateSystem system, AxisId axisId)
        {
            this.system = system;
            this.axisId = axisId;
        }

        public AxisId AxisId
        {
            get { return axisId; }
        }

        public ILine Line
        {
            get
            {
                IFrame frame = system.Frame;
                Direction direction = axisId == AxisId.X ? frame.DirX : axisId == AxisId.Y ? frame.DirY : frame.DirZ;
                return new Line(frame.Origin, direction);
            }
        }

        public IEvaluation Parent
        {
            get { return system; }
        }

        public IEvalContext Context
        {
            get { return system.Context; }
        }

        public bool IsDeleted
        {
            get { return system.IsDeleted; }
        }

        public bool IsImplicit
        {
            get { return true; }
        }

        public IDefinition Definition
        {
            get { return definition; }
        }

        public IList<T> GetChildren<T>()
        {
            return new List<T>();
        }

        public void Delete()
        {
            throw new InvalidOperationException("An axis of the default coordinate system cannot be deleted.");
        }
    }
}

namespace OblaLio.UserInterface
{
    // Suppression kept as an attribute of the object.
    public static class SuppressAttributeHelper
    {
        static readonly ConditionalWeakTable<IEvaluation, object> suppressed = new ConditionalWeakTable<IEvaluation, object>();

        public static bool CanSuppress(IEvaluation eval)
        {
            return eval is IHasSuppressState && !eval.IsDeleted;
        }

        public static bool IsSuppressed(IEvaluation eval)
        {
            object flag;
            return eval != null && suppressed.TryGetValue(Occurrence.GetMaster(eval), out flag);
        }

        public static void SetSuppressAttribute(IEvaluation eval, bool suppress)
        {
            if (!CanSuppress(eval))
                throw new InvalidOperationException("The object cannot be suppressed.");
            IEvaluation master = Occurrence.GetMaster(eval);
            suppressed.Remove(master);
            if (suppress)
                suppressed.Add(master, true);
        }

        public static void RemoveSuppressAttribute(IEvaluation eval)
        {
            if (eval != null)
                suppressed.Remove(Occurrence.GetMaster(eval));
        }
    }
}

namespace OblaLio.Geometry
{
    // A point as a curve of no length.
    public class PointGeometryCurve : IGeometry
    {
        public PointGeometryCurve(Point3D point)
        {
            Point = point;
        }

        public Point3D Point { get; private set; }

        public IGeometry CreateTransformedCopy(Matrix trans)
        {
            return new PointGeometryCurve(trans * Point);
        }

        public Point3D ProjectPoint(Point3D point)
        {
            return Point;
        }

        public bool ContainsPoint(Point3D point)
        {
            return (point - Point).Magnitude <= Accuracy.LengthAccuracy;
        }
    }
}
