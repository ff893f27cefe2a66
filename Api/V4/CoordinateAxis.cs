using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Wraps a single axis of a coordinate system. Its wrappers come from the Creator below, which
    /// the Extension attribute binds to the axis subject type.
    /// </summary>
    public class CoordinateAxis : DocObject, ICoordinateAxis
    {
        internal CoordinateAxis(OblaLio.ICoordinateSystemAxis subject)
            : base(subject)
        {
        }

        private OblaLio.ICoordinateSystemAxis Subject
        {
            get { return CoordinateAxis.Unwrap("this", this); }
        }

        internal static CoordinateAxis Wrap(OblaLio.ICoordinateSystemAxis subject)
        {
            // The cast relies on the factory producing a CoordinateAxis for axis subjects; any
            // other wrapper type would throw here.
            return (CoordinateAxis)DocObject.Wrap(subject);
        }
        internal static ICollection<CoordinateAxis> Wrap(ICollection<OblaLio.ICoordinateSystemAxis> subjects)
        {
            return Collections.CollectionHelper.ConvertAll(subjects, CoordinateAxis.Wrap);
        }
        internal static IList<CoordinateAxis> Wrap(IList<OblaLio.ICoordinateSystemAxis> subjects)
        {
            return Collections.ListHelper.ConvertAll(subjects, CoordinateAxis.Wrap);
        }
        internal static OblaLio.ICoordinateSystemAxis Unwrap(string argName, CoordinateAxis wrapper)
        {
            return (OblaLio.ICoordinateSystemAxis)DocObject.Unwrap(argName, wrapper);
        }
        internal static ICollection<OblaLio.ICoordinateSystemAxis> Unwrap(string argName, ICollection<CoordinateAxis> wrappers)
        {
            return Collections.CollectionHelper.ConvertAll(wrappers, wrapper => CoordinateAxis.Unwrap(argName, wrapper));
        }
        internal static IList<OblaLio.ICoordinateSystemAxis> Unwrap(string argName, IList<CoordinateAxis> wrappers)
        {
            return Collections.ListHelper.ConvertAll(wrappers, wrapper => CoordinateAxis.Unwrap(argName, wrapper));
        }

        public Moniker<CoordinateAxis> Moniker
        {
            get { return OblaLio.Api.V4.Moniker<CoordinateAxis>.GetMoniker(this.Subject); }
        }

        Moniker<ICoordinateAxis> ICoordinateAxis.Moniker
        {
            get { return OblaLio.Api.V4.Moniker<ICoordinateAxis>.GetMoniker(this.Subject); }
        }

        CoordinateAxis ICoordinateAxis.Master
        {
            get { return this; }
        }

        ICoordinateAxis ICoordinateAxis.Original
        {
            get { return null; }
        }

        /// <summary>
        /// These hide the base methods only to narrow the return type. The cast throws if the
        /// occurrence is not an axis.
        /// </summary>
        public new ICoordinateAxis GetOccurrence(IList<Instance> instancePath)
        {
            return (ICoordinateAxis)base.GetOccurrence(instancePath);
        }
        public new ICoordinateAxis GetOccurrence(Instance instance)
        {
            return (ICoordinateAxis)base.GetOccurrence(instance);
        }

        public new ICoordinateAxis GetOccurrence(IDocObject companionOcc)
        {
            return (ICoordinateAxis)base.GetOccurrence(companionOcc);
        }

        public new CoordinateSystem Parent
        {
            // Assumes an axis's parent always wraps as a CoordinateSystem; any other parent throws
            // InvalidCastException here.
            get { return (CoordinateSystem)base.Parent; }
        }

        ICoordinateSystem ICoordinateAxis.Parent
        {
            get { return this.Parent; }
        }


        public AxisType AxisType
        {
            get { return Result(Access.Read, UseThread.Any, () => CoordinateAxis.GetAxisType(this.Subject.AxisId)); }
        }
        /// <summary>
        /// Any id other than Y or Z, including an unexpected value, maps to AxisX.
        /// </summary>
        internal static AxisType GetAxisType(OblaLio.Modeler.AxisId axisId)
        {
            switch (axisId)
            {
                case OblaLio.Modeler.AxisId.Y: return AxisType.AxisY;
                case OblaLio.Modeler.AxisId.Z: return AxisType.AxisZ;
                default: return AxisType.AxisX;
            }
        }

        public Direction Direction
        {
            get { return Result(Access.Read, UseThread.Any, () => Direction.Wrap(this.Subject.Line.Direction)); }
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "We deal with objects so it makes sense to use the term object here.")]
        [Extension(typeof(OblaLio.CoordinateSystemAxis))]
        internal class Creator : WrapperCreator<OblaLio.IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(OblaLio.IEvaluation subject)
            {
                return new CoordinateAxis((OblaLio.ICoordinateSystemAxis)subject);
            }
        }
    }
}
