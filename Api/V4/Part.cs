using System;
using System.Collections.Generic;
using Converter = System.Converter<OblaLio.IPart, OblaLio.Api.V4.Part>;
using InverseConverter = System.Converter<OblaLio.Api.V4.Part, OblaLio.IPart>;
using System.Diagnostics.CodeAnalysis;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;
using CoordinateSystemGeneral = OblaLio.Api.V261.CoordinateSystemGeneral;
using DesignBodyGeneral = OblaLio.Api.V261.DesignBodyGeneral;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Represents a Part, which is a singleton object containing all geometric design information.
    /// </summary>
    /// <remarks>
    /// A Part can belong to a <see cref="Document"/> as a master, or be linked to a document via an
    /// <see cref="IInstance"/>.
    /// </remarks>
    public class Part : DocObject, IPart, IHasName, IHasMaterial, IDesignCurveSiteMaster, IDesignCurveSite, IDocObject, IDeletable
    {
        /// <summary>
        /// Only the nested Creator and the static Wrap methods build this wrapper, so its subject
        /// is always an IPart.
        /// </summary>
        internal Part(OblaLio.IPart subject)
            : base(subject)
        { }

        /// <summary>
        /// Goes through Unwrap on each access instead of caching the subject. "this" is the
        /// argument name passed to Unwrap.
        /// </summary>
        private OblaLio.IPart Subject
        {
            get { return Unwrap("this", this); }
        }

        #region Wrapping

        /// <summary>
        /// Hides the base Wrap so callers get a typed Part. The cast holds because Creator below
        /// builds a Part for every part subject.
        /// </summary>
        internal new static Part Wrap(OblaLio.IPart subject)
        {
            return (Part)DocObject.Wrap(subject);
        }

        internal new static ICollection<Part> Wrap(ICollection<OblaLio.IPart> subjects)
        {
            // Converter is the alias at the top of the file. It binds to the single-item Wrap
            // overload, so each element is wrapped the same way as a lone part.
            return CollectionHelper.ConvertAll(subjects, new Converter(Wrap));
        }

        internal new static IList<Part> Wrap(IList<OblaLio.IPart> subjects)
        {
            return ListHelper.ConvertAll(subjects, new Converter(Wrap));
        }

        /// <summary>
        /// The cast to DocObject selects the base Unwrap; without it the call would resolve to this
        /// overload and recurse.
        /// </summary>
        internal new static OblaLio.IPart Unwrap(string argName, Part wrapper)
        {
            return (OblaLio.IPart)DocObject.Unwrap(argName, (DocObject)wrapper);
        }

        internal new static ICollection<OblaLio.IPart> Unwrap(string argName, ICollection<Part> wrappers)
        {
            // argName is captured by the delegate, so every element reports the same argument
            // name.
            return CollectionHelper.ConvertAll(wrappers, delegate(Part wrapper) { return Unwrap(argName, wrapper); });
        }

        internal new static IList<OblaLio.IPart> Unwrap(string argName, IList<Part> wrappers)
        {
            return ListHelper.ConvertAll(wrappers, delegate(Part wrapper) { return Unwrap(argName, wrapper); });
        }

        #endregion

        /// <summary>
        /// Gets the <see cref="Api.V4.Moniker{Part}" /> that uniquely and persistently identifies this part.
        /// </summary>
        /// <value>The moniker.</value>
        public Moniker<Part> Moniker
        {
            get { return Moniker<Part>.GetMoniker(Subject); }
        }

        /// <summary>
        /// Gets the moniker that uniquely and persistently identifies this part.
        /// </summary>
        Moniker<IPart> IPart.Moniker
        {
            get { return Moniker<IPart>.GetMoniker(Subject); }
        }

        /// <summary>
        /// This wrapper always stands for the master, so it is its own Master and has no Original.
        /// </summary>
        Part IPart.Master
        {
            get { return this; }
        }

        IPart IPart.Original
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the occurrence with the specified instance path.
        /// </summary>
        /// <param name="instancePath">The instance path.</param>
        /// <returns>The occurrence.</returns>
        public new IPart GetOccurrence(IList<Instance> instancePath)
        {
            // All three overloads only narrow the base result to IPart; the base decides which
            // occurrence is returned.
            return (IPart)base.GetOccurrence(instancePath);
        }

        /// <summary>
        /// Get the occurrence corresponding to this part in the specified instance path.
        /// </summary>
        /// <param name="instance">The instance path.</param>
        /// <returns>The occurrence.</returns>
        public new IPart GetOccurrence(Instance instance)
        {
            return (IPart)base.GetOccurrence(instance);
        }

        /// <summary>
        /// Gets an occurrence for this master corresponding to the instance path 
        /// of the given occurrence.
        /// </summary>
        /// <param name="companionOcc">A companion occurrence.</param>
        /// <returns>The occurrence.</returns>
        public new IPart GetOccurrence(IDocObject companionOcc)
        {
            return (IPart)base.GetOccurrence(companionOcc);
        }

        /// <summary>
        /// A new PartSingleCall on every access. It holds no state between calls.
        /// </summary>
        private static PartSingleCall SingleCall
        {
            get { return new PartSingleCall(); }
        }

        /// <summary>
        /// Creates a part in the document with the given name.
        /// </summary>
        /// <param name="companion">The part in the design tree where the part will be created.</param>
        /// <param name="name">The name of the new part.</param>
        /// <returns>The new part.</returns>
        public static Part Create(Part companion, string name)
        {
            // The factories delegate to PartSingleCall, which checks the arguments before entering
            // the remote call.
            return SingleCall.Create(companion, name);
        }

        /// <summary>
        /// Creates a part in the occurrence with the given name.
        /// </summary>
        /// <param name="companion">The part in the design tree where the part will be created.</param>
        /// <param name="name">The name of the new part.</param>
        /// <returns>The new part.</returns>
        public static IPart Create(IPart companion, string name)
        {
            return SingleCall.Create(companion, name);
        }

        /// <summary>
        /// Imports a par file.
        /// </summary>
        /// <param name="pathName">The file path.</param>
        /// <returns>The imported <see cref="Part" />.</returns>
        public static Part Import(string pathName)
        {
            return SingleCall.Import(pathName);
        }

        /// <summary>
        /// Gets the parent <see cref="IInstance"/>.
        /// </summary>
        /// <value>The parent <see cref="IInstance"/>.</value>
        public new IInstance Parent
        {
            get { return (IInstance)base.Parent; }
        }

        /// <summary>
        /// Gets the components which make up this <see cref="Part"/>.
        /// </summary>
        /// <value>The components.</value>
        public ICollection<Component> Components
        {
            get
            {
                // Reads use Access.Read with UseThread.Any, so they may run off the main thread.
                // The collection is wrapped again on every get.
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return Component.Wrap(Subject.Components);
                    });
            }
        }

        /// <summary>
        /// Gets the components which make up this <see cref="IPart"/>.
        /// </summary>
        /// <value>The components.</value>
        ICollection<IComponent> IPart.Components
        {
            // The explicit IPart version wraps the same Subject.Components with ComponentGeneral,
            // for callers holding the part as IPart.
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return ComponentGeneral.Wrap(Subject.Components);
                    });
            }
        }

        /// <summary>
        /// Gets the design bodies which belong to this <see cref="Part"/>.
        /// For rules regarding ordering, see <see cref="Document.MainPart"/>.
        /// </summary>
        /// <value>The design bodies.</value>
        public ICollection<DesignBody> DesignBodies
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return DesignBody.Wrap(Subject.Bodies);
                    });
            }
        }

        /// <summary>
        /// Gets whether this <see cref="Part"/> holds no design bodies and no components.
        /// </summary>
        /// <value><c>true</c> if the part has nothing to export; otherwise, <c>false</c>.</value>
        public bool IsEmpty
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return Subject.Bodies.Count == 0 && Subject.Components.Count == 0;
                    });
            }
        }

        /// <summary>
        /// Gets the design bodies which belong to this <see cref="IPart"/>.
        /// </summary>
        /// <value>The design bodies.</value>
        ICollection<IDesignBody> IPart.DesignBodies
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return DesignBodyGeneral.Wrap(Subject.Bodies);
                    });
            }
        }

        /// <summary>
        /// Gets the datum planes which belong to this <see cref="Part"/>.
        /// </summary>
        /// <value>The datum planes.</value>
        public ICollection<DatumPlane> DatumPlanes
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return DatumPlane.Wrap(Subject.Datums);
                    });
            }
        }

        /// <summary>
        /// Gets the datum planes which belong to this <see cref="IPart"/>.
        /// </summary>
        /// <value>The datum planes.</value>
        ICollection<IDatumPlane> IPart.DatumPlanes
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return DatumPlaneGeneral.Wrap(Subject.Datums);
                    });
            }
        }

        /// <summary>
        /// Gets the coordinate systems which belong to this <see cref="Part"/>.
        /// </summary>
        /// <value>The coordinate systems.</value>
        public ICollection<CoordinateSystem> CoordinateSystems
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        // GetCoordinateSystems is the PartHelper extension, which leaves out
                        // coordinate systems whose master is implicit.
                        return CoordinateSystem.Wrap(Subject.GetCoordinateSystems());
                    });
            }
        }

        /// <summary>
        /// Gets the coordinate systems which belong to this <see cref="Part"/>.
        /// </summary>
        /// <value>The coordinate systems.</value>
        ICollection<ICoordinateSystem> IPart.CoordinateSystems
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return CoordinateSystemGeneral.Wrap(Subject.GetCoordinateSystems());
                    });
            }
        }

        /// <summary>
        /// Tries to get sheet metal properties.
        /// </summary>
        /// <param name="thickness">The thickness.  If the part is not a sheet metal part, this will be 0</param>
        /// <param name="innerRadius">The inner radius.  If the part is not a sheet metal part, this will be 0.</param>
        /// <param name="kFactor">The k factor.  If the part is not a sheet metal part, this will be 0.</param>
        /// <returns>Whether the part is a sheet metal part.</returns>
        public bool TryGetSheetMetalProperties(out double thickness, out double innerRadius, out double kFactor)
        {
            // Out parameters cannot be used inside an anonymous method. The delegate fills these
            // locals instead, and they are copied out after the call.
            double localThickness = 0;
            double localInnerRadius = 0;
            double localKFactor = 0;
            bool result =
            RemoteObject.Result(
                RemoteObject.Access.Read,
                RemoteObject.UseThread.Any,
                delegate()
                {
                    return PartHelper.TryGetSheetMetalProperties(
                        Subject,
                        out localThickness,
                        out localInnerRadius,
                        out localKFactor);
                });
            // The copy happens only after Result returns. If the remote call throws, the exception
            // propagates and the out values are never used.
            thickness = localThickness;
            innerRadius = localInnerRadius;
            kFactor = localKFactor;
            return result;
        }

        /// <summary>
        /// Sets the sheet metal properties.
        /// </summary>
        /// <param name="thickness">The thickness.</param>
        /// <param name="innerRadius">The inner radius.</param>
        /// <param name="kFactor">The k factor.</param>
        /// <exception cref="ArgumentException">If a given value is out of range.</exception>
        /// <exception cref="InvalidOperationException">If the part is not a sheet metal part.</exception>
        public void SetSheetMetalProperties(double? thickness, double? innerRadius, double? kFactor)
        {
            // Unlike the Material and Name setters, this uses UseThread.Main. The helper runs a
            // session command against the active interaction window.
            RemoteObject.Execute(
                RemoteObject.Access.Write,
                RemoteObject.UseThread.Main,
                delegate
                {
                    // A null argument skips that value's range check in PartHelper and is passed
                    // on as null.
                    PartHelper.SetSheetMetalProperties(Subject, thickness, innerRadius, kFactor);
                });
        }

        /// <summary>
        /// Gets the design curves belonging directly to this part that lie in the given plane.
        /// </summary>
        /// <param name="plane">The plane.</param>
        /// <returns>The set of design curves.</returns>
        public ICollection<DesignCurve> GetDesignCurvesInPlane(Plane plane)
        {
            return
            RemoteObject.Result(
                RemoteObject.Access.Read,
                RemoteObject.UseThread.Any,
                delegate()
                {
                    // plane is unwrapped inside the delegate, so an invalid plane fails within the
                    // remote call under the name "plane".
                    return DesignCurve.Wrap(
                        DesignCurveHelper.GetSketchCurvesInPlane(Subject, Plane.Unwrap("plane", plane)));
                });
        }

        /// <summary>
        /// Gets the design curves belonging directly to this part that lie in the given plane.
        /// </summary>
        /// <param name="plane">The plane.</param>
        /// <returns>The set of design curves.</returns>
        ICollection<IDesignCurve> IPart.GetDesignCurvesInPlane(Plane plane)
        {
            return
            RemoteObject.Result(
                RemoteObject.Access.Read,
                RemoteObject.UseThread.Any,
                delegate()
                {
                    return DesignCurveGeneral.Wrap(
                        DesignCurveHelper.GetSketchCurvesInPlane(Subject, Plane.Unwrap("plane", plane)));
                });
        }

        /// <summary>
        /// Gets the <see cref="Material"/> associated with the part.
        /// </summary>
        /// <value>The <see cref="Material"/>.</value>
        public Material Material
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return OblaLio.Api.V4.Material.Wrap(((OblaLio.IHasMaterial)Subject).OverrideMaterial);
                    });
            }
            set
            {
                RemoteObject.Execute(
                    RemoteObject.Access.Write,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        OblaLio.IPart docObj = Subject;
                        OblaLio.IMaterial material = OblaLio.Api.V4.Material.Unwrap("value", value);

                        // A null value clears the override without the context check. A non-null
                        // material must share the part's evaluation context; otherwise the
                        // override is left unchanged and ArgumentException is thrown.
                        if (material != null && ((IEvaluation)material).Context != ((IEvaluation)docObj).Context)
                            throw new ArgumentException(
                                "The material does belong to the correct document.");

                        ((OblaLio.IHasMaterial)Subject).OverrideMaterial = material;
                    });
            }
        }

        /// <summary>
        /// Gets the name of the associated object in the application.
        /// </summary>
        /// <value>The name of the associated object in the application.</value>
        public string Name
        {
            get
            {
                return RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        // NameHelper receives the wrapper itself, not Subject, for both get and
                        // set.
                        return NameHelper.GetName(this);
                    });
            }
            set
            {
                RemoteObject.Execute(
                    RemoteObject.Access.Write,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        NameHelper.SetName(this, value);
                    });
            }
        }

        /// <summary>
        /// Deletes this object and invalidates the wrapper.  This also deletes any associated objects held in the wrapper,
        /// as well child objects.
        /// </summary>
        public new void Delete()
        {
            // Checked before base.Delete, so the document's main part is never deleted through
            // this method.
            if (this == Document.MainPart)
                throw new InvalidOperationException("The main part cannot be deleted.");
            base.Delete();
        }

        /// <summary>
        /// Gets the set of design curves belonging directly to this part.
        /// </summary>
        /// <value>The set of design curves.</value>
        public ICollection<DesignCurve> DesignCurves
        {
            get
            {
                return
                RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return DesignCurve.Wrap(DesignCurveHelper.GetSketchCurves(Subject));
                    });
            }
        }

        /// <summary>
        /// Gets the <see cref="IDesignCurveSiteMaster"/> that this object is a master for.
        /// </summary>
        /// <value>The master.</value>
        public IDesignCurveSiteMaster Master
        {
            // The part is also its own design-curve site master.
            get { return this; }
        }

        /// <summary>
        /// Gets the set of design curves belonging directly to this part.
        /// </summary>
        /// <value>The set of design curves.</value>
        ICollection<IDesignCurve> IDesignCurveSite.DesignCurves
        {
            get
            {
                return
                RemoteObject.Result(
                    RemoteObject.Access.Read,
                    RemoteObject.UseThread.Any,
                    delegate()
                    {
                        return DesignCurveGeneral.Wrap(DesignCurveHelper.GetSketchCurves(Subject));
                    });
            }
        }

        /// <summary>
        /// Extension ties this creator to OblaLio.Part subjects. CreateWrapper casts to IPart, so
        /// it must only receive part subjects.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [Extension(typeof(OblaLio.Part))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new Part((OblaLio.IPart)subject);
            }
        }
    }
}
