/*
 * Public wrapper that presents a named selection to API callers as a group. The static Wrap and
 * Unwrap pairs convert single items, collections and lists between INamedSelection and Group. The
 * nested Creator builds a Group for a NamedSelection subject. Reads and writes of the members, the
 * dimension value and the name run through Result and Execute, each with a stated access kind and
 * thread. A group wrapped this way is its own master and has no original.
 */
using System;
using System.Collections.Generic;
using OblaLio.Collections;
using System.Runtime.CompilerServices;
using IComponent = OblaLio.Api.V4.IComponent;
using IDocObject = OblaLio.Api.V4.IDocObject;
using INamedSelection = OblaLio.INamedSelection;
using IStoredSelection = OblaLio.IStoredSelection;
using ITransformInstance = OblaLio.ITransformInstance;
using ITransformOcc = OblaLio.ITransformOcc;
using NamedSelection = OblaLio.NamedSelection;
using Matrix = OblaLio.Api.V4.Geometry.Matrix;
using Object = System.Object;
using Point = OblaLio.Api.V4.Geometry.Point;
using OblaLio.Geometry;

namespace OblaLio.Api.V4
{
    public class Group : DocObject, IGroup
    {
        #region Construction
        internal Group(INamedSelection subject)
            : base(subject)
        {
        }

        private INamedSelection Subject
        {
            get
            {
                return Unwrap("this", this);
            }
        }

        /// <summary>
        /// The cast relies on DocObject.Wrap handing back the Group that Creator builds for this
        /// subject.
        /// </summary>
        internal new static Group Wrap(INamedSelection subject)
        {
            return (Group)DocObject.Wrap(subject);
        }

        internal new static ICollection<Group> Wrap(ICollection<INamedSelection> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal new static IList<Group> Wrap(IList<INamedSelection> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal new static INamedSelection Unwrap(String argName, Group wrapper)
        {
            return (INamedSelection)DocObject.Unwrap(argName, wrapper);
        }

        internal new static ICollection<INamedSelection> Unwrap(String argName, ICollection<Group> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers,
               delegate(Group wrapper)
               {
                   return Unwrap(argName, wrapper);
               });
        }

        internal new static IList<INamedSelection> Unwrap(String argName, IList<Group> wrappers)
        {
            return ListHelper.ConvertAll(wrappers,
               delegate(Group wrapper)
               {
                   return Unwrap(argName, wrapper);
               });
        }

        [Extension(typeof(NamedSelection))]
        internal class Creator : WrapperCreator<OblaLio.IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(OblaLio.IEvaluation subject)
            {
                return new Group((INamedSelection)subject);
            }
        }
        #endregion

        #region IDeletable Members
        public Moniker<Group> Moniker
        {
            get
            {
                return OblaLio.Api.V4.Moniker<Group>.GetMoniker(Subject);
            }
        }

        Moniker<IGroup> IGroup.Moniker
        {
            get
            {
                return OblaLio.Api.V4.Moniker<IGroup>.GetMoniker(Subject);
            }
        }
        #endregion

        #region IGroup Members
        /// <summary>
        /// A group wrapped directly is a master, so Master is itself and Original is null. The
        /// GetOccurrence overloads only narrow the base result to IGroup.
        /// </summary>
        Group IGroup.Master
        {
            get
            {
                return this;
            }
        }

        IGroup IGroup.Original
        {
            get
            {
                return null;
            }
        }

        new public IGroup GetOccurrence(IList<Instance> instancePath)
        {
            return (IGroup)base.GetOccurrence(instancePath);
        }

        new public IGroup GetOccurrence(Instance instance)
        {
            return (IGroup)base.GetOccurrence(instance);
        }

        new public IGroup GetOccurrence(IDocObject companionOcc)
        {
            return (IGroup)base.GetOccurrence(companionOcc);
        }

        public ICollection<IDocObject> Members
        {
            get
            {
                return Result(Access.Read, UseThread.Any, delegate
                {
                    INamedSelection group = Subject;
                    // The named selection must also be an IStoredSelection, or the cast throws
                    // InvalidCastException. Its primary selection is wrapped as the members.
                    IStoredSelection selection = (IStoredSelection)group;
                    return DocObjectGeneral.Wrap(selection.PrimarySelection);
                });
            }
        }

        public bool TryGetDimensionValue(out double value, out DimensionType dimensionType)
        {
            // Out parameters cannot be used inside an anonymous method, so the delegate writes
            // these captured locals instead. They are copied to value and dimensionType only on
            // success. They start at 0 because the compiler cannot see that the delegate assigns
            // them before they are read.
            double tempValue = 0;
            OblaLio.Geometry.DimensionType tempDimensionType = 0;
            OblaLio.Geometry.DimensionValueType tempValueType;

            // The lookup runs on the main thread. A false result goes to TryGetHelper.Failed,
            // which sets both out values and supplies the return.
            if (!Result(Access.Read, UseThread.Main, delegate
            {
                return ApplicationManager.Application.TryGetNamedSelectionValue(Subject, out tempValue, out tempDimensionType, out tempValueType);
            }))
            return TryGetHelper.Failed(out value, out dimensionType);

            value = tempValue;
            dimensionType = GetDimensionType(tempDimensionType);
            return true;
        }

        /// <summary>
        /// Angular, Diametric and Radial map by name; any other internal type is reported as
        /// Linear.
        /// </summary>
        private static DimensionType GetDimensionType(OblaLio.Geometry.DimensionType type)
        {
            switch (type)
            {
                case OblaLio.Geometry.DimensionType.Angular:
                    return DimensionType.Angular;

                case OblaLio.Geometry.DimensionType.Diametric:
                    return DimensionType.Diametric;

                case OblaLio.Geometry.DimensionType.Radial:
                    return DimensionType.Radial;
            }
            return DimensionType.Linear;
        }

        /// <summary>
        /// Set while a group's value is to be read with a dummy window rather than a window the
        /// application might have to create (see MelmedexMethods.TryGetDimensionValueWithDummyWindow).
        /// The application reads a group's value without any window, so the flag is kept on the
        /// wrapper and changes nothing in <see cref="TryGetDimensionValue"/>.
        /// </summary>
        internal bool UseDummyWindowOverride { get; set; }

        /// <summary>
        /// The write runs on the main thread. A false from SetNamedSelectionValue becomes an
        /// InvalidOperationException thrown inside the delegate.
        /// </summary>
        public void SetDimensionValue(double value)
        {
            Execute(Access.Write, UseThread.Main,
               delegate 
               {
                  if (!ApplicationManager.Application.SetNamedSelectionValue(Subject, value))
                     throw new InvalidOperationException("The group has no dimension.");
               });
        }
        #endregion

        #region IHasName Members
        /// <summary>
        /// Reads and writes go through NameHelper with no uniqueness check, unlike Layer.Name,
        /// which refuses a name another layer already uses.
        /// </summary>
        public String Name
        {
            get
            {
                return Result(Access.Read, UseThread.Any,
                   delegate
                   {
                       return NameHelper.GetName(this);
                   });
            }
            set
            {
                Execute(Access.Write, UseThread.Any,
                   delegate
                   {
                       NameHelper.SetName(this, value);
                   });
            }
        }
        #endregion
    }
}
