namespace OblaLio.Api.V4
{
    using System.Collections.Generic;

    /// <summary>
    /// Axis wrapper; the typed members below cast the base results to axis types.
    /// </summary>
    internal class CoordinateAxisGeneral : DocObjectGeneral, ICoordinateAxis
    {
        [Extension(typeof (ICoordinateSystemAxis))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                // The Extension attribute makes this Creator used only for ICoordinateSystemAxis
                // subjects, so the cast holds.
                return new CoordinateAxisGeneral((ICoordinateSystemAxis) subject);
            }
        }

        internal CoordinateAxisGeneral(ICoordinateSystemAxis subject)
            : base(subject)
        {
        }

        internal new ICoordinateSystemAxis RawSubject
        {
            get { return (ICoordinateSystemAxis) base.RawSubject; }
        }

        private new ICoordinateSystemAxis Subject
        {
            get { return Unwrap("this", this); }
        }

        #region Wrap/Unwrap

        internal static new ICoordinateAxis Wrap(ICoordinateSystemAxis subject)
        {
            // The factory must pick the axis Creator for this cast to succeed.
            return (ICoordinateAxis) DocObjectGeneral.Wrap(subject);
        }

        internal static new ICollection<ICoordinateAxis> Wrap(ICollection<ICoordinateSystemAxis> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static new IList<ICoordinateAxis> Wrap(IList<ICoordinateSystemAxis> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static new ICoordinateSystemAxis Unwrap(string argName, ICoordinateAxis wrapper)
        {
            // The cast fails if the wrapper's subject is not an axis.
            return (ICoordinateSystemAxis) DocObjectGeneral.Unwrap(argName, wrapper);
        }

        internal static new ICollection<ICoordinateSystemAxis> Unwrap(string argName, ICollection<ICoordinateAxis> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static new IList<ICoordinateSystemAxis> Unwrap(string argName, IList<ICoordinateAxis> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        #endregion Wrap/Unwrap

        public new Moniker<ICoordinateAxis> Moniker
        {
            get { return Moniker<ICoordinateAxis>.GetMoniker(Subject); }
        }

        public new ICoordinateAxis Original
        {
            get { return (ICoordinateAxis) base.Original; }
        }

        public new CoordinateAxis Master
        {
            get { return (CoordinateAxis) base.Master; }
        }

        public new ICoordinateAxis GetOccurrence(IList<Instance> instancePath)
        {
            return (ICoordinateAxis) base.GetOccurrence(instancePath);
        }

        public new ICoordinateAxis GetOccurrence(Instance instance)
        {
            return (ICoordinateAxis) base.GetOccurrence(instance);
        }

        public new ICoordinateAxis GetOccurrence(IDocObject companionOcc)
        {
            return (ICoordinateAxis) base.GetOccurrence(companionOcc);
        }

        public new ICoordinateSystem Parent
        {
            // Assumes an axis parent is always a coordinate system; any other parent makes the
            // cast throw.
            get { return (ICoordinateSystem) base.Parent; }
        }

        public AxisType AxisType
        {
            get { return Result(Access.Read, UseThread.Any, () => CoordinateAxis.GetAxisType(Subject.AxisId)); }
        }

        public Geometry.Direction Direction
        {
            // The cast throws if the axis line does not implement IHasDirection.
            get { return Result(Access.Read, UseThread.Any, () => Geometry.Direction.Wrap(((OblaLio.Geometry.IHasDirection) Subject.Line).Direction)); }
        }
    }
}
