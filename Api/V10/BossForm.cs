/*
 * Exposes circular boss forms on sheet metal through two wrappers. BossForm wraps the master form
 * and reads its height and diameters from stored length parameters. BossFormGeneral wraps an
 * occurrence and forwards each value to its Master. Creation goes through a lazily made
 * BossFormStatic. It checks the arguments, places a circle sized by the inner diameter using the
 * substrate face and frame, embosses the substrate with it, and records all three lengths as
 * parameters on a new typed form object. Creating on an occurrence maps the frame into master
 * space, creates on the master, then returns the matching occurrence.
 */
using System.Collections.Generic;
using OblaLio.Api.V10;
using OblaLio.Api.V10.Geometry;
using OblaLio.Geometry;
using OblaLio.Collections;
using OblaLio.Commands.SheetMetal;
using OblaLio.SheetMetal;
using OblaLio.UserInterface;
using System;
using Line = OblaLio.Api.V4.Geometry.Line;

#pragma warning disable 1591

namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Wraps a form occurrence. Height and both diameters are not read from the occurrence but from
    /// its master BossForm, so every occurrence of one master reports the same values.
    /// </summary>
    internal class BossFormGeneral : SheetMetalFormGeneral, IBossForm
    {
        internal BossFormGeneral(OblaLio.SheetMetal.ISheetMetalFormOcc subject) : base(subject)
        {
        }

        /// <summary>
        /// Re-exposes the base raw subject under the same occurrence type; the getter adds nothing
        /// to base.RawSubject.
        /// </summary>
        new internal OblaLio.SheetMetal.ISheetMetalFormOcc RawSubject
        {
            get { return base.RawSubject; }
        }

        new OblaLio.SheetMetal.ISheetMetalFormOcc Subject
        {
            // Resolves the wrapped object through Unwrap, passing "this" as the argument name,
            // then narrows it to the occurrence interface. Moniker below is built from this value.
            get { return (OblaLio.SheetMetal.ISheetMetalFormOcc)Unwrap("this", this); }
        }

        internal static new IBossForm Wrap(OblaLio.SheetMetal.ISheetMetalForm subject)
        {
            // The explicit cast throws InvalidCastException if the base factory returns a wrapper
            // that does not implement IBossForm; a null result passes through as null.
            return (IBossForm)SheetMetalFormGeneral.Wrap(subject);
        }

        internal static new ICollection<IBossForm> Wrap(ICollection<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            // Wraps element by element through the single-item Wrap and returns an array. The
            // ICollection and IList overloads differ only in their declared types.
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static new IList<IBossForm> Wrap(IList<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static new OblaLio.SheetMetal.ISheetMetalForm Unwrap(String argName, IBossForm wrapper)
        {
            // The cast to the wider form interface selects the base class's single-wrapper Unwrap
            // overload.
            return SheetMetalFormGeneral.Unwrap(argName, (ISheetMetalForm)wrapper);
        }

        internal static new ICollection<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(String argName, ICollection<IBossForm> wrappers)
        {
            // Each element is unwrapped with the same argName, so every element is reported under
            // one argument name.
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static new IList<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(String argName, IList<IBossForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        public Moniker<IBossForm> Moniker
        {
            // Built from the occurrence subject, so the moniker identifies this occurrence rather
            // than its master.
            get { return OblaLio.Api.V4.Moniker<IBossForm>.GetMoniker(Subject); }
        }

        public new IBossForm Original
        {
            get { return (IBossForm)base.Original; }
        }

        public new BossForm Master
        {
            // The three dimension getters below all read through this cast master.
            get { return (BossForm)base.Master; }
        }

        public new IBossForm GetOccurrence(IList<Instance> instancePath)
        {
            return (IBossForm)base.GetOccurrence(instancePath);
        }

        public new IBossForm GetOccurrence(Instance instance)
        {
            return (IBossForm)base.GetOccurrence(instance);
        }

        public new IBossForm GetOccurrence(IDocObject companionOcc)
        {
            return (IBossForm)base.GetOccurrence(companionOcc);
        }

        public double Height
        {
            // Reads from the master's stored parameter; nothing on the occurrence is consulted.
            get { return Master.Height; }
        }

        public double InnerDiameter
        {
            get { return Master.InnerDiameter; }
        }

        public double OuterDiameter
        {
            get { return Master.OuterDiameter; }
        }

        /// <summary>
        /// Registered as the extension for occurrence subjects. CreateWrapper casts the evaluation
        /// to the occurrence interface, so a subject of any other type raises InvalidCastException
        /// there.
        /// </summary>
        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalFormOcc))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new BossFormGeneral((OblaLio.SheetMetal.ISheetMetalFormOcc)subject);
            }
        }
    }
    /// <summary>
    /// Wraps the master boss form. Its values come straight from the form's stored parameters, and
    /// it acts as its own master with no original.
    /// </summary>
    public class BossForm : SheetMetalForm, IBossForm
    {
        /// <summary>
        /// Shared factory, set on the first read of Static and then reused by both Create
        /// overloads.
        /// </summary>
        static BossFormStatic factory;


        internal BossForm(OblaLio.SheetMetal.ISheetMetalForm subject) : base(subject)
        {
        }

        OblaLio.SheetMetal.ISheetMetalForm Subject
        {
            get { return (OblaLio.SheetMetal.ISheetMetalForm)Unwrap("this", this); }
        }

        internal static new BossForm Wrap(OblaLio.SheetMetal.ISheetMetalForm subject)
        {
            return (BossForm)SheetMetalForm.Wrap(subject);
        }

        internal static new ICollection<BossForm> Wrap(ICollection<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static new IList<BossForm> Wrap(IList<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static new OblaLio.SheetMetal.ISheetMetalForm Unwrap(String argName, BossForm wrapper)
        {
            return SheetMetalForm.Unwrap(argName, (SheetMetalForm)wrapper);
        }

        internal static new ICollection<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(String argName, ICollection<BossForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static new IList<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(String argName, IList<BossForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        public Moniker<BossForm> Moniker
        {
            get { return OblaLio.Api.V4.Moniker<BossForm>.GetMoniker(Subject); }
        }

        Moniker<IBossForm> IBossForm.Moniker
        {
            get { return OblaLio.Api.V4.Moniker<IBossForm>.GetMoniker(Subject); }
        }

        BossForm IBossForm.Master
        {
            // A master form is its own master.
            get { return this; }
        }

        IBossForm IBossForm.Original
        {
            // A master has no original, so this is always null.
            get { return null; }
        }

        public new IBossForm GetOccurrence(IList<Instance> instancePath)
        {
            return (IBossForm)base.GetOccurrence(instancePath);
        }

        public new IBossForm GetOccurrence(Instance instance)
        {
            return (IBossForm)base.GetOccurrence(instance);
        }

        public new IBossForm GetOccurrence(IDocObject companionOcc)
        {
            return (IBossForm)base.GetOccurrence(companionOcc);
        }

        static BossFormStatic Static
        {
            // Creates the factory on first use. Every later read returns the same instance.
            get
            {
                if (factory == null)
                    factory = SingleCall.Create<BossFormStatic>();
                return factory;
            }
        }

        public static BossForm Create(DesignFace substrate, OblaLio.Api.V4.Geometry.Frame frame, double height, double innerDiameter, double outerDiameter)
        {
            // Both Create overloads only forward to the factory; the checks and geometry steps are
            // in BossFormStatic.
            return Static.Create(substrate, frame, height, innerDiameter, outerDiameter);
        }

        public static IBossForm Create(IDesignFace substrate, OblaLio.Api.V4.Geometry.Frame frame, double height, double innerDiameter, double outerDiameter)
        {
            return Static.Create(substrate, frame, height, innerDiameter, outerDiameter);
        }

        public double Height
        {
            get
            {
                // Read access on any thread. The result is the Height length parameter that Create
                // stored, not a value measured from the embossed faces.
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return FormHelper.GetLengthParameter(SheetMetalFormParameterType.Height, Subject);
                });
            }
        }

        public double InnerDiameter
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return FormHelper.GetLengthParameter(SheetMetalFormParameterType.InnerDiameter, Subject);
                });
            }
        }

        public double OuterDiameter
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return FormHelper.GetLengthParameter(SheetMetalFormParameterType.OuterDiameter, Subject);
                });
            }
        }

        /// <summary>
        /// Registered for master form subjects. It builds a BossForm around the cast subject.
        /// </summary>
        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalForm))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new BossForm((OblaLio.SheetMetal.ISheetMetalForm)subject);
            }
        }
    }

    /// <summary>
    /// Builds boss forms. The master-face overload does the geometry work, and the occurrence
    /// overload reduces to it.
    /// </summary>
    internal class BossFormStatic : RemoteStatic
    {
        public BossForm Create(DesignFace substrate, OblaLio.Api.V4.Geometry.Frame frame, double height, double innerDiameter, double outerDiameter)
        {
            // These checks come before the write call, so they run on the caller's thread. Only
            // height and the two diameters must be positive lengths.
            Argument.ObjectIsNotNull("substrate", substrate);
            Argument.LengthIsPositive("height", height);
            Argument.LengthIsPositive("innerDiameter", innerDiameter);
            Argument.LengthIsPositive("outerDiameter", outerDiameter);
            // All document changes happen inside this write-access call on the main thread. The
            // lambda's return value becomes Create's result.
            return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, () =>
            {
                INominalFace substrateImpl = DesignFace.Unwrap("substrate", substrate);
                IFrame frameImpl = OblaLio.Api.V4.Geometry.Frame.Unwrap("frame", frame);

                // Combines the substrate face and frame into the placement used to transform the
                // shape onto the sheet.
                CreateFormCommand.FormLocation formLocation = FormHelper.GetFormLocation(substrateImpl, frameImpl);

                // The factory lambda draws a circle from innerDiameter, and the location then
                // places it. outerDiameter plays no part in the shape; it is only recorded as a
                // parameter below.
                IList<ITrimmedCurve> transformedShape = CreateFormCommand.CreateTransformedTrimmedCurves(formLocation,
                    () =>
                    {
                        return FormShapeFactory.CreateCircle(innerDiameter);
                    });

                Dictionary<ITrimmedCurve, EmbossSheetMetalCommand.TrimmedCurveType> embossObjects =
                    new Dictionary<ITrimmedCurve, EmbossSheetMetalCommand.TrimmedCurveType>(transformedShape.Count);

                // Every transformed curve is tagged as a border; none is tagged as a center line.
                foreach (var trimmedCurve in transformedShape)
                    embossObjects[trimmedCurve] = EmbossSheetMetalCommand.TrimmedCurveType.Border;

                // The emboss options here depend on height alone.
                var embossOptions = CreateFormCommandBase.CreateCenterBossOptions(height);

                // Embossing works in the active window's design context, so this step needs an
                // active window.
                var window = InteractionWindow.ActiveWindow;
                var context = window.GetActiveContext<IDesignContext>();
                ICollection<INominalFace> embossedFaces;
                // A false return from Emboss ends the call with OperationFailed before any form
                // object is made.
                if (!EmbossSheetMetalCommand.Emboss(window, context, substrateImpl, embossObjects, embossOptions,
                          out embossedFaces))
                    throw Error.OperationFailed;

                // An empty face set also fails, so the typed form is only built over at least one
                // embossed face.
                if (embossedFaces.Count == 0)
                    throw Error.OperationFailed;

                // The Height, InnerDiameter and OuterDiameter getters read these entries back. A
                // key dropped here leaves its getter with no stored value.
                Dictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> parameterValues = new Dictionary
                    <SheetMetalFormParameterType, ISheetMetalObjectParameterValue>
                {
                    {SheetMetalFormParameterType.Height, new SheetMetalObjectLengthParameterValue(height)},
                    {SheetMetalFormParameterType.OuterDiameter, new SheetMetalObjectLengthParameterValue(outerDiameter)},
                    {SheetMetalFormParameterType.InnerDiameter, new SheetMetalObjectLengthParameterValue(innerDiameter)}
                };

                // Ties the parameters, frame and embossed faces into one circular boss form
                // object. Wrap then turns that object into the public BossForm.
                return BossForm.Wrap(SheetMetalFormHelper.CreateTypedFormObject(SheetMetalFormType.BossForm,
                             SheetMetalFormShape.Circular, parameterValues, frameImpl, embossedFaces));
            });
        }

        /// <summary>
        /// Repeats the checks, then converts the frame from the occurrence's space into the
        /// master's by multiplying it with TransformToMaster. It creates the form on the master
        /// face and returns the occurrence of the new form that matches the given substrate
        /// occurrence.
        /// </summary>
        public IBossForm Create(IDesignFace substrate, OblaLio.Api.V4.Geometry.Frame frame, double height, double innerDiameter, double outerDiameter)
        {
            Argument.ObjectIsNotNull("substrate", substrate);
            Argument.LengthIsPositive("height", height);
            Argument.LengthIsPositive("innerDiameter", innerDiameter);
            Argument.LengthIsPositive("outerDiameter", outerDiameter);

            BossForm wrapper = Create(substrate.Master, substrate.TransformToMaster * frame, height, innerDiameter, outerDiameter);
            return wrapper.GetOccurrence(substrate);
        }
    }
}
