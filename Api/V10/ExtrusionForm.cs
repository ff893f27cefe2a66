using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SC = OblaLio.Api.V10;
using OblaLio.Api.V10.Geometry;
using OblaLio.Commands.SheetMetal;
using OblaLio.Geometry;
using OblaLio.UserInterface;
using OblaLio.Collections;
using OblaLio.SheetMetal;
using CurvePurposeDictionary = System.Collections.Generic.Dictionary<OblaLio.Geometry.ITrimmedCurve, global::OblaLio.Commands.SheetMetal.EmbossSheetMetalCommand.TrimmedCurveType>;
using ITrimmedCurve = OblaLio.Api.V4.Geometry.ITrimmedCurve;

namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    internal class ExtrusionFormGeneral : SheetMetalFormGeneral, IExtrusionForm
    {
        internal ExtrusionFormGeneral(OblaLio.SheetMetal.ISheetMetalFormOcc subject) : base(subject) { }

        internal new OblaLio.SheetMetal.ISheetMetalFormOcc RawSubject
        {
            get { return (OblaLio.SheetMetal.ISheetMetalFormOcc)base.RawSubject; }
        }

        private OblaLio.SheetMetal.ISheetMetalFormOcc Subject
        {
            get { return (OblaLio.SheetMetal.ISheetMetalFormOcc)Unwrap("this", this); }
        }

        internal static OblaLio.Api.V10.IExtrusionForm Wrap(OblaLio.SheetMetal.ISheetMetalForm subject)
        {
            return (OblaLio.Api.V10.IExtrusionForm)SheetMetalFormGeneral.Wrap(subject);
        }

        internal static ICollection<OblaLio.Api.V10.IExtrusionForm> Wrap(ICollection<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static IList<OblaLio.Api.V10.IExtrusionForm> Wrap(IList<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static OblaLio.SheetMetal.ISheetMetalForm Unwrap(string argName, OblaLio.Api.V10.IExtrusionForm wrapper)
        {
            return SheetMetalFormGeneral.Unwrap(argName, (OblaLio.Api.V10.ISheetMetalForm)wrapper);
        }

        internal static ICollection<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(string argName, ICollection<OblaLio.Api.V10.IExtrusionForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, delegate(OblaLio.Api.V10.IExtrusionForm wrapper)
            {
                return ExtrusionFormGeneral.Unwrap(argName, wrapper);
            });
        }

        internal static IList<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(string argName, IList<OblaLio.Api.V10.IExtrusionForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, delegate(OblaLio.Api.V10.IExtrusionForm wrapper)
            {
                return ExtrusionFormGeneral.Unwrap(argName, wrapper);
            });
        }

        #region IExtrusionForm Members

        public new Moniker<OblaLio.Api.V10.IExtrusionForm> Moniker
        {
            get { return Moniker<OblaLio.Api.V10.IExtrusionForm>.GetMoniker(Subject); }
        }

        public new OblaLio.Api.V10.IExtrusionForm Original
        {
            get { return (OblaLio.Api.V10.IExtrusionForm)base.Original; }
        }

        public new OblaLio.Api.V10.ExtrusionForm Master
        {
            get { return (OblaLio.Api.V10.ExtrusionForm)base.Master; }
        }

        public new OblaLio.Api.V10.IExtrusionForm GetOccurrence(IList<Instance> instancePath)
        {
            return (OblaLio.Api.V10.IExtrusionForm)base.GetOccurrence(instancePath);
        }
        public new OblaLio.Api.V10.IExtrusionForm GetOccurrence(Instance instance)
        {
            return (OblaLio.Api.V10.IExtrusionForm)base.GetOccurrence(instance);
        }
        public new OblaLio.Api.V10.IExtrusionForm GetOccurrence(IDocObject companionOcc)
        {
            return (OblaLio.Api.V10.IExtrusionForm)base.GetOccurrence(companionOcc);
        }

        /// <summary>
        /// Gets the uniform height of the extrusion
        /// </summary>
        public double Height
        {
            get { return this.Master.Height; }
        }
        #endregion

        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalFormOcc))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new ExtrusionFormGeneral((OblaLio.SheetMetal.ISheetMetalFormOcc)subject);
            }
        }
    }

    /// <summary>
    /// Represents a form created by extrusion
    /// </summary>
    public class ExtrusionForm : SheetMetalForm, IExtrusionForm
    {
        internal ExtrusionForm(OblaLio.SheetMetal.ISheetMetalForm subject) : base(subject) { }

        private OblaLio.SheetMetal.ISheetMetalForm Subject
        {
            get { return (OblaLio.SheetMetal.ISheetMetalForm)Unwrap("this", this); }
        }

        internal static new OblaLio.Api.V10.ExtrusionForm Wrap(OblaLio.SheetMetal.ISheetMetalForm subject)
        {
            return (OblaLio.Api.V10.ExtrusionForm)SheetMetalForm.Wrap(subject);
        }

        internal static ICollection<OblaLio.Api.V10.ExtrusionForm> Wrap(ICollection<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static IList<OblaLio.Api.V10.ExtrusionForm> Wrap(IList<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal new static OblaLio.SheetMetal.ISheetMetalForm Unwrap(string argName, OblaLio.Api.V10.ExtrusionForm wrapper)
        {
            return SheetMetalForm.Unwrap(argName, (OblaLio.Api.V10.SheetMetalForm)wrapper);
        }

        internal new static ICollection<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(string argName, ICollection<OblaLio.Api.V10.ExtrusionForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, delegate(OblaLio.Api.V10.ExtrusionForm wrapper)
            {
                return ExtrusionForm.Unwrap(argName, wrapper);
            });
        }

        internal new static IList<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(string argName, IList<OblaLio.Api.V10.ExtrusionForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, delegate(OblaLio.Api.V10.ExtrusionForm wrapper)
            {
                return ExtrusionForm.Unwrap(argName, wrapper);
            });
        }


        /// <summary>
        /// Unique identifier element within the current <see cref="IPart"/>
        /// </summary>
        public new Moniker<ExtrusionForm> Moniker
        {
            get { return Moniker<ExtrusionForm>.GetMoniker(Subject); }
        }

        #region IExtrusionForm Members

        Moniker<IExtrusionForm> IExtrusionForm.Moniker
        {
            get { return Moniker<IExtrusionForm>.GetMoniker(Subject); }
        }

        ExtrusionForm IExtrusionForm.Master
        {
            get { return this; }
        }

        IExtrusionForm IExtrusionForm.Original
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the occurrence of this master along the given instance path
        /// </summary>
        /// <param name="instancePath">The instance path to the occurrence</param>
        /// <returns><see cref="IExtrusionForm"/> that is the occurrence of this <see cref="IExtrusionForm"/> on the given
        ///     instance path, or null if this <see cref="IExtrusionForm"/> does not occur on this path</returns>
        public new IExtrusionForm GetOccurrence(IList<Instance> instancePath)
        {
            return (IExtrusionForm)base.GetOccurrence(instancePath);
        }
        /// <summary>
        /// Gets an occurrence of this master along the given instance
        /// </summary>
        /// <param name="instance">An instance</param>
        /// <returns><see cref="IExtrusionForm"/> that is the occurrence of this <see cref="IExtrusionForm"/> on the given
        ///     instance, or null if this <see cref="IExtrusionForm"/> does not occur on this path</returns>
        public new IExtrusionForm GetOccurrence(Instance instance)
        {
            return (IExtrusionForm)base.GetOccurrence(instance);
        }
        /// <summary>
        /// Gets an occurrence of this master along the given companion
        /// </summary>
        /// <param name="companionOcc">An occurrence that has the same master root</param>
        /// <returns><see cref="IExtrusionForm"/> that is the occurrence of this <see cref="IExtrusionForm"/> with the given
        ///     master root, or null if this <see cref="IExtrusionForm"/> root does not occur with the same master root</returns>
        public new IExtrusionForm GetOccurrence(IDocObject companionOcc)
        {
            return (IExtrusionForm)base.GetOccurrence(companionOcc);
        }
        #endregion

        private static ExtrusionFormStatic factory;
        private static ExtrusionFormStatic Static
        {
            get
            {
                return factory ?? (factory = SingleCall.Create<ExtrusionFormStatic>());
            }
        }
        /// <summary>
        /// Creates a new <see cref="ExtrusionForm"/>
        /// </summary>
        /// <param name="substrate"><see cref="DesignFace"/> to create the <see cref="ExtrusionForm"/> on</param>
        /// <param name="outline">An outline of <see cref="ITrimmedCurve"/> to create the <see cref="ExtrusionForm"/> in space
        /// 
        /// The outline is composed of the open or closed loop defining the 3D shape to
        /// extrude or sweep to form the feature
        /// 
        /// </param>
        /// <param name="height">Extents of the <see cref="ExtrusionForm"/> normal to the substrate</param>
        /// <returns><see cref="ExtrusionForm"/> created</returns>
        public static ExtrusionForm Create(DesignFace substrate, ICollection<ITrimmedCurve> outline, double height)
        {
            return Static.Create(substrate, outline, height);
        }
        /// <summary>
        /// Creates a new <see cref="ExtrusionForm"/>
        /// </summary>
        /// <param name="substrate"><see cref="IDesignFace"/> to create the <see cref="ExtrusionForm"/> on</param>
        /// <param name="outline">An outline of <see cref="ITrimmedCurve"/> to create the <see cref="ExtrusionForm"/> in object space
        /// 
        /// The outline is composed of the open or closed loop defining the 3D shape to
        /// extrude or sweep to form the feature.
        /// 
        /// </param>
        /// <param name="height">Extents of the <see cref="ExtrusionForm"/> normal to the substrate</param>
        /// <returns><see cref="ExtrusionForm"/> created</returns>
        public static IExtrusionForm Create(IDesignFace substrate, ICollection<ITrimmedCurve> outline, double height)
        {
            return Static.Create(substrate, outline, height);
        }

        /// <summary>
        /// Gets the uniform height of the extrusion
        /// </summary>
        public double Height
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return FormHelper.GetLengthParameter(SheetMetalFormParameterType.Height, this.Subject);
                });
            }
        }

        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalForm))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new ExtrusionForm((OblaLio.SheetMetal.ISheetMetalForm)subject);
            }
        }
    }
    internal class ExtrusionFormStatic : RemoteStatic
    {
        public ExtrusionForm Create(DesignFace substrate, ICollection<ITrimmedCurve> outline, double height)
        {
            Argument.ObjectIsNotNull("substrate", substrate);
            Argument.ObjectIsNotNull("outline", outline);
            Argument.LengthIsPositive("height", height);

            return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate()
            {
                INominalFace nominalSubstrate = OblaLio.Api.V4.DesignFace.Unwrap("substrate", substrate);
                ICollection<OblaLio.Geometry.ITrimmedCurve> internalOutline = OblaLio.Api.V4.Geometry.TrimmedCurve.Unwrap("outline", outline);
                CurvePurposeDictionary curveDefinitions = new CurvePurposeDictionary(internalOutline.Count);
                foreach (OblaLio.Geometry.ITrimmedCurve curve in internalOutline)
                {
                    curveDefinitions[curve] = EmbossSheetMetalCommand.TrimmedCurveType.Outline;
                }
                IFrame frame = SheetMetalFormHelper.ComputeFrame(CollectionHelper.GetFirstMember(internalOutline), nominalSubstrate.ModelerFace);
                IInteractionWindow activeWindow = InteractionWindow.ActiveWindow;
                IDesignContext context = activeWindow.GetActiveContext<IDesignContext>();
                double thickness;
                if (!FormHelper.TryGetThickness(nominalSubstrate, out thickness)) throw Error.UnexpectedCase("Could not get sheet metal thickness");
                EmbossSheetMetalCommand.EmbossOptions embossOptions = CreateFormCommandBase.CreateExtrusionOptions(height, thickness);

                ICollection<INominalFace> newFaces;
                if (!EmbossSheetMetalCommand.Emboss(activeWindow, context, nominalSubstrate, curveDefinitions, embossOptions, out newFaces))
                {
                    throw Error.OperationFailed;
                }
                if (newFaces.Count == 0)
                {
                    throw Error.OperationFailed;
                }
                IDictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> parameters = new Dictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue>()
                {
                    { SheetMetalFormParameterType.Height, new SheetMetalObjectLengthParameterValue(height) },
                };
                return ExtrusionForm.Wrap(SheetMetalFormHelper.CreateTypedFormObject(SheetMetalFormType.ExtrusionForm, parameters, frame, newFaces));
            });
        }

        public IExtrusionForm Create(IDesignFace substrate, ICollection<ITrimmedCurve> outline, double height)
        {
            Argument.ObjectIsNotNull("substrate", substrate);
            Argument.ObjectIsNotNull("outline", outline);
            Argument.LengthIsPositive("height", height);

            return Create(substrate.Master, FormHelper.TransformTrimmedCurves(outline, substrate.TransformToMaster), height).GetOccurrence(substrate);
        }
    }
}
