/*
 * Exposes sketch curves from the modeling kernel through two API wrappers, each built by a nested
 * Creator that is tagged with the raw type it wraps. DesignCurve is the master object.
 * DesignCurveGeneral is an IDesignCurve that takes its Master, Original and Parent from its base
 * class and defers some properties to that master. Each wrapper reaches its raw ISketchCurve by
 * unwrapping itself, does reads inside RemoteObject.Result with read access, and makes changes
 * inside RemoteObject.Execute with write access. DesignCurve's static Create methods hand off to a
 * fresh DesignCurveSingleCall, which checks the shape, finds or makes a sketch container and
 * builds the curve on the active window's layer. Occurrence overloads map their input into master
 * space, create on the master, then return the matching occurrence.
 */
using System;
using System.Collections.Generic;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Master, Original, Parent and GetOccurrence only narrow the base class results by casting, so
    /// a base result of another type throws InvalidCastException.
    /// </summary>
    internal class DesignCurveGeneral : DocObjectGeneral, IDesignCurve, IDocObject, IDeletable, ITransformable, OblaLio.Api.V4.Geometry.IHasTrimmedCurve, OblaLio.Api.V4.Geometry.IHasGeometry<OblaLio.Api.V4.Geometry.Curve>, OblaLio.Api.V4.Geometry.IHasGeometry, OblaLio.Api.V4.Geometry.IBounded, IWrapper_IBounded, IWrapper_IHasLayer
    {
        internal DesignCurveGeneral(OblaLio.Sketch.ISketchCurve subject)
            : base(subject)
        {
        }

        /// <summary>
        /// Narrows the base RawSubject by a cast to the sketch-curve type this wrapper is built
        /// around.
        /// </summary>
        internal new OblaLio.Sketch.ISketchCurve RawSubject
        {
            get { return (OblaLio.Sketch.ISketchCurve)base.RawSubject; }
        }

        /// <summary>
        /// Goes through the static Unwrap with the argument name "this", so a failure to unwrap is
        /// reported against the wrapper itself, while RawSubject reads the base value directly.
        /// </summary>
        private OblaLio.Sketch.ISketchCurve Subject
        {
            get { return Unwrap("this", this); }
        }

        internal static IDesignCurve Wrap(OblaLio.Sketch.ISketchCurve subject)
        {
            // Delegates to the shared DocObjectGeneral.Wrap and casts, so the wrapper returned is
            // whatever that factory builds for the subject.
            return (IDesignCurve)DocObjectGeneral.Wrap((IEvaluation)subject);
        }

        internal static ICollection<IDesignCurve> Wrap(ICollection<OblaLio.Sketch.ISketchCurve> subjects)
        {
            // Each collection overload converts one element at a time with the single-item Wrap,
            // and the ICollection and IList forms differ only in the helper used and the result
            // type.
            return OblaLio.Collections.CollectionHelper.ConvertAll<OblaLio.Sketch.ISketchCurve, IDesignCurve>(subjects, new Converter<OblaLio.Sketch.ISketchCurve, IDesignCurve>(Wrap));
        }

        internal static IList<IDesignCurve> Wrap(IList<OblaLio.Sketch.ISketchCurve> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<OblaLio.Sketch.ISketchCurve, IDesignCurve>(subjects, new Converter<OblaLio.Sketch.ISketchCurve, IDesignCurve>(Wrap));
        }

        internal static OblaLio.Sketch.ISketchCurve Unwrap(string argName, IDesignCurve wrapper)
        {
            // Inverse of Wrap, and argName is passed through so an error names the caller's
            // parameter.
            return (OblaLio.Sketch.ISketchCurve)DocObjectGeneral.Unwrap(argName, (IDocObject)wrapper);
        }

        internal static ICollection<OblaLio.Sketch.ISketchCurve> Unwrap(string argName, ICollection<IDesignCurve> wrappers)
        {
            // The lambda captures argName, so every element reports the same parameter name on
            // failure.
            return OblaLio.Collections.CollectionHelper.ConvertAll<IDesignCurve, OblaLio.Sketch.ISketchCurve>(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<OblaLio.Sketch.ISketchCurve> Unwrap(string argName, IList<IDesignCurve> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<IDesignCurve, OblaLio.Sketch.ISketchCurve>(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        public Moniker<IDesignCurve> Moniker
        {
            // The moniker is built from the raw subject, not from this wrapper.
            get { return OblaLio.Api.V4.Moniker<IDesignCurve>.GetMoniker(Subject); }
        }

        public new IDesignCurve Original
        {
            get { return (IDesignCurve)base.Original; }
        }

        public new DesignCurve Master
        {
            get { return (DesignCurve)base.Master; }
        }

        /// <summary>
        /// Each of the three GetOccurrence overloads adds only a cast of the base result to
        /// IDesignCurve.
        /// </summary>
        public new IDesignCurve GetOccurrence(IList<Instance> instancePath)
        {
            return (IDesignCurve)base.GetOccurrence(instancePath);
        }

        public new IDesignCurve GetOccurrence(Instance instance)
        {
            return (IDesignCurve)base.GetOccurrence(instance);
        }

        public new IDesignCurve GetOccurrence(IDocObject companionOcc)
        {
            return (IDesignCurve)base.GetOccurrence(companionOcc);
        }

        public new IDesignCurveSite Parent
        {
            get { return (IDesignCurveSite)base.Parent; }
        }

        public OblaLio.Api.V4.Geometry.ITrimmedCurve Shape
        {
            get
            {
                return RemoteObject.Result<OblaLio.Api.V4.Geometry.ITrimmedCurve>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    () => OblaLio.Api.V4.Geometry.TrimmedCurve.Wrap(Subject.TrimmedCurve));
            }
            set
            {
                // Null is rejected before any remote call is queued.
                Argument.ObjectIsNotNull("value", value);
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() =>
                {
                    // Stores the result of TrimmedCurve.Copy applied to the unwrapped value, not
                    // the caller's own curve object.
                    Subject.TrimmedCurve = OblaLio.Geometry.TrimmedCurve.Copy(OblaLio.Api.V4.Geometry.TrimmedCurve.Unwrap("value", value));
                }));
            }
        }

        public void Transform(OblaLio.Api.V4.Geometry.Matrix trans)
        {
            // Casts the raw curve to the kernel's ITransformable and applies the unwrapped matrix
            // under write access, and the cast throws if the raw object does not implement that
            // interface.
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() =>
            {
                ((OblaLio.Geometry.ITransformable)Subject).Transform(OblaLio.Api.V4.Geometry.Matrix.Unwrap("trans", trans));
            }));
        }

        /// <summary>
        /// Explicit implementation that returns the same value as the public Shape.
        /// </summary>
        OblaLio.Api.V4.Geometry.ITrimmedCurve OblaLio.Api.V4.Geometry.IHasTrimmedCurve.Shape
        {
            get { return Shape; }
        }

        public OblaLio.Api.V4.Geometry.Curve Geometry
        {
            get
            {
                // Takes the underlying curve from the raw trimmed curve through its IHasCurve
                // view, whereas DesignCurve.Geometry goes through the wrapped Shape.
                return RemoteObject.Result<OblaLio.Api.V4.Geometry.Curve>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    () => OblaLio.Api.V4.Geometry.Curve.Wrap(((OblaLio.Geometry.IHasCurve)Subject.TrimmedCurve).Curve));
            }
        }

        public TFilter GetGeometry<TFilter>() where TFilter : OblaLio.Api.V4.Geometry.Curve
        {
            // TrimmedCurveHelper.GetCurve picks the curve for the requested type, while the
            // explicit IHasGeometry version below applies an as cast to Geometry instead.
            return RemoteObject.Result<TFilter>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                () => OblaLio.Api.V4.Geometry.TrimmedCurveHelper.GetCurve<TFilter>(Subject.TrimmedCurve));
        }

        OblaLio.Api.V4.Geometry.Geometry OblaLio.Api.V4.Geometry.IHasGeometry.Geometry
        {
            get { return this.Geometry; }
        }

        TFilter OblaLio.Api.V4.Geometry.IHasGeometry.GetGeometry<TFilter>()
        {
            // The as cast yields null rather than throwing when the curve is not a TFilter.
            return this.Geometry as TFilter;
        }

        public bool IsReversed
        {
            // Read from the master DesignCurve, not from this object's own shape.
            get { return Master.IsReversed; }
        }

        public OblaLio.Api.V4.Geometry.Box GetBoundingBox(OblaLio.Api.V4.Geometry.Matrix trans)
        {
            // Passes this wrapper together with the matrix to BoundedHelper inside a read-access
            // call.
            return RemoteObject.Result<OblaLio.Api.V4.Geometry.Box>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                () => OblaLio.Api.V4.Geometry.BoundedHelper.GetBoundingBox(this, trans));
        }

        OblaLio.Geometry.IBounded IWrapper_IBounded.Subject
        {
            // These explicit members hand the raw subject to code that works through
            // IWrapper_IBounded and IWrapper_IHasLayer.
            get { return Subject; }
        }

        OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get { return Subject; }
        }

        /// <summary>
        /// The attribute names the interface ISketchCurve, whereas DesignCurve's Creator names the
        /// concrete SketchCurve class.
        /// </summary>
        [ExtensionAttribute(typeof(OblaLio.Sketch.ISketchCurve))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                // The cast throws InvalidCastException if the subject passed in does not implement
                // ISketchCurve.
                return new DesignCurveGeneral((OblaLio.Sketch.ISketchCurve)subject);
            }
        }
    }

    /// <summary>
    /// Public master wrapper around a raw ISketchCurve that adds name, layer, color and visibility
    /// access to the shape and geometry members it shares with DesignCurveGeneral.
    /// </summary>
    public class DesignCurve : DocObject, IDesignCurve, ITransformable, OblaLio.Api.V4.Geometry.IHasTrimmedCurve, OblaLio.Api.V4.Geometry.IHasGeometry<OblaLio.Api.V4.Geometry.Curve>, OblaLio.Api.V4.Geometry.IHasGeometry, OblaLio.Api.V4.Geometry.IBounded, IHasLayer, IHasColor, IHasVisibility, IDocObject, IDeletable, IHasName, IWrapper_IBounded, IWrapper_IHasLayer
    {
        internal DesignCurve(OblaLio.Sketch.ISketchCurve subject)
            : base(subject)
        {
        }

        private OblaLio.Sketch.ISketchCurve Subject
        {
            get { return Unwrap("this", this); }
        }

        internal static DesignCurve Wrap(OblaLio.Sketch.ISketchCurve subject)
        {
            // Casts the shared DocObject factory's result, so this throws if that factory yields
            // another wrapper type for the subject.
            return (DesignCurve)DocObject.Wrap((IEvaluation)subject);
        }

        internal static ICollection<DesignCurve> Wrap(ICollection<OblaLio.Sketch.ISketchCurve> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<OblaLio.Sketch.ISketchCurve, DesignCurve>(subjects, new Converter<OblaLio.Sketch.ISketchCurve, DesignCurve>(Wrap));
        }

        internal static IList<DesignCurve> Wrap(IList<OblaLio.Sketch.ISketchCurve> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<OblaLio.Sketch.ISketchCurve, DesignCurve>(subjects, new Converter<OblaLio.Sketch.ISketchCurve, DesignCurve>(Wrap));
        }

        internal static OblaLio.Sketch.ISketchCurve Unwrap(string argName, DesignCurve wrapper)
        {
            return (OblaLio.Sketch.ISketchCurve)DocObject.Unwrap(argName, (DocObject)wrapper);
        }

        internal static ICollection<OblaLio.Sketch.ISketchCurve> Unwrap(string argName, ICollection<DesignCurve> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll<DesignCurve, OblaLio.Sketch.ISketchCurve>(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<OblaLio.Sketch.ISketchCurve> Unwrap(string argName, IList<DesignCurve> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll<DesignCurve, OblaLio.Sketch.ISketchCurve>(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        public Moniker<DesignCurve> Moniker
        {
            get { return OblaLio.Api.V4.Moniker<DesignCurve>.GetMoniker(Subject); }
        }

        Moniker<IDesignCurve> IDesignCurve.Moniker
        {
            // The explicit moniker is typed for the interface and built from the same raw subject.
            get { return OblaLio.Api.V4.Moniker<IDesignCurve>.GetMoniker(Subject); }
        }

        DesignCurve IDesignCurve.Master
        {
            // A master is its own master and has no original, so these interface views return this
            // and null.
            get { return this; }
        }

        IDesignCurve IDesignCurve.Original
        {
            get { return null; }
        }

        public new IDesignCurve GetOccurrence(IList<Instance> instancePath)
        {
            return (IDesignCurve)base.GetOccurrence(instancePath);
        }

        public new IDesignCurve GetOccurrence(Instance instance)
        {
            return (IDesignCurve)base.GetOccurrence(instance);
        }

        public new IDesignCurve GetOccurrence(IDocObject companionOcc)
        {
            return (IDesignCurve)base.GetOccurrence(companionOcc);
        }

        private static DesignCurveSingleCall SingleCall
        {
            // Each access creates a new DesignCurveSingleCall, and no instance is kept between
            // calls.
            get { return new DesignCurveSingleCall(); }
        }

        /// <summary>
        /// The four Create overloads forward their arguments unchanged: the master overloads return
        /// DesignCurve, and the occurrence overloads return IDesignCurve.
        /// </summary>
        public static DesignCurve Create(Part parent, OblaLio.Api.V4.Geometry.Plane plane, OblaLio.Api.V4.Geometry.ITrimmedCurve shape)
        {
            return SingleCall.Create(parent, plane, shape);
        }

        public static IDesignCurve Create(IPart parent, OblaLio.Api.V4.Geometry.Plane plane, OblaLio.Api.V4.Geometry.ITrimmedCurve shape)
        {
            return SingleCall.Create(parent, plane, shape);
        }

        public static DesignCurve Create(IAnnotationSiteMaster parent, OblaLio.Api.V4.Geometry.ITrimmedCurve shape)
        {
            return SingleCall.Create(parent, shape);
        }

        public static IDesignCurve Create(IAnnotationSite parent, OblaLio.Api.V4.Geometry.ITrimmedCurve shape)
        {
            return SingleCall.Create(parent, shape);
        }

        public new IDesignCurveSiteMaster Parent
        {
            // The explicit IDesignCurve.Parent below returns this same value, typed as the
            // interface.
            get { return (IDesignCurveSiteMaster)base.Parent; }
        }

        IDesignCurveSite IDesignCurve.Parent
        {
            get { return Parent; }
        }

        public OblaLio.Api.V4.Geometry.ITrimmedCurve Shape
        {
            get
            {
                return RemoteObject.Result<OblaLio.Api.V4.Geometry.ITrimmedCurve>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    () => OblaLio.Api.V4.Geometry.TrimmedCurve.Wrap(Subject.TrimmedCurve));
            }
            set
            {
                Argument.ObjectIsNotNull("value", value);
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() =>
                {
                    Subject.TrimmedCurve = OblaLio.Geometry.TrimmedCurve.Copy(OblaLio.Api.V4.Geometry.TrimmedCurve.Unwrap("value", value));
                }));
            }
        }

        public void Transform(OblaLio.Api.V4.Geometry.Matrix trans)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() =>
            {
                ((OblaLio.Geometry.ITransformable)Subject).Transform(OblaLio.Api.V4.Geometry.Matrix.Unwrap("trans", trans));
            }));
        }

        OblaLio.Api.V4.Geometry.ITrimmedCurve OblaLio.Api.V4.Geometry.IHasTrimmedCurve.Shape
        {
            get { return Shape; }
        }

        public OblaLio.Api.V4.Geometry.Curve Geometry
        {
            // Goes through the public Shape, so the trimmed curve is read in its own read call and
            // Geometry is taken from that wrapper.
            get { return Shape.Geometry; }
        }

        public TFilter GetGeometry<TFilter>() where TFilter : OblaLio.Api.V4.Geometry.Curve
        {
            return RemoteObject.Result<TFilter>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                () => OblaLio.Api.V4.Geometry.TrimmedCurveHelper.GetCurve<TFilter>(Subject.TrimmedCurve));
        }

        OblaLio.Api.V4.Geometry.Geometry OblaLio.Api.V4.Geometry.IHasGeometry.Geometry
        {
            get { return this.Geometry; }
        }

        TFilter OblaLio.Api.V4.Geometry.IHasGeometry.GetGeometry<TFilter>()
        {
            return this.Geometry as TFilter;
        }

        public bool IsReversed
        {
            // Taken from the wrapped shape, and DesignCurveGeneral reaches this value by asking
            // its master.
            get { return Shape.IsReversed; }
        }

        public OblaLio.Api.V4.Geometry.Box GetBoundingBox(OblaLio.Api.V4.Geometry.Matrix trans)
        {
            return RemoteObject.Result<OblaLio.Api.V4.Geometry.Box>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                () => OblaLio.Api.V4.Geometry.BoundedHelper.GetBoundingBox(this, trans));
        }

        public string Name
        {
            get
            {
                // The name is read through NameHelper on the wrapper but written through
                // CaptionHelper on the raw subject.
                return RemoteObject.Result<string>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    () => NameHelper.GetName(this));
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() =>
                {
                    CaptionHelper.SetName((IEvaluation)Subject, value);
                }));
            }
        }

        public Layer Layer
        {
            get
            {
                // Both the get and the set pass the wrapper itself to LayerHelper.
                return RemoteObject.Result<Layer>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    () => LayerHelper.GetLayer(this));
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() =>
                {
                    LayerHelper.SetLayer(this, value);
                }));
            }
        }

        /// <summary>
        /// Color and visibility treat this object as its own layer-bearing master.
        /// </summary>
        IHasLayer IHasColor.Master
        {
            get { return this; }
        }

        public System.Drawing.Color? GetColor(IAppearanceContext context)
        {
            // Both color calls take an appearance context, which is passed on unchanged to
            // ColorHelper together with the wrapper.
            return RemoteObject.Result<System.Drawing.Color?>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                () => ColorHelper.GetColor(this, context));
        }

        public void SetColor(IAppearanceContext context, System.Drawing.Color? color)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() =>
            {
                ColorHelper.SetColor(this, context, color);
            }));
        }

        IHasLayer IHasVisibility.Master
        {
            get { return this; }
        }

        public bool? IsVisible(IAppearanceContext context)
        {
            // Visibility follows the same pattern as color, with a nullable flag and a context
            // passed on to VisibilityHelper.
            return RemoteObject.Result<bool?>(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                () => VisibilityHelper.GetVisible(this, context));
        }

        public void SetVisible(IAppearanceContext context, bool? visible)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() =>
            {
                VisibilityHelper.SetVisible(this, context, visible);
            }));
        }

        OblaLio.Geometry.IBounded IWrapper_IBounded.Subject
        {
            get { return Subject; }
        }

        OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get { return Subject; }
        }

        /// <summary>
        /// Tagged with the concrete SketchCurve class, so this Creator is tied to that type while
        /// DesignCurveGeneral's Creator is tied to the interface.
        /// </summary>
        [ExtensionAttribute(typeof(OblaLio.Sketch.SketchCurve))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new DesignCurve((OblaLio.Sketch.ISketchCurve)subject);
            }
        }
    }

    internal static class DesignCurveHelper
    {
        /// <summary>
        /// Lazy iterator: children are read only as the caller enumerates, and each container's
        /// SketchCurves are yielded in order, one container after another.
        /// </summary>
        public static IEnumerable<OblaLio.Sketch.ISketchCurve> WalkSketchCurves(OblaLio.IPart part)
        {
            foreach (OblaLio.Sketch.ISketchCurveContainer container in ((IEvaluation)part).GetChildren<OblaLio.Sketch.ISketchCurveContainer>())
            {
                foreach (OblaLio.Sketch.ISketchCurve sketchCurve in container.SketchCurves)
                {
                    yield return sketchCurve;
                }
            }
        }

        public static ICollection<OblaLio.Sketch.ISketchCurve> GetSketchCurves(OblaLio.IPart part)
        {
            // Runs the whole walk once and hands the sequence to CollectionHelper.Create.
            return OblaLio.Collections.CollectionHelper.Create<OblaLio.Sketch.ISketchCurve>(WalkSketchCurves(part));
        }

        public static ICollection<OblaLio.Sketch.ISketchCurve> GetSketchCurvesInPlane(OblaLio.IPart part, OblaLio.Geometry.IPlane plane)
        {
            OblaLio.Collections.LazyList<OblaLio.Sketch.ISketchCurve> curvesInPlane = new OblaLio.Collections.LazyList<OblaLio.Sketch.ISketchCurve>();
            foreach (OblaLio.Sketch.ISketchCurve sketchCurve in WalkSketchCurves(part))
            {
                // Keeps only curves whose trimmed curve the plane reports as contained, so curves
                // in other planes are skipped.
                if (plane.ContainsCurve(sketchCurve.TrimmedCurve))
                {
                    curvesInPlane.Add(sketchCurve);
                }
            }

            return curvesInPlane.List;
        }
    }

    /// <summary>
    /// Does the creation work behind DesignCurve.Create, and each master overload checks its
    /// arguments and then runs its body inside a write-access RemoteObject.Result call.
    /// </summary>
    internal class DesignCurveSingleCall : RemoteObject
    {
        public DesignCurve Create(Part parent, OblaLio.Api.V4.Geometry.Plane plane, OblaLio.Api.V4.Geometry.ITrimmedCurve shape)
        {
            Argument.ObjectIsNotNull("parent", parent);
            Argument.ObjectIsNotNull("plane", plane);
            Argument.ObjectIsNotNull("shape", shape);
            return RemoteObject.Result<DesignCurve>(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () =>
            {
                OblaLio.IPart rawPart = Part.Unwrap("parent", parent);
                OblaLio.Geometry.ITrimmedCurve rawShape = OblaLio.Api.V4.Geometry.TrimmedCurve.Unwrap("shape", shape);
                // A shape that is a model edge is replaced by TrimmedCurve.Copy of it before any
                // further use.
                if (rawShape is OblaLio.Modeler.IEdge)
                {
                    rawShape = OblaLio.Geometry.TrimmedCurve.Copy(rawShape);
                }

                OblaLio.Geometry.IPlane rawPlane = OblaLio.Api.V4.Geometry.Plane.Unwrap("plane", plane);
                // Throws ArgumentException when the unwrapped plane does not contain the shape,
                // and the plane is used only for this check.
                if (!rawPlane.ContainsCurve(rawShape))
                {
                    throw new ArgumentException("The 'shape' does not lie in the 'plane'.");
                }

                // The container comes from DemandSketch on the part with a null plane, so the
                // plane argument does not choose the sketch.
                OblaLio.Sketch.ISketchCurveContainer container = OblaLio.Sketch.SketchHelper.DemandSketch(rawPart, (OblaLio.Geometry.IPlane)null, false);
                // The new curve goes on the active window's layer, not on one chosen by the
                // caller.
                OblaLio.Sketch.ISketchCurve sketchCurve = OblaLio.Sketch.SketchCurve.CreateComplete(
                    new OblaLio.Sketch.SketchCurveCreationInfo(container, GetActiveLayer()),
                    rawShape);
                return DesignCurve.Wrap(sketchCurve);
            });
        }

        public IDesignCurve Create(IPart parent, OblaLio.Api.V4.Geometry.Plane plane, OblaLio.Api.V4.Geometry.ITrimmedCurve shape)
        {
            // Maps both the plane and the shape from the occurrence's space into the master's with
            // the same matrix, so the containment check in the master overload compares them in
            // one frame.
            OblaLio.Api.V4.Geometry.Matrix toMaster = parent.TransformToMaster;
            // Creates the curve on parent.Master, then GetOccurrence with the occurrence parent as
            // companion returns the new curve as seen through that occurrence.
            return Create(parent.Master, toMaster * plane, OblaLio.Api.V4.Geometry.TrimmedCurveHelper.TransformTrimmedCurve(shape, toMaster)).GetOccurrence((IDocObject)parent);
        }

        public DesignCurve Create(IAnnotationSiteMaster parent, OblaLio.Api.V4.Geometry.ITrimmedCurve shape)
        {
            Argument.ObjectIsNotNull("parent", parent);
            Argument.ObjectIsNotNull("shape", shape);
            return RemoteObject.Result<DesignCurve>(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () =>
            {
                // The parent is cast to DocObject before unwrapping, so an IAnnotationSiteMaster
                // that is not a DocObject throws InvalidCastException.
                IEvaluation rawParent = DocObject.Unwrap("parent", (DocObject)parent);
                OblaLio.Geometry.ITrimmedCurve rawShape = OblaLio.Api.V4.Geometry.TrimmedCurve.Unwrap("shape", shape);
                if (rawShape is OblaLio.Modeler.IEdge)
                {
                    rawShape = OblaLio.Geometry.TrimmedCurve.Copy(rawShape);
                }

                // The container depends on the parent's type, as GetSketchCurveContainer decides,
                // and no plane check is done on this path.
                OblaLio.Sketch.ISketchCurve sketchCurve = OblaLio.Sketch.SketchCurve.CreateComplete(
                    new OblaLio.Sketch.SketchCurveCreationInfo(GetSketchCurveContainer(rawParent), GetActiveLayer()),
                    rawShape);
                return DesignCurve.Wrap(sketchCurve);
            });
        }

        private static OblaLio.Layer GetActiveLayer()
        {
            // Reads the layer from the presentation of the active window's root context, so the
            // result depends on which window is active when Create runs.
            return OblaLio.UserInterface.PresentationHelper.GetLayer((OblaLio.UserInterface.IHasPresentation)((OblaLio.UserInterface.IHasRootContext)OblaLio.UserInterface.InteractionWindow.ActiveWindow).RootContext);
        }

        private static OblaLio.Sketch.ISketchCurveContainer GetSketchCurveContainer(IEvaluation parent)
        {
            // A datum is handled first: its existing sketch is reused, and one is created on the
            // datum's own plane only when none exists.
            Datum datum = parent as Datum;
            if (datum != null)
            {
                OblaLio.Sketch.ISketchCurveContainer sketch = OblaLio.Sketch.SketchHelper.GetSketch((IDatum)datum);
                if (sketch == null)
                {
                    sketch = OblaLio.Sketch.Sketch.Create((IDatum)datum, datum.Plane);
                }

                return sketch;
            }

            OblaLio.Drawing.DrawingSheet sheet = parent as OblaLio.Drawing.DrawingSheet;
            if (sheet != null)
            {
                // A drawing sheet is itself the container.
                return sheet;
            }

            // Any other kind of parent yields null.
            return null;
        }

        public IDesignCurve Create(IAnnotationSite parent, OblaLio.Api.V4.Geometry.ITrimmedCurve shape)
        {
            Argument.ObjectIsNotNull("parent", parent);
            // Follows the same pattern as the part overload: the shape is mapped by
            // parent.TransformToMaster, created on parent.Master, and returned as the occurrence
            // under parent.
            return Create(parent.Master, OblaLio.Api.V4.Geometry.TrimmedCurveHelper.TransformTrimmedCurve(shape, parent.TransformToMaster)).GetOccurrence((IDocObject)parent);
        }
    }
}
