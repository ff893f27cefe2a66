/*
 * Exposes a part's coordinate system to API callers by wrapping an internal coordinate-system
 * object and routing every read or change through RemoteObject.Result or RemoteObject.Execute with
 * the matching read or write access. Wrapping and unwrapping go through DocObject, so the Creator
 * class is what turns an internal object into a CoordinateSystem wrapper. Creation is handled by
 * CoordinateSystemSingleCall, which checks arguments first, then builds the object on the master
 * part. For an occurrence parent, it maps the frame into master space and returns the matching
 * occurrence. Axes, visibility, layer, name and shape are all read from, or written to, the
 * wrapped subject.
 */
using System;
using System.Collections.Generic;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;
using OblaLio.Collections;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A right-handed, Cartesian coordinate system.
    /// </summary>
    /// <topicKey>gr;cs</topicKey>
    /// <topicName>Coordinate System</topicName>
    /// <group>415</group>
    public class CoordinateSystem : DocObject, ICoordinateSystem, IHasLayer, IWrapper_IHasLayer
    {
        /// <summary>
        /// Built only through Creator, so callers get wrappers via Wrap rather than constructing
        /// them directly.
        /// </summary>
        internal CoordinateSystem(global::OblaLio.ICoordinateSystem subject)
            : base(subject) { }

        /// <summary>
        /// Resolves the wrapped internal object through the static Unwrap, which casts the
        /// DocObject subject to the coordinate-system interface.
        /// </summary>
        private global::OblaLio.ICoordinateSystem Subject
        {
            get { return Unwrap("this", this); }
        }

        /// <summary>
        /// Hides DocObject.Wrap to return the typed wrapper; the cast succeeds only when the
        /// subject maps to this class through Creator.
        /// </summary>
        internal static new CoordinateSystem Wrap(global::OblaLio.ICoordinateSystem subject)
        {
            return (CoordinateSystem)DocObject.Wrap(subject);
        }

        internal static new ICollection<CoordinateSystem> Wrap(ICollection<global::OblaLio.ICoordinateSystem> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static new IList<CoordinateSystem> Wrap(IList<global::OblaLio.ICoordinateSystem> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static global::OblaLio.ICoordinateSystem Unwrap(string argName, CoordinateSystem wrapper)
        {
            // Casting the wrapper to DocObject makes this call the base Unwrap rather than this
            // overload, which would otherwise call itself endlessly.
            return (global::OblaLio.ICoordinateSystem)Unwrap(argName, (DocObject)wrapper);
        }

        internal static ICollection<global::OblaLio.ICoordinateSystem> Unwrap(string argName, ICollection<CoordinateSystem> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers, delegate(CoordinateSystem wrapper) { return Unwrap(argName, wrapper); });
        }

        internal static IList<global::OblaLio.ICoordinateSystem> Unwrap(string argName, IList<CoordinateSystem> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate(CoordinateSystem wrapper) { return Unwrap(argName, wrapper); });
        }

        /// <summary>
        /// Hides the base moniker with one typed to CoordinateSystem, so resolving it later yields
        /// this class without a cast.
        /// </summary>
        public new Moniker<CoordinateSystem> Moniker
        {
            get { return Moniker<CoordinateSystem>.GetMoniker(Subject); }
        }

        Moniker<ICoordinateSystem> ICoordinateSystem.Moniker
        {
            get { return Moniker<ICoordinateSystem>.GetMoniker(Subject); }
        }

        /// <summary>
        /// The wrapper is its own master, and Original below returns null, so interface callers see
        /// it as a master rather than an occurrence.
        /// </summary>
        CoordinateSystem ICoordinateSystem.Master
        {
            get { return this; }
        }

        ICoordinateSystem ICoordinateSystem.Original
        {
            get { return null; }
        }

        /// <summary>
        /// These three overloads forward to DocObject.GetOccurrence and only narrow the result to
        /// ICoordinateSystem.
        /// </summary>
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

        private static CoordinateSystemSingleCall SingleCall
        {
            get { return new CoordinateSystemSingleCall(); }
        }

        public static CoordinateSystem Create(Part parent, string name, Frame frame)
        {
            return SingleCall.Create(parent, name, frame);
        }

        /// <summary>
        /// Accepts either a master part or an occurrence; the single-call helper converts the frame
        /// and returns an occurrence under that parent.
        /// </summary>
        public static ICoordinateSystem Create(IPart parent, string name, Frame frame)
        {
            return SingleCall.Create(parent, name, frame);
        }

        public new Part Parent
        {
            // The cast assumes the base parent is always a Part; a coordinate system is created
            // only under a Part in this file.
            get { return (Part)base.Parent; }
        }

        IPart ICoordinateSystem.Parent
        {
            get { return Parent; }
        }

        /// <summary>
        /// Each read wraps the current axis children afresh, so the result is a snapshot and is not
        /// updated by later edits.
        /// </summary>
        public ICollection<CoordinateAxis> Axes
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate { return CoordinateAxis.Wrap(Subject.GetChildren<global::OblaLio.ICoordinateSystemAxis>()); });
            }
        }

        ICollection<ICoordinateAxis> ICoordinateSystem.Axes
        {
            get
            {
                // Same children as Axes, but wrapped through CoordinateAxisGeneral so they satisfy
                // the interface type.
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                    delegate { return CoordinateAxisGeneral.Wrap(Subject.GetChildren<global::OblaLio.ICoordinateSystemAxis>()); });
            }
        }

        /// <summary>
        /// Scans the axis children in order and returns the first whose axis id maps to the
        /// requested type; if none matches, it returns null rather than throwing.
        /// </summary>
        public CoordinateAxis GetAxis(AxisType axisType)
        {
            return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                delegate
                {
                    foreach (global::OblaLio.ICoordinateSystemAxis axis in Subject.GetChildren<global::OblaLio.ICoordinateSystemAxis>())
                    {
                        if (CoordinateAxis.GetAxisType(axis.AxisId) == axisType) return CoordinateAxis.Wrap(axis);
                    }
                    return null;
                });
        }

        ICoordinateAxis ICoordinateSystem.GetAxis(AxisType axisType)
        {
            return GetAxis(axisType);
        }

        /// <summary>
        /// Runs with write access because it changes the subject's geometry in place.
        /// </summary>
        public void Transform(Matrix trans)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                delegate { Subject.Transform(Matrix.Unwrap("trans", trans)); });
        }

        /// <summary>
        /// The coordinate system's layer.
        /// </summary>
        /// <remarks>
        /// If assigned a value, the <see cref="IDocObject"/>'s layer is set to the specified layer. If assigned
        /// <see langword="null"/>, the <see cref="IDocObject"/>'s layer is not specified, meaning its layer
        /// is inherited from its parent. This is the case for new objects, which have a default layer of
        /// <see langword="null"/>. Note that if these semantics are not desired, you can use the 
        /// <see cref="ExtendedLayerDictionary"/> to specify explicit layer overrides. If called on an occurrence of
        /// a part, this property gets or sets the layer for that occurrence alone; to set or get the layer for
        /// all occurrences of the part, call this method on the master part.
        /// </remarks>
        public Layer Layer
        {
            // Layer rules, including null meaning inherited from the parent, are carried out by
            // LayerHelper; this property only supplies the access mode.
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return LayerHelper.GetLayer(this); }); }
            set { RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate { LayerHelper.SetLayer(this, value); }); }
        }

        IHasLayer IHasVisibility.Master
        {
            get { return this; }
        }

        /// <summary>
        /// A null result is possible because the return type is bool?; VisibilityHelper decides the
        /// value for the given appearance context.
        /// </summary>
        public bool? IsVisible(IAppearanceContext context)
        {
            return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return VisibilityHelper.GetVisible(this, context); });
        }

        public void SetVisible(IAppearanceContext context, bool? visible)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate { VisibilityHelper.SetVisible(this, context, visible); });
        }

        /// <summary>
        /// The <see cref="string"/> instance representing the name of the <see cref="IHasName"/>.
        /// </summary>
        /// <exception cref="ArgumentInvalidException">Setting this property to <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Setting this property to an empty or untrimmable string.</exception>
        /// <exception cref="ArgumentException">Setting this property to a string containing control characters.</exception>
        public string Name
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return NameHelper.GetName(this); }); }
            set { RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate { NameHelper.SetName(this, value); }); }
        }

        /// <summary>
        /// Lets the shared layer and visibility helpers reach the internal object without knowing
        /// this wrapper type.
        /// </summary>
        global::OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get { return Subject; }
        }

        public Frame Frame
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return Frame.Wrap(Subject.Frame); }); }
        }

        /// <summary>
        /// Gets the shape of the coordinate system: its origin, as a curve of no length.
        /// </summary>
        public OblaLio.Api.V261.Geometry.ICurveShape<OblaLio.Api.V261.Geometry.PointCurve> Shape
        {
            get
            {
                // The origin is read and wrapped as a point curve before the read call, and only
                // the shape construction runs inside it.
                OblaLio.Api.V261.Geometry.PointCurve pointCurve = OblaLio.Api.V261.Geometry.PointCurve.Wrap(new OblaLio.Geometry.PointGeometryCurve(Subject.Origin));
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate { return new OblaLio.Api.V261.Geometry.CurveShape<OblaLio.Api.V261.Geometry.PointCurve>(pointCurve, false); });
            }
        }

        OblaLio.Api.V261.Geometry.ICurveShape OblaLio.Api.V261.Geometry.IHasCurveShape.Shape
        {
            get { return Shape; }
        }

        OblaLio.Api.V10.Geometry.IShape OblaLio.Api.V261.IHasShape.Shape
        {
            get { return Shape; }
        }

        /// <summary>
        /// The attribute ties this creator to the internal coordinate-system type, so wrapping that
        /// type produces a CoordinateSystem.
        /// </summary>
        [Extension(typeof(global::OblaLio.CoordinateSystem))]
        internal class Creator : WrapperCreator<global::OblaLio.IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(global::OblaLio.IEvaluation subject)
            {
                // The cast requires the evaluation to implement the coordinate-system interface;
                // any other subject throws InvalidCastException.
                return new CoordinateSystem((global::OblaLio.ICoordinateSystem)subject);
            }
        }
    }

    internal class CoordinateSystemSingleCall : RemoteObject
    {
        /// <summary>
        /// Argument checks run before the write call, so a null parent or an empty or untrimmable
        /// name fails before any write access is taken.
        /// </summary>
        public CoordinateSystem Create(Part parent, string name, Frame frame)
        {
            Argument.ObjectIsNotNull("parent", parent);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return RemoteObject.Result(Access.Write, UseThread.Any, delegate
            {
                // The frame is unwrapped inside the delegate, so conversion and creation happen
                // together under the same write access.
                global::OblaLio.ICoordinateSystem coordinateSystem = global::OblaLio.CoordinateSystem.Create(Part.Unwrap("parent", parent), Frame.Unwrap("frame", frame), name);
                return CoordinateSystem.Wrap(coordinateSystem);
            });
        }

        /// <summary>
        /// Only the parent is checked here; the name checks happen in the Part overload this method
        /// calls.
        /// </summary>
        public ICoordinateSystem Create(IPart parent, string name, Frame frame)
        {
            Argument.ObjectIsNotNull("parent", parent);
            // The frame is given in the parent occurrence's space, so TransformToMaster maps it
            // into master space before creation. For example, if TransformToMaster translates by
            // (-10,0,0), a frame at (10,0,0) lands at the master's origin. The result is then
            // looked up as an occurrence under the original parent.
            return Create(parent.Master, name, parent.TransformToMaster * frame).GetOccurrence(parent);
        }
    }
}
