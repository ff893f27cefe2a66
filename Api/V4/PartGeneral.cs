using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Api.V4.Geometry;
using CoordinateSystemGeneral = OblaLio.Api.V261.CoordinateSystemGeneral;
using DesignBodyGeneral = OblaLio.Api.V261.DesignBodyGeneral;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A part master.
    /// </summary>
    /// <remarks>
    /// Parts are master data containers that can hold components, design
    /// bodies, design faces, planes, and attributes.  The part can be
    /// reused via Instances.
    /// </remarks>
    internal class PartGeneral : DocObjectGeneral, IPart, IDesignCurveSite, IDocObject, IDeletable
    {
        internal PartGeneral(OblaLio.IPart subject)
            : base(subject)
        {
        }

        internal new OblaLio.IPart RawSubject
        {
            // This returns the base subject without the Unwrap check that Subject goes through.
            get { return (OblaLio.IPart) base.RawSubject; }
        }

        private OblaLio.IPart Subject
        {
            get { return Unwrap("this", this); }
        }

        internal static IPart Wrap(OblaLio.IPart subject)
        {
            return (IPart) DocObjectGeneral.Wrap(subject);
        }

        internal static new ICollection<IPart> Wrap(
            ICollection<OblaLio.IPart> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static new IList<IPart> Wrap(
            IList<OblaLio.IPart> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal static new OblaLio.IPart Unwrap(
            string argName, IPart wrapper)
        {
            return (OblaLio.IPart) DocObjectGeneral.Unwrap(argName, wrapper);
        }

        internal static new ICollection<OblaLio.IPart> Unwrap(
            string argName, ICollection<IPart> wrappers)
        {
            return CollectionHelper.ConvertAll(
                wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static new IList<OblaLio.IPart> Unwrap(
            string argName, IList<IPart> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Gets a moniker for this part master.
        /// </summary>
        /// <value>A moniker for this part master.</value>
        /// <remarks>
        /// A moniker can be used to restore access to this part master across
        /// sessions.
        /// </remarks>
        public Moniker<IPart> Moniker
        {
            get { return OblaLio.Api.V4.Moniker<IPart>.GetMoniker(Subject); }
        }

        /// <summary>
        /// Gets the original master data on which this data depends.
        /// </summary>
        /// <value>
        /// The original master data on which this data depends, or null if this
        /// master is not dependent.
        /// </value>
        /// <remarks>
        /// Because this master is a part, there is no original master.
        /// </remarks>
        public new IPart Original
        {
            // The documentation says a part has no original, so this is expected to return null.
            get { return (IPart) base.Original; }
        }

        /// <summary>
        /// Gets the master object on which to base master operations for this part.
        /// </summary>
        /// <value>The part of this master.</value>
        public new Part Master
        {
            // The cast holds only if the base master of a part is a Part.
            get { return (Part) base.Master; }
        }

        /// <summary>
        /// Gets the exact instance of this part as seen a particular
        /// instance context.
        /// </summary>
        /// <param name="instancePath">The instance context in which this part's
        /// exact instance is sought.</param>
        /// <returns>The exact instance of this part as seen in the given instance
        /// context.</returns>
        /// <remarks>
        /// Instances are immutable. If this part's master lies in the content of
        /// one or more instances, its exact instance depends on the instance context
        /// in which it is viewed. A part's exact instance is an occurrence of the
        /// part. A part that has no instances is its own master and its exact
        /// instance will also be itself. For each master of this part, there is one
        /// exact instance in a given instance context.
        ///
        /// Causes a synchronization operation.
        /// </remarks>
        public new IPart GetOccurrence(IList<Instance> instancePath)
        {
            return (IPart) base.GetOccurrence(instancePath);
        }

        /// <summary>
        /// Gets the exact instance of this part as seen in the instance
        /// context of an instance.
        /// </summary>
        /// <param name="instance">The instance defining the instance context
        /// in which this part's exact instance is sought.</param>
        /// <returns>The exact instance of this part as seen in the given instance
        /// context.</returns>
        /// <remarks>
        /// Instances are immutable. If this part's master lies in the content of
        /// one or more instances, its exact instance depends on the instance context
        /// in which it is viewed. A part's exact instance is an occurrence of the
        /// part. A part that has no instances is its own master and its exact
        /// instance will also be itself. For each master of this part, there is one
        /// exact instance in a given instance context.
        ///
        /// Causes a synchronization operation.
        /// </remarks>
        public new IPart GetOccurrence(Instance instance)
        {
            return (IPart)base.GetOccurrence(instance);
        }

        /// <summary>
        /// Gets the exact instance of this part as seen in the context of
        /// another instance occurrence.
        /// </summary>
        /// <param name="companionOcc">The companion instance occurrence
        /// defining the instance context in which this part's exact
        /// instance is sought.</param>
        /// <returns>The exact instance of this part as seen in the given instance
        /// context.</returns>
        /// <remarks>
        /// Instances are immutable. If this part's master lies in the content of
        /// one or more instances, its exact instance depends on the instance context
        /// in which it is viewed. A part's exact instance is an occurrence of the
        /// part. A part that has no instances is its own master and its exact
        /// instance will also be itself. For each master of this part, there is one
        /// exact instance in a given instance context.
        ///
        /// Causes a synchronization operation.
        /// </remarks>
        public new IPart GetOccurrence(
            IDocObject companionOcc)
        {
            return (IPart) base.GetOccurrence(companionOcc);
        }

        /// <summary>
        /// Gets the parent of this part.
        /// </summary>
        /// <value>The parent of this instance, or a null reference if this master
        /// is not an instance.</value>
        /// <remarks>Causes a synchronization operation.</remarks>
        public new IInstance Parent
        {
            get { return (IInstance) base.Parent; }
        }

        /// <summary>
        /// Gets a collection of the components of this part.
        /// </summary>
        /// <value>A collection of components.</value>
        /// <remarks>
        /// The components are unordered.  Causes a synchronization operation.
        /// </remarks>
        public ICollection<IComponent> Components
        {
            get
            {
                return RemoteObject.Result(Access.Read, UseThread.Any,
                    () => ComponentGeneral.Wrap(Subject.Components));
            }
        }

        /// <summary>
        /// Gets a collection of the design bodies of this part.
        /// </summary>
        /// <value>A collection of design bodies.</value>
        /// <remarks>
        /// The design bodies are unordered.  Causes a synchronization operation.
        /// </remarks>
        public ICollection<IDesignBody> DesignBodies
        {
            get
            {
                return RemoteObject.Result(Access.Read, UseThread.Any,
                    () => DesignBodyGeneral.Wrap(Subject.Bodies));
            }
        }

        /// <summary>
        /// Gets a collection of the datum planes of this part.
        /// </summary>
        /// <value>A collection of datum planes.</value>
        /// <remarks>
        /// The datum planes are unordered.  Causes a synchronization operation.
        /// </remarks>
        public ICollection<IDatumPlane> DatumPlanes
        {
            get
            {
                return RemoteObject.Result(Access.Read, UseThread.Any,
                    () => DatumPlaneGeneral.Wrap(Subject.Datums));
            }
        }

        /// <summary>
        /// Gets a collection of the coordinate system of this part.
        /// </summary>
        /// <value>A collection of coordinate systems.</value>
        /// <remarks>
        /// The coordinate are unordered.  Causes a synchronization operation.
        /// </remarks>
        public ICollection<ICoordinateSystem> CoordinateSystems
        {
            get
            {
                return RemoteObject.Result(Access.Read, UseThread.Any,
                    () => CoordinateSystemGeneral.Wrap(PartHelper.GetCoordinateSystems(Subject)));
            }
        }

        /// <summary>
        /// Tries to get the sheet metal properties of the part.
        /// </summary>
        /// <param name="thickness">The thickness of the sheet.</param>
        /// <param name="innerRadius">The inner radius of bends in the sheet.</param>
        /// <param name="kFactor">The k-factor of the sheet.</param>
        /// <returns>True if the part has sheet metal properties and they were successfully
        /// retrieved or false if the part has no sheet metal properties set.</returns>
        public bool TryGetSheetMetalProperties(out double thickness,
            out double innerRadius, out double kFactor)
        {
            // Lambdas cannot capture out parameters, so the values go through locals and are
            // copied out once the remote call returns.
            double localThickness = 0.0;
            double localInnerRadius = 0.0;
            double localKFactor = 0.0;
            bool ret = RemoteObject.Result(Access.Read, UseThread.Any,
                () => PartHelper.TryGetSheetMetalProperties(
                    Subject, out localThickness,
                    out localInnerRadius, out localKFactor));
            // When the result is false, the outputs hold whatever the helper left in them, which
            // start at zero.
            thickness = localThickness;
            innerRadius = localInnerRadius;
            kFactor = localKFactor;
            return ret;
        }

        /// <summary>
        /// Sets the sheet metal properties of the part.
        /// </summary>
        /// <param name="thickness">The new thickness of the material used in the part.</param>
        /// <param name="innerRadius">The new inner radius of bend features in the
        /// sheet metal in this part.</param>
        /// <param name="kFactor">The new k-factor of the sheet metal in this part.</param>
        public void SetSheetMetalProperties(double? thickness,
            double? innerRadius, double? kFactor)
        {
            RemoteObject.Execute(Access.Write, UseThread.Any,
                () => PartHelper.SetSheetMetalProperties(Subject,
                thickness, innerRadius, kFactor));
        }

        /// <summary>
        /// Gets the design curves of this design face that lie in the given plane.
        /// </summary>
        /// <param name="plane">The plane in which to look for curves on the face, in
        /// the part's local axis space.</param>
        /// <returns>The collection of component edges that lie in the given plane.</returns>
        public ICollection<IDesignCurve> GetDesignCurvesInPlane(
            Plane plane)
        {
            return RemoteObject.Result(Access.Read, UseThread.Any,
                () => DesignCurveGeneral.Wrap(DesignCurveHelper.GetSketchCurvesInPlane(
                    Subject, Plane.Unwrap("plane", plane))));
        }

        /// <summary>
        /// Deletes this part from master data.
        /// </summary>
        /// <remarks>Causes a synchronization operation.</remarks>
        public void Delete()
        {
            // Deletion goes to the master part, so deleting through any occurrence removes the
            // master data.
            Master.Delete();
        }

        IDesignCurveSiteMaster IDesignCurveSite.Master
        {
            // The explicit interface hands out the same master as the public Master property.
            get { return Master; }
        }

        /// <summary>
        /// Gets the design curves in this part.
        /// </summary>
        /// <value>The design edges that lie in this part's local axis space.</value>
        public ICollection<IDesignCurve> DesignCurves
        {
            get
            {
                return RemoteObject.Result(Access.Read, UseThread.Any,
                    () => DesignCurveGeneral.Wrap(DesignCurveHelper.GetSketchCurves(Subject)));
            }
        }

        /// <summary>
        /// This registers the general part wrapper for subjects of type OblaLio.IPart.
        /// </summary>
        [Extension(typeof(OblaLio.IPart))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new PartGeneral((OblaLio.IPart) subject);
            }
        }
    }
}
