using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using SketchHelper=OblaLio.Sketch.SketchHelper;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Wrapper for an IDatum seen through the general interface, so it may stand for an occurrence
    /// inside an instance rather than the master plane itself.
    /// </summary>
    internal class DatumPlaneGeneral : DocObjectGeneral, IDatumPlane, IWrapper_IHasLayer
    {
        internal DatumPlaneGeneral(IDatum subject)
            : base(subject)
        {
        }

        internal new IDatum RawSubject
        {
            get { return (IDatum)base.RawSubject; }
        }

        #region Subject

        IDatum Subject
        {
            // Every member reads the subject through Unwrap, so each access goes through the
            // DocObjectGeneral.Unwrap check with "this" as the argument name.
            get { return DatumPlaneGeneral.Unwrap("this", this); }
        }

        #endregion

        #region Wrappers/Unwrappers

        /// <summary>
        /// The wrapper comes from DocObjectGeneral.Wrap; the cast only holds because the Creator
        /// below is registered for IDatum and builds this type.
        /// </summary>
        internal static IDatumPlane Wrap(IDatum subject)
        {
            return (IDatumPlane)DocObjectGeneral.Wrap(subject);
        }

        internal static ICollection<IDatumPlane> Wrap(ICollection<IDatum> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static IList<IDatumPlane> Wrap(IList<IDatum> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static IDatum Unwrap(string argName, IDatumPlane wrapper)
        {
            return (IDatum)DocObjectGeneral.Unwrap(argName, wrapper);
        }

        internal static ICollection<IDatum> Unwrap(string argName, ICollection<IDatumPlane> wrappers)
        {
            // The argument name is passed through so that a failing element is reported against
            // the caller's parameter.
            return CollectionHelper.ConvertAll(wrappers, delegate(IDatumPlane wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<IDatum> Unwrap(string argName, IList<IDatumPlane> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate(IDatumPlane wrapper) { return Unwrap(argName, wrapper); });
        }
        #endregion

        #region IDatumPlane Members

        public Moniker<IDatumPlane> Moniker
        {
            get
            {
                return OblaLio.Api.V4.Moniker<IDatumPlane>.GetMoniker(this.Subject);
            }
        }

        public IDatumPlane Original
        {
            // Original, Master and Parent cast the base results; they hold only while those
            // results are datum-plane wrappers and a part.
            get { return (IDatumPlane)base.Original; }
        }

        public DatumPlane Master
        {
            get { return (DatumPlane)base.Master; }
        }

        public IDatumPlane GetOccurrence(IList<Instance> instancePath)
        {
            return (IDatumPlane)base.GetOccurrence(instancePath);
        }

        public IDatumPlane GetOccurrence(Instance instance)
        {
            return (IDatumPlane)base.GetOccurrence(instance);
        }

        public IDatumPlane GetOccurrence(IDocObject companionOcc)
        {
            return (IDatumPlane)base.GetOccurrence(companionOcc);
        }

        public IPart Parent
        {
            get { return (IPart)base.Parent; }
        }

        #endregion

        #region IAnnotationSite Members

        IAnnotationSiteMaster IAnnotationSite.Master
        {
            get { return this.Master; }
        }

        public ICollection<INote> Notes
        {
            get
            {
                // Reads go through RemoteObject.Result with read access, so the child notes are
                // gathered on whichever thread RemoteObject picks, not on the caller's.
                return RemoteObject.Result(
                    RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate
                    {
                        return NoteGeneral.Wrap(
                            this.Subject.GetChildren<OblaLio.Annotations.INote>());
                    });
            }
        }

        #endregion

        #region IDesignCurveSite Members

        IDesignCurveSiteMaster IDesignCurveSite.Master
        {
            get { return this.Master; }
        }

        public ICollection<IDesignCurve> DesignCurves
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate
                    {
                        OblaLio.Sketch.ISketchCurveContainer sketch = SketchHelper.GetSketch(this.Subject);
                        // A plane with no sketch gives a shared empty collection rather than null,
                        // so callers can always enumerate the result.
                        if (sketch == null)
                            return EmptyCollection<IDesignCurve>.Default;

                        return DesignCurveGeneral.Wrap(sketch.SketchCurves);
                    });
            }
        }

        #endregion

        #region ITransformable Members
        public void Transform(Matrix trans)
        {
            RemoteObject.Execute(
                RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                delegate { ((OblaLio.Geometry.ITransformable)this.Subject).Transform(V4.Geometry.Matrix.Unwrap("trans",trans)); });
        }
        #endregion
        #region IHasGeometry<Plane> Members

        public Plane Geometry
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate
                    {
                        // The subject must also implement IPlanarEvaluation; the plane is read
                        // under read access and wrapped on the way out.
                        return OblaLio.Api.V4.Geometry.Plane.Wrap(
                            ((IPlanarEvaluation)this.Subject).Plane);
                    });
            }
        }

        public TFilter GetGeometry<TFilter>()
            where TFilter : OblaLio.Api.V4.Geometry.Plane
        {
            // Gives null, not an exception, when the plane is not of the requested type.
            return this.Geometry as TFilter;
        }

        Geometry.Geometry OblaLio.Api.V4.Geometry.IHasGeometry.Geometry
        {
            get { return this.Geometry; }
        }

        TFilter OblaLio.Api.V4.Geometry.IHasGeometry.GetGeometry<TFilter>()
        {
            return this.Geometry as TFilter;
        }

        #endregion

        #region IHasVisibility

        public bool IsReversed
        {
            // A datum plane is never reported as reversed.
            get { return false; }
        }

        IHasLayer IHasVisibility.Master
        {
            get { return this.Master; }
        }

        public bool? IsVisible(IAppearanceContext context)
        {
            return RemoteObject.Result(
                RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                delegate
                {
                    return VisibilityHelper.GetVisible(this, context);
                });
        }

        public void SetVisible(IAppearanceContext context, bool? visible)
        {
            RemoteObject.Execute(
                RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                delegate
                {
                    VisibilityHelper.SetVisible(this, context, visible);
                });
        }

        #endregion

        OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get { return this.Subject; }
        }

        /// <summary>
        /// Registered for the IDatum interface, unlike the master Creator, which is registered for
        /// the Datum type.
        /// </summary>
        [Extension(typeof(IDatum))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new DatumPlaneGeneral((IDatum)subject);
            }
        }
    }
}
