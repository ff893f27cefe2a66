using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using SketchHelper = OblaLio.Sketch.SketchHelper;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Master wrapper for an IDatum. Its explicit members return this for Master and null for
    /// Original, so a master stands for itself and has no original.
    /// </summary>
    public class DatumPlane : DocObject, IDatumPlane, IAnnotationSiteMaster, IDesignCurveSiteMaster, IHasLayer, IHasName, IWrapper_IHasLayer
    {
        internal DatumPlane(IDatum subject)
            : base(subject)
        {
        }

        #region Subject

        IDatum Subject
        {
            // Every member reads the subject through this unwrap, as in the general wrapper.
            get { return DatumPlane.Unwrap("this", this); }
        }

        #endregion

        #region Wrappers/Unwrappers

        internal static new DatumPlane Wrap(IDatum subject)
        {
            return (DatumPlane)DocObject.Wrap(subject);
        }

        internal static ICollection<DatumPlane> Wrap(ICollection<IDatum> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static IList<DatumPlane> Wrap(IList<IDatum> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static IDatum Unwrap(string argName, DatumPlane wrapper)
        {
            return (IDatum)DocObject.Unwrap(argName, wrapper);
        }

        internal static ICollection<IDatum> Unwrap(string argName, ICollection<DatumPlane> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate(DatumPlane wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<IDatum> Unwrap(string argName, IList<DatumPlane> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate(DatumPlane wrapper) { return Unwrap(argName, wrapper); });
        }
        #endregion

        #region Moniker

        public new Moniker<DatumPlane> Moniker
        {
            get
            {
                return OblaLio.Api.V4.Moniker<DatumPlane>.GetMoniker(this.Subject);
            }
        }

        /// <summary>
        /// Same subject as the public Moniker, typed for the interface.
        /// </summary>
        Moniker<IDatumPlane> IDatumPlane.Moniker
        {
            get
            {
                return OblaLio.Api.V4.Moniker<IDatumPlane>.GetMoniker(this.Subject);
            }
        }

        #endregion

        #region Master & Occurrence

        DatumPlane IDatumPlane.Master
        {
            get { return this; }
        }

        IDatumPlane IDatumPlane.Original
        {
            get { return null; }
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

        #endregion

        #region IDatumPlane Members

        static DatumPlaneSingleCall SingleCall
        {
            // Each call builds a new DatumPlaneSingleCall, so no state is shared between Create
            // calls.
            get { return new DatumPlaneSingleCall(); }
        }

        /// <summary>
        /// Checks the arguments before anything runs remotely and fails on null or untidy input.
        /// </summary>
        public new static DatumPlane Create(Part parent, string name, Plane plane)
        {
            return DatumPlane.SingleCall.Create(parent, name, plane);
        }

        /// <summary>
        /// The interface overload maps the plane into master space and gives back an occurrence.
        /// </summary>
        public new static IDatumPlane Create(IPart parent, string name, Plane plane)
        {
            return DatumPlane.SingleCall.Create(parent, name, plane);
        }

        public new Part Parent
        {
            get { return (Part)base.Parent; }
        }

        IPart IDatumPlane.Parent
        {
            get { return this.Parent; }
        }

        #endregion

        #region IAnnotationSite Members

        IAnnotationSiteMaster IAnnotationSite.Master
        {
            get { return this; }
        }

        /// <summary>
        /// The public property wraps notes as Note; the explicit one below wraps the same children
        /// as INote through NoteGeneral.
        /// </summary>
        public ICollection<Note> Notes
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate
                    {
                        return Note.Wrap(
                            this.Subject.GetChildren<OblaLio.Annotations.INote>());
                    });
            }
        }

        ICollection<INote> IAnnotationSite.Notes
        {
            get
            {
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

        public ICollection<DesignCurve> DesignCurves
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate
                    {
                        OblaLio.Sketch.ISketchCurveContainer sketch = SketchHelper.GetSketch(this.Subject);
                        // No sketch gives an empty collection, never null.
                        if (sketch == null)
                            return EmptyCollection<DesignCurve>.Default;

                        return DesignCurve.Wrap(sketch.SketchCurves);
                    });
            }
        }

        /// <summary>
        /// This property also satisfies IDesignCurveSite.Master; it always returns this object.
        /// </summary>
        public IDesignCurveSiteMaster Master
        {
            get
            {
                return this;
            }
        }

        ICollection<IDesignCurve> IDesignCurveSite.DesignCurves
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate
                    {
                        OblaLio.Sketch.ISketchCurveContainer sketch = SketchHelper.GetSketch(this.Subject);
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
                delegate
                {
                    ((OblaLio.Geometry.ITransformable)this.Subject).Transform(V4.Geometry.Matrix.Unwrap("trans", trans));
                });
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
                        return OblaLio.Api.V4.Geometry.Plane.Wrap(
                            ((IPlanarEvaluation)this.Subject).Plane);
                    });
            }
        }

        public TFilter GetGeometry<TFilter>()
            where TFilter : OblaLio.Api.V4.Geometry.Plane
        {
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

        #region IHasVisibility Members

        public bool IsReversed
        {
            get { return false; }
        }

        /// <summary>
        /// Layer reads and writes go through LayerHelper under read or write access.
        /// </summary>
        public Layer Layer
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate
                    {
                        return LayerHelper.GetLayer(this);
                    });
            }
            set
            {
                RemoteObject.Execute(
                    RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                    delegate
                    {
                        LayerHelper.SetLayer(this, value);
                    });
            }
        }

        IHasLayer IHasVisibility.Master
        {
            get { return this; }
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

        #region IHasName Members

        /// <summary>
        /// Name reads and writes go through NameHelper under read or write access; the value is
        /// passed on as given.
        /// </summary>
        public string Name
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate
                    {
                        return NameHelper.GetName(this);
                    });
            }
            set
            {
                RemoteObject.Execute(
                    RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                    delegate
                    {
                        NameHelper.SetName(this, value);
                    });
            }
        }
        #endregion

        OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get { return this.Subject; }
        }

        /// <summary>
        /// Registered for the Datum type so that masters get this wrapper.
        /// </summary>
        [Extension(typeof(Datum))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new DatumPlane((IDatum)subject);
            }
        }
    }
} 
