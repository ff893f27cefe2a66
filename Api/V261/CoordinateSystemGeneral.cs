/*
 * Wraps an internal coordinate system occurrence as the public ICoordinateSystem, sending each
 * read and write to the subject through RemoteObject.Result or Execute. Every setter,
 * SetVisibility and Transform call CheckReadOnly first, so a system whose IsDefault is true throws
 * Error.ReadOnly before any write call. Axes and GetAxis share one rule: they take the subject's
 * axis children, and only when there are none and the subject is an ImplicitCoordinateSystem do
 * they build X, Y and Z from it. The nested Creator builds the wrapper, and the static Wrap and
 * Unwrap overloads convert single objects, collections and lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using OblaLio.Modeler;
using OblaLio.Api.V261.Geometry;
using OblaLio.Api.V261.Modeler;
using OblaLio.Geometry;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    class CoordinateSystemGeneral : DocObjectGeneral, ICoordinateSystem
    {
        /// <summary>
        /// Explicit implementation so IHasVisibility callers get the master as IHasLayer, while the
        /// public Master returns CoordinateSystem.
        /// </summary>
        IHasLayer IHasVisibility.Master
        {
            get => Master;
        }

        /// <summary>
        /// Gives the nullable visibility from VisibilityHelper.GetVisible for the context;
        /// IHasVisibility.IsVisible also lands here.
        /// </summary>
        public bool? GetVisibility(IAppearanceContext context)
        {
            return RemoteObject.Result<bool?>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => VisibilityHelper.GetVisible(Subject, context));
        }

        public void SetVisibility(IAppearanceContext context, bool? visible)
        {
            // Checked before the write call, so a default system throws without entering
            // RemoteObject.Execute.
            CheckReadOnly();
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () => VisibilityHelper.SetVisible(Subject, context, visible));
        }

        /// <summary>
        /// Unlike GetVisibility, this returns a plain bool from VisibilityHelper.IsVisible.
        /// </summary>
        public bool IsVisible(IAppearanceContext context)
        {
            return RemoteObject.Result<bool>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => VisibilityHelper.IsVisible(Subject, context));
        }

        /// <summary>
        /// The interface's IsVisible is the nullable form, so it forwards to GetVisibility and not
        /// to the public IsVisible.
        /// </summary>
        bool? IHasVisibility.IsVisible(IAppearanceContext context) => GetVisibility(context);

        void IHasVisibility.SetVisible(IAppearanceContext context, bool? visible) => SetVisibility(context, visible);

        internal CoordinateSystemGeneral(ICoordinateSystemOcc subject)
            : base(subject)
        {
        }

        /// <summary>
        /// Hides the base RawSubject only to give it the occurrence type; the cast fails if the
        /// base subject is of another kind.
        /// </summary>
        internal new ICoordinateSystemOcc RawSubject
        {
            get => (ICoordinateSystemOcc)base.RawSubject;
        }

        /// <summary>
        /// Goes through Unwrap with the name this on each access instead of holding the subject in
        /// a field.
        /// </summary>
        private ICoordinateSystemOcc Subject
        {
            get => (ICoordinateSystemOcc)Unwrap("this", (ICoordinateSystem)this);
        }

        internal static ICoordinateSystem Wrap(OblaLio.ICoordinateSystem subject)
        {
            return (ICoordinateSystem)DocObjectGeneral.Wrap((IEvaluation)subject);
        }

        internal static ICollection<ICoordinateSystem> Wrap(ICollection<OblaLio.ICoordinateSystem> subjects)
        {
            // CollectionHelper.ToArray maps each element through the single-object Wrap.
            return OblaLio.Collections.CollectionHelper.ToArray<OblaLio.ICoordinateSystem, ICoordinateSystem>(subjects, new Converter<OblaLio.ICoordinateSystem, ICoordinateSystem>(Wrap));
        }

        internal static IList<ICoordinateSystem> Wrap(IList<OblaLio.ICoordinateSystem> subjects)
        {
            // The list is cast to ICollection, which IList extends, so the same ToArray call
            // serves both overloads.
            return OblaLio.Collections.CollectionHelper.ToArray<OblaLio.ICoordinateSystem, ICoordinateSystem>((ICollection<OblaLio.ICoordinateSystem>)subjects, new Converter<OblaLio.ICoordinateSystem, ICoordinateSystem>(Wrap));
        }

        internal static OblaLio.ICoordinateSystem Unwrap(string argName, ICoordinateSystem wrapper)
        {
            return (OblaLio.ICoordinateSystem)DocObjectGeneral.Unwrap(argName, (IDocObject)wrapper);
        }

        internal static ICollection<OblaLio.ICoordinateSystem> Unwrap(string argName, ICollection<ICoordinateSystem> wrappers)
        {
            // Each element is unwrapped under the caller's argument name, which the lambda
            // captures.
            return OblaLio.Collections.CollectionHelper.ToArray<ICoordinateSystem, OblaLio.ICoordinateSystem>(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<OblaLio.ICoordinateSystem> Unwrap(string argName, IList<ICoordinateSystem> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ToArray<ICoordinateSystem, OblaLio.ICoordinateSystem>((ICollection<ICoordinateSystem>)wrappers, wrapper => Unwrap(argName, wrapper));
        }

        public Moniker<ICoordinateSystem> Moniker
        {
            get => Moniker<ICoordinateSystem>.GetMoniker(Subject);
        }

        /// <summary>
        /// These new members hide the base ones only to return coordinate-system types, and each
        /// casts the base result.
        /// </summary>
        public new ICoordinateSystem Original
        {
            get => (ICoordinateSystem)base.Original;
        }

        public new CoordinateSystem Master
        {
            get => (CoordinateSystem)base.Master;
        }

        public new ICoordinateSystem GetOccurrence(IList<Instance> instancePath)
        {
            return (ICoordinateSystem)base.GetOccurrence(instancePath);
        }

        public new ICoordinateSystem GetOccurrence(Instance instance)
        {
            return (ICoordinateSystem)base.GetOccurrence(instance);
        }

        public new ICoordinateSystem GetOccurrence(IDocObject companionOcc)
        {
            return (ICoordinateSystem)base.GetOccurrence(companionOcc);
        }

        /// <summary>
        /// Axis children are answered from Axes, so the implicit X, Y and Z axes count as children
        /// too; any other type goes to the base.
        /// </summary>
        protected override IDocObject[] GetChildren(Type childType)
        {
            if (TypeHelper.IsType<ICoordinateAxis>(childType))
                return DocObjectHelper.Filter<ICoordinateAxis>(Axes, childType);

            return base.GetChildren(childType);
        }

        public new IPart Parent
        {
            get => (IPart)base.Parent;
        }

        /// <summary>
        /// Read-only means the subject's IsDefault flag; the occurrence subject is cast to
        /// OblaLio.ICoordinateSystem to read it.
        /// </summary>
        public bool IsReadOnly
        {
            get => ((OblaLio.ICoordinateSystem)Subject).IsDefault;
        }

        private void CheckReadOnly()
        {
            if (IsReadOnly)
                throw Error.ReadOnly;
        }

        public ICollection<ICoordinateAxis> Axes
        {
            get
            {
                return RemoteObject.Result<ICollection<ICoordinateAxis>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    // Explicit axis children come first; the implicit fallback below applies only
                    // when there are none.
                    ICollection<ICoordinateSystemAxis> axes = ((IEvaluation)Subject).GetChildren<ICoordinateSystemAxis>();
                    if (axes.Count == 0)
                    {
                        // A system with no axis children that is not implicit yields an empty
                        // collection.
                        var implicitSystem = Subject as ImplicitCoordinateSystem;
                        if (implicitSystem != null)
                        {
                            ICoordinateSystemAxis xAxis = implicitSystem.GetAxis(AxisId.X);
                            ICoordinateSystemAxis yAxis = implicitSystem.GetAxis(AxisId.Y);
                            ICoordinateSystemAxis zAxis = implicitSystem.GetAxis(AxisId.Z);
                            // The fallback always lists the axes in X, Y, Z order.
                            axes = new Collection<ICoordinateSystemAxis> { xAxis, yAxis, zAxis };
                        }
                    }

                    return CoordinateAxisGeneral.Wrap(axes);
                });
            }
        }

        public ICoordinateAxis GetAxis(AxisType axisType)
        {
            return RemoteObject.Result<ICoordinateAxis>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
            {
                ICollection<ICoordinateSystemAxis> axes = ((IEvaluation)Subject).GetChildren<ICoordinateSystemAxis>();
                var implicitSystem = Subject as ImplicitCoordinateSystem;
                // The same fallback as Axes: the implicit axes are used only when there are no
                // axis children.
                if (axes.Count == 0 && implicitSystem != null)
                    axes = new Collection<ICoordinateSystemAxis> { implicitSystem.GetAxis(AxisId.X), implicitSystem.GetAxis(AxisId.Y), implicitSystem.GetAxis(AxisId.Z) };

                // Takes the first axis whose AxisId maps through CoordinateAxis.GetAxisType to the
                // asked type; asking for Y in the fallback, for example, passes X and then wraps
                // Y.
                foreach (ICoordinateSystemAxis axis in axes)
                {
                    if (CoordinateAxis.GetAxisType(axis.AxisId) == axisType)
                        return CoordinateAxisGeneral.Wrap(axis);
                }

                // No matching axis gives null rather than an exception.
                return null;
            });
        }

        public bool IsLeftHanded
        {
            get
            {
                return RemoteObject.Result<bool>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => ((OblaLio.ICoordinateSystem)Subject).IsLeftHanded);
            }
            set
            {
                CheckReadOnly();
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () => ((OblaLio.ICoordinateSystem)Subject).IsLeftHanded = value);
            }
        }

        public CoordinateType Type
        {
            get
            {
                // The internal type goes through ToExternal on read and the public value through
                // ToInternal on write.
                return RemoteObject.Result<CoordinateType>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => ((OblaLio.ICoordinateSystem)Subject).Type.ToExternal());
            }
            set
            {
                CheckReadOnly();
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () => ((OblaLio.ICoordinateSystem)Subject).Type = value.ToInternal());
            }
        }

        public void Transform(OblaLio.Api.V4.Geometry.Matrix trans)
        {
            CheckReadOnly();
            // The matrix is unwrapped under the name trans inside the write call, after the
            // read-only check.
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () => ((OblaLio.Geometry.ITransformable)Subject).Transform(OblaLio.Api.V4.Geometry.Matrix.Unwrap("trans", trans)));
        }

        public OblaLio.Api.V4.Geometry.Frame Frame
        {
            get
            {
                // Reads the frame by viewing the subject as IFramedEvaluation and wraps it as the
                // V4 Frame.
                return RemoteObject.Result<OblaLio.Api.V4.Geometry.Frame>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => OblaLio.Api.V4.Geometry.Frame.Wrap(((IFramedEvaluation)Subject).Frame));
            }
        }

        public OblaLio.Api.V261.Geometry.ICurveShape<OblaLio.Api.V261.Geometry.PointCurve> Shape
        {
            get
            {
                return RemoteObject.Result<OblaLio.Api.V261.Geometry.CurveShape<OblaLio.Api.V261.Geometry.PointCurve>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    // The shape is a new point curve at the subject's Origin, built again on every
                    // read.
                    OblaLio.Api.V261.Geometry.PointCurve pointCurve = OblaLio.Api.V261.Geometry.PointCurve.Wrap(new OblaLio.Geometry.PointGeometryCurve(((OblaLio.ICoordinateSystem)Subject).Origin));
                    return new OblaLio.Api.V261.Geometry.CurveShape<OblaLio.Api.V261.Geometry.PointCurve>(pointCurve, false);
                });
            }
        }

        /// <summary>
        /// Both interface Shape members return the same point-curve shape as the public property.
        /// </summary>
        OblaLio.Api.V261.Geometry.ICurveShape OblaLio.Api.V261.Geometry.IHasCurveShape.Shape
        {
            get => Shape;
        }

        OblaLio.Api.V10.Geometry.IShape IHasShape.Shape
        {
            get => Shape;
        }

        public bool CanSuppress
        {
            get
            {
                return RemoteObject.Result<bool>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => SuppressHelper.CanSuppress(Subject));
            }
        }

        public bool IsSuppressed
        {
            get
            {
                return RemoteObject.Result<bool>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => SuppressHelper.GetIsSuppressed(Subject));
            }
            set
            {
                // Suppression changes are refused for a default system, like every other setter.
                CheckReadOnly();
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () => SuppressHelper.SetIsSuppressed(Subject, value));
            }
        }

        /// <summary>
        /// The Extension attribute ties this Creator to ICoordinateSystemOcc; the cast throws if it
        /// is given another kind of evaluation.
        /// </summary>
        [Extension(typeof(ICoordinateSystemOcc))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new CoordinateSystemGeneral((ICoordinateSystemOcc)subject);
            }
        }
    }
}
