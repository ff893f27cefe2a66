/*
 * Wraps an underlying coordinate system behind the ICoordinateSystem interface for general,
 * occurrence-aware use. The static Wrap and Unwrap overloads convert single objects, collections
 * and lists between model objects and wrappers through DocObjectGeneral. Instance members read the
 * unwrapped Subject inside Result or Execute, with read access for queries and write access for
 * Transform and SetVisible. Master, Original, Parent and GetOccurrence cast the base class results
 * to coordinate system types, and axis queries wrap child axes through CoordinateAxisGeneral.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// General wrapper for a coordinate system, typed against the ICoordinateSystem interface. Its
    /// axes are returned through CoordinateAxisGeneral.
    /// </summary>
    internal class CoordinateSystemGeneral : DocObjectGeneral, ICoordinateSystem, IWrapper_IHasLayer
    {
        internal CoordinateSystemGeneral(OblaLio.ICoordinateSystem subject)
            : base(subject)
        {
        }

        /// <summary>
        /// Reads the base value and casts it directly, unlike Subject, which goes through Unwrap.
        /// </summary>
        internal new OblaLio.ICoordinateSystem RawSubject
        {
            get { return (OblaLio.ICoordinateSystem)base.RawSubject; }
        }

        private OblaLio.ICoordinateSystem Subject
        {
            // Unwrap gets "this" as the argument name, so a failure is reported against the
            // instance itself.
            get { return CoordinateSystemGeneral.Unwrap("this", this); }
        }

        internal static new ICoordinateSystem Wrap(OblaLio.ICoordinateSystem subject)
        {
            // DocObjectGeneral.Wrap chooses the wrapper; the cast throws InvalidCastException if
            // the result is not an ICoordinateSystem.
            return (ICoordinateSystem)DocObjectGeneral.Wrap(subject);
        }
        internal static new ICollection<ICoordinateSystem> Wrap(ICollection<OblaLio.ICoordinateSystem> subjects)
        {
            // ConvertAll maps each element through the single-object Wrap above.
            return Collections.CollectionHelper.ConvertAll(subjects, CoordinateSystemGeneral.Wrap);
        }
        internal static new IList<ICoordinateSystem> Wrap(IList<OblaLio.ICoordinateSystem> subjects)
        {
            return Collections.ListHelper.ConvertAll(subjects, CoordinateSystemGeneral.Wrap);
        }
        internal static OblaLio.ICoordinateSystem Unwrap(string argName, ICoordinateSystem wrapper)
        {
            return (OblaLio.ICoordinateSystem)DocObjectGeneral.Unwrap(argName, wrapper);
        }
        internal static ICollection<OblaLio.ICoordinateSystem> Unwrap(string argName, ICollection<ICoordinateSystem> wrappers)
        {
            // The lambda captures argName, so every element that fails is reported under the same
            // collection name.
            return Collections.CollectionHelper.ConvertAll(wrappers, wrapper => CoordinateSystemGeneral.Unwrap(argName, wrapper));
        }
        internal static IList<OblaLio.ICoordinateSystem> Unwrap(string argName, IList<ICoordinateSystem> wrappers)
        {
            return Collections.ListHelper.ConvertAll(wrappers, wrapper => CoordinateSystemGeneral.Unwrap(argName, wrapper));
        }

        public Moniker<ICoordinateSystem> Moniker
        {
            // The moniker is built from the unwrapped subject, not from this wrapper.
            get { return OblaLio.Api.V4.Moniker<ICoordinateSystem>.GetMoniker(this.Subject); }
        }

        public new ICoordinateSystem Original
        {
            get { return (ICoordinateSystem)base.Original; }
        }

        /// <summary>
        /// Typed as the concrete CoordinateSystem; the IHasVisibility.Master implementation below
        /// returns this value.
        /// </summary>
        public new CoordinateSystem Master
        {
            get { return (CoordinateSystem)base.Master; }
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

        public new IPart Parent
        {
            get { return (IPart)base.Parent; }
        }


        public ICollection<ICoordinateAxis> Axes
        {
            get
            {
                // A new wrapper collection is built on every read, under read access.
                return
                    Result(Access.Read, UseThread.Any,
                        () =>
                        {
                            ICollection<OblaLio.ICoordinateSystemAxis> subjects = this.Subject.GetChildren<OblaLio.ICoordinateSystemAxis>();
                            // The cast assumes that CoordinateAxisGeneral.Wrap returns a
                            // collection that implements ICollection<ICoordinateAxis>.
                            return (ICollection<ICoordinateAxis>)CoordinateAxisGeneral.Wrap(subjects);
                        });

            }
        }

        /// <summary>
        /// Returns the first child axis whose mapped type matches, or null when none does. Because
        /// unknown axis ids map to AxisX, such an axis can answer a request for AxisX.
        /// </summary>
        public ICoordinateAxis GetAxis(AxisType axisType)
        {
            return Result(Access.Read, UseThread.Any,
                        () =>
                        {
                            ICollection<OblaLio.ICoordinateSystemAxis> subjects = this.Subject.GetChildren<OblaLio.ICoordinateSystemAxis>();
                            // Children are scanned in the order GetChildren returns them, so when
                            // two axes map to the same type the earlier one wins.
                            foreach (OblaLio.ICoordinateSystemAxis subject in subjects)
                            {
                                if (CoordinateAxis.GetAxisType(subject.AxisId) == axisType)
                                    return CoordinateAxisGeneral.Wrap(subject);
                            }
                            return null;
                        });

        }

        /// <summary>
        /// Write access is taken because this changes the underlying system.
        /// </summary>
        public void Transform(Matrix trans)
        {
            Execute(Access.Write, UseThread.Any,
                            () =>
                            {
                                // The matrix is unwrapped under the name "trans", so a rejected
                                // argument is reported by that parameter name.
                                this.Subject.Transform(Matrix.Unwrap("trans", trans));
                            });
        }


        /// <summary>
        /// Visibility is resolved against the master, so an occurrence is read through its master
        /// coordinate system.
        /// </summary>
        IHasLayer IHasVisibility.Master
        {
            get { return this.Master; }
        }

        public bool? IsVisible(IAppearanceContext context)
        {
            // The result is nullable, so a context can report no visibility setting as well as
            // true or false.
            return Result(Access.Read, UseThread.Any, () => OblaLio.Api.V4.VisibilityHelper.GetVisible(this, context));
        }

        public void SetVisible(IAppearanceContext context, bool? visible)
        {
            Execute(Access.Write, UseThread.Any, () => OblaLio.Api.V4.VisibilityHelper.SetVisible(this, context, visible));
        }

        /// <summary>
        /// The explicit implementation exposes the unwrapped subject only through
        /// IWrapper_IHasLayer, not on the public surface.
        /// </summary>
        OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get { return this.Subject; }
        }

        public Frame Frame
        {
            // The frame is rewrapped on each read, so callers get a fresh value every time.
            get { return Result(Access.Read, UseThread.Any, () => Frame.Wrap(this.Subject.Frame)); }
        }

        /// <summary>
        /// Registered against the ICoordinateSystem interface, whereas CoordinateSystem.Creator is
        /// registered against the concrete coordinate system class.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "We deal with objects so it makes sense to use the term object here.")]
        [Extension(typeof(OblaLio.ICoordinateSystem))]
        internal class Creator : WrapperCreator<OblaLio.IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(OblaLio.IEvaluation subject)
            {
                // Bound through the Extension attribute to ICoordinateSystem subjects. The cast
                // throws if the factory passes any other subject type.
                return new CoordinateSystemGeneral((OblaLio.ICoordinateSystem)subject);
            }
        }
    }
}
