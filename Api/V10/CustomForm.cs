using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using OblaLio.Api.V10.Geometry;
using OblaLio.Commands.SheetMetal;
using OblaLio.Geometry;
using OblaLio.UserInterface;
using OblaLio.Collections;
using OblaLio.SheetMetal;
using CurvePurposeDictionary = System.Collections.Generic.Dictionary<OblaLio.Geometry.ITrimmedCurve, global::OblaLio.Commands.SheetMetal.EmbossSheetMetalCommand.TrimmedCurveType>;
using ITrimmedCurve = OblaLio.Api.V4.Geometry.ITrimmedCurve;
using Matrix = OblaLio.Api.V4.Geometry.Matrix;

namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    internal class CustomFormGeneral : SheetMetalFormGeneral, ICustomForm
    {
        internal CustomFormGeneral(OblaLio.SheetMetal.ISheetMetalFormOcc subject) : base(subject) { }

        internal new OblaLio.SheetMetal.ISheetMetalFormOcc RawSubject
        {
            get { return (OblaLio.SheetMetal.ISheetMetalFormOcc)base.RawSubject; }
        }

        private OblaLio.SheetMetal.ISheetMetalFormOcc Subject
        {
            get { return (OblaLio.SheetMetal.ISheetMetalFormOcc)Unwrap("this", this); }
        }

        internal static OblaLio.Api.V10.ICustomForm Wrap(OblaLio.SheetMetal.ISheetMetalForm subject)
        {
            return (OblaLio.Api.V10.ICustomForm)SheetMetalFormGeneral.Wrap(subject);
        }

        internal static ICollection<OblaLio.Api.V10.ICustomForm> Wrap(ICollection<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static IList<OblaLio.Api.V10.ICustomForm> Wrap(IList<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static OblaLio.SheetMetal.ISheetMetalForm Unwrap(string argName, OblaLio.Api.V10.ICustomForm wrapper)
        {
            return SheetMetalFormGeneral.Unwrap(argName, (OblaLio.Api.V10.ISheetMetalForm)wrapper);
        }

        internal static ICollection<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(string argName, ICollection<OblaLio.Api.V10.ICustomForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, delegate(OblaLio.Api.V10.ICustomForm wrapper)
            {
                return CustomFormGeneral.Unwrap(argName, wrapper);
            });
        }

        internal static IList<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(string argName, IList<OblaLio.Api.V10.ICustomForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, delegate(OblaLio.Api.V10.ICustomForm wrapper)
            {
                return CustomFormGeneral.Unwrap(argName, wrapper);
            });
        }

        #region ICustomForm Members

        public new Moniker<OblaLio.Api.V10.ICustomForm> Moniker
        {
            get { return Moniker<OblaLio.Api.V10.ICustomForm>.GetMoniker(Subject); }
        }

        public new OblaLio.Api.V10.ICustomForm Original
        {
            get { return (OblaLio.Api.V10.ICustomForm)base.Original; }
        }

        public new OblaLio.Api.V10.CustomForm Master
        {
            get { return (OblaLio.Api.V10.CustomForm)base.Master; }
        }

        public new OblaLio.Api.V10.ICustomForm GetOccurrence(IList<Instance> instancePath)
        {
            return (OblaLio.Api.V10.ICustomForm)base.GetOccurrence(instancePath);
        }
        public new OblaLio.Api.V10.ICustomForm GetOccurrence(Instance instance)
        {
            return (OblaLio.Api.V10.ICustomForm)base.GetOccurrence(instance);
        }
        public new OblaLio.Api.V10.ICustomForm GetOccurrence(IDocObject companionOcc)
        {
            return (OblaLio.Api.V10.ICustomForm)base.GetOccurrence(companionOcc);
        }
        #endregion

        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalFormOcc))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new CustomFormGeneral((OblaLio.SheetMetal.ISheetMetalFormOcc)subject);
            }
        }
    }

    /// <summary>
    /// Represents a form created by the user
    /// </summary>
    public class CustomForm : SheetMetalForm, ICustomForm
    {
        internal CustomForm(OblaLio.SheetMetal.ISheetMetalForm subject) : base(subject) { }

        private OblaLio.SheetMetal.ISheetMetalForm Subject
        {
            get { return (OblaLio.SheetMetal.ISheetMetalForm)Unwrap("this", this); }
        }

        internal static new OblaLio.Api.V10.CustomForm Wrap(OblaLio.SheetMetal.ISheetMetalForm subject)
        {
            return (OblaLio.Api.V10.CustomForm)SheetMetalForm.Wrap(subject);
        }

        internal static ICollection<OblaLio.Api.V10.CustomForm> Wrap(ICollection<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static IList<OblaLio.Api.V10.CustomForm> Wrap(IList<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal new static OblaLio.SheetMetal.ISheetMetalForm Unwrap(string argName, OblaLio.Api.V10.CustomForm wrapper)
        {
            return SheetMetalForm.Unwrap(argName, (OblaLio.Api.V10.SheetMetalForm)wrapper);
        }

        internal new static ICollection<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(string argName, ICollection<OblaLio.Api.V10.CustomForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, delegate(OblaLio.Api.V10.CustomForm wrapper)
            {
                return CustomForm.Unwrap(argName, wrapper);
            });
        }

        internal new static IList<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(string argName, IList<OblaLio.Api.V10.CustomForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, delegate(OblaLio.Api.V10.CustomForm wrapper)
            {
                return CustomForm.Unwrap(argName, wrapper);
            });
        }

        /// <summary>
        /// Unique identifier element within the current <see cref="IPart"/>
        /// </summary>
        public new Moniker<CustomForm> Moniker
        {
            get { return Moniker<CustomForm>.GetMoniker(Subject); }
        }

        #region ICustomForm Members

        Moniker<ICustomForm> ICustomForm.Moniker
        {
            get { return Moniker<ICustomForm>.GetMoniker(Subject); }
        }

        CustomForm ICustomForm.Master
        {
            get { return this; }
        }

        ICustomForm ICustomForm.Original
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the occurrence of this master along the given instance path
        /// </summary>
        /// <param name="instancePath">The instance path to the occurrence</param>
        /// <returns><see cref="ICustomForm"/> that is the occurrence of this <see cref="ICustomForm"/> on the given
        ///     instance path, or null if this <see cref="ICustomForm"/> does not occur on this path</returns>
        public new ICustomForm GetOccurrence(IList<Instance> instancePath)
        {
            return (ICustomForm)base.GetOccurrence(instancePath);
        }
        /// <summary>
        /// Gets an occurrence of this master along the given instance
        /// </summary>
        /// <param name="instance">An instance</param>
        /// <returns><see cref="ICustomForm"/> that is the occurrence of this <see cref="ICustomForm"/> on the given
        ///     instance, or null if this <see cref="ICustomForm"/> does not occur on this path</returns>
        public new ICustomForm GetOccurrence(Instance instance)
        {
            return (ICustomForm)base.GetOccurrence(instance);
        }
        /// <summary>
        /// Gets an occurrence of this master along the given companion
        /// </summary>
        /// <param name="companionOcc">An occurrence that has the same master root</param>
        /// <returns><see cref="ICustomForm"/> that is the occurrence of this <see cref="ICustomForm"/> with the given
        ///     master root, or null if this <see cref="ICustomForm"/> root does not occur with the same master root</returns>
        public new ICustomForm GetOccurrence(IDocObject companionOcc)
        {
            return (ICustomForm)base.GetOccurrence(companionOcc);
        }
        #endregion

        private static CustomFormStatic factory;
        private static CustomFormStatic Static
        {
            get
            {
                return factory ?? (factory = SingleCall.Create<CustomFormStatic>());
            }
        }
        /// <summary>
        /// Creates a new <see cref="CustomForm"/>
        /// </summary>
        /// <param name="substrate"><see cref="DesignFace"/> to create the <see cref="CustomForm"/> on</param>
        /// <param name="outline">An outline of <see cref="ITrimmedCurve"/> to create the <see cref="CustomForm"/> in space
        /// 
        /// The outline is composed of the open or closed loop defining the 3D shape to
        /// extrude or sweep to form the feature
        /// 
        /// </param>
        /// <param name="vents"><see cref="ITrimmedCurve"/> that represent vent curves embossed onto the <see cref="CustomForm"/>,
        /// if null, no vents created</param>
        /// <param name="height">Extents of the <see cref="CustomForm"/> normal to the substrate</param>
        /// <param name="options">Additional options specific to the construction of <see cref="CustomForm"/></param>
        /// <returns><see cref="CustomForm"/> created</returns>
        public static CustomForm Create(DesignFace substrate, ICollection<ITrimmedCurve> outline, ICollection<ITrimmedCurve> vents, double height, CustomFormOptions options)
        {
            return Static.Create(substrate, outline, vents, height, options);
        }
        /// <summary>
        /// Creates a new <see cref="CustomForm"/>
        /// </summary>
        /// <param name="substrate"><see cref="IDesignFace"/> to create the <see cref="CustomForm"/> on</param>
        /// <param name="outline">An outline of <see cref="ITrimmedCurve"/> to create the <see cref="CustomForm"/> in object space
        /// 
        /// The outline is composed of the open or closed loop defining the 3D shape to
        /// extrude or sweep to form the feature.
        /// 
        /// </param>
        /// <param name="vents"><see cref="ITrimmedCurve"/> that represent vent curves embossed onto the <see cref="CustomForm"/>,
        /// if null, no vents created</param>
        /// <param name="height">Extents of the <see cref="CustomForm"/> normal to the substrate</param>
        /// <param name="options">Additional options specific to the construction of <see cref="CustomForm"/></param>
        /// <returns><see cref="CustomForm"/> created</returns>
        public static ICustomForm Create(IDesignFace substrate, ICollection<ITrimmedCurve> outline, ICollection<ITrimmedCurve> vents, double height, CustomFormOptions options)
        {
            return Static.Create(substrate, outline, vents, height, options);
        }

        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalForm))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new CustomForm((OblaLio.SheetMetal.ISheetMetalForm)subject);
            }
        }
    }
    internal class CustomFormStatic : RemoteStatic
    {
        public CustomForm Create(DesignFace substrate, ICollection<ITrimmedCurve> outline, ICollection<ITrimmedCurve> vents, double height, CustomFormOptions options)
        {
            Argument.ObjectIsNotNull("substrate", substrate);
            Argument.ObjectIsNotNull("outline", outline);
            Argument.LengthIsPositive("height", height);

            return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate()
            {
                INominalFace nominalSubstrate = OblaLio.Api.V4.DesignFace.Unwrap("substrate", substrate);
                CurvePurposeDictionary curveDefinitions = new CurvePurposeDictionary(outline.Count + ((vents == null) ? 0 : vents.Count));
                ICollection<OblaLio.Geometry.ITrimmedCurve> internalOutline = OblaLio.Api.V4.Geometry.TrimmedCurve.Unwrap("outline", outline);
                foreach (OblaLio.Geometry.ITrimmedCurve curve in internalOutline)
                {
                    curveDefinitions[curve] = EmbossSheetMetalCommand.TrimmedCurveType.Outline;
                }
                if (vents != null)
                {
                    foreach (OblaLio.Geometry.ITrimmedCurve curve in OblaLio.Api.V4.Geometry.TrimmedCurve.Unwrap("vents", vents))
                    {
                        curveDefinitions[curve] = EmbossSheetMetalCommand.TrimmedCurveType.Vent;
                    }
                }
                EmbossSheetMetalCommand.EmbossOptions internalOptions = CustomFormOptionsHelper.ToInternal(options);
                internalOptions.Height = height;

                IInteractionWindow activeWindow = InteractionWindow.ActiveWindow;
                IDesignContext context = activeWindow.GetActiveContext<IDesignContext>();
                IFrame frame = SheetMetalFormHelper.ComputeFrame(CollectionHelper.GetFirstMember(internalOutline), nominalSubstrate.ModelerFace);

                ICollection<INominalFace> newFaces;
                if (!EmbossSheetMetalCommand.Emboss(activeWindow, context, nominalSubstrate, curveDefinitions, internalOptions, out newFaces))
                {
                    throw Error.OperationFailed;
                }
                return CustomForm.Wrap(SheetMetalFormHelper.CreateUserDefinedFormObject(frame, newFaces));
            });
        }

        public ICustomForm Create(IDesignFace substrate, ICollection<ITrimmedCurve> outline, ICollection<ITrimmedCurve> vents, double height, CustomFormOptions options)
        {
            Argument.ObjectIsNotNull("substrate", substrate);
            Argument.ObjectIsNotNull("outline", outline);
            Argument.LengthIsPositive("height", height);

            Matrix occToMaster = substrate.TransformToMaster;

            return Create(substrate.Master, FormHelper.TransformTrimmedCurves(outline, occToMaster), FormHelper.TransformTrimmedCurves(vents, occToMaster), height, options).GetOccurrence(substrate);
        }
    }
}
