/*
 * Exposes sheet-metal card guide forms through a master wrapper and an occurrence wrapper.
 * CardGuideForm reads its six dimensions from stored length parameters, and CardGuideFormGeneral
 * forwards each value to its Master. CardGuideFormStatic builds the form. It checks the arguments,
 * gets a set of rectangles from a shape factory, places each one on the substrate, embosses each
 * as a separate card guide, and gathers all resulting faces. The six lengths are then stored as
 * parameters on a single rectangular form object. Creating on an occurrence maps the frame to the
 * master, creates there, then returns the matching occurrence.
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
    /// Wraps a card guide occurrence. All six dimensions come from its master CardGuideForm, so
    /// every occurrence of one master reports the same values.
    /// </summary>
    internal class CardGuideFormGeneral : SheetMetalFormGeneral, ICardGuideForm
    {
        internal CardGuideFormGeneral(OblaLio.SheetMetal.ISheetMetalFormOcc subject) : base(subject)
        {
        }

        new OblaLio.SheetMetal.ISheetMetalFormOcc Subject
        {
            // Resolves the subject through Unwrap with "this" as the argument name and narrows it
            // to the occurrence interface. The occurrence Moniker is built from this value.
            get { return (OblaLio.SheetMetal.ISheetMetalFormOcc)Unwrap("this", this); }
        }

        public Moniker<ICardGuideForm> Moniker
        {
            // Built from the occurrence subject, so the moniker names this occurrence, not the
            // master.
            get { return OblaLio.Api.V4.Moniker<ICardGuideForm>.GetMoniker(Subject); }
        }

        public new ICardGuideForm Original
        {
            get { return (ICardGuideForm)base.Original; }
        }

        public new CardGuideForm Master
        {
            // The six dimension getters below each read through this cast master.
            get { return (CardGuideForm)base.Master; }
        }

        public new ICardGuideForm GetOccurrence(IList<Instance> instancePath)
        {
            return (ICardGuideForm)base.GetOccurrence(instancePath);
        }

        public new ICardGuideForm GetOccurrence(Instance instance)
        {
            return (ICardGuideForm)base.GetOccurrence(instance);
        }

        public new ICardGuideForm GetOccurrence(IDocObject companionOcc)
        {
            return (ICardGuideForm)base.GetOccurrence(companionOcc);
        }

        public double Height
        {
            // Reads from the master's stored parameter, like Length, Width, Spacing and both radii
            // below.
            get { return Master.Height; }
        }

        public double Length
        {
            get { return Master.Length; }
        }

        public double Width
        {
            get { return Master.Width; }
        }

        public double Spacing
        {
            get { return Master.Spacing; }
        }

        public double TopRadius
        {
            get { return Master.TopRadius; }
        }

        public double BottomRadius
        {
            get { return Master.BottomRadius; }
        }

        /// <summary>
        /// Registered for occurrence subjects. A subject that is not the occurrence interface
        /// raises InvalidCastException in CreateWrapper.
        /// </summary>
        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalFormOcc))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new CardGuideFormGeneral((OblaLio.SheetMetal.ISheetMetalFormOcc)subject);
            }
        }
    }

    /// <summary>
    /// Wraps the master card guide form. Each dimension is read from the parameters stored at
    /// creation, and the form acts as its own master with no original.
    /// </summary>
    public class CardGuideForm : SheetMetalForm, ICardGuideForm
    {
        /// <summary>
        /// Shared factory, set on the first read of Static and reused by both Create overloads.
        /// </summary>
        static CardGuideFormStatic factory;


        internal CardGuideForm(OblaLio.SheetMetal.ISheetMetalForm subject) : base(subject)
        {
        }

        OblaLio.SheetMetal.ISheetMetalForm Subject
        {
            get { return (OblaLio.SheetMetal.ISheetMetalForm)Unwrap("this", this); }
        }

        internal static new CardGuideForm Wrap(OblaLio.SheetMetal.ISheetMetalForm subject)
        {
            // The explicit cast throws InvalidCastException if the base factory yields a wrapper
            // of another type.
            return (CardGuideForm)SheetMetalForm.Wrap(subject);
        }

        internal static new ICollection<CardGuideForm> Wrap(ICollection<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static new IList<CardGuideForm> Wrap(IList<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        internal static new OblaLio.SheetMetal.ISheetMetalForm Unwrap(String argName, CardGuideForm wrapper)
        {
            return SheetMetalForm.Unwrap(argName, (SheetMetalForm)wrapper);
        }

        internal static new ICollection<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(String argName, ICollection<CardGuideForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static new IList<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(String argName, IList<CardGuideForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        public Moniker<CardGuideForm> Moniker
        {
            get { return OblaLio.Api.V4.Moniker<CardGuideForm>.GetMoniker(Subject); }
        }

        Moniker<ICardGuideForm> ICardGuideForm.Moniker
        {
            get { return OblaLio.Api.V4.Moniker<ICardGuideForm>.GetMoniker(Subject); }
        }

        CardGuideForm ICardGuideForm.Master
        {
            // A master form is its own master.
            get { return this; }
        }

        ICardGuideForm ICardGuideForm.Original
        {
            // A master has no original, so this is always null.
            get { return null; }
        }

        public new ICardGuideForm GetOccurrence(IList<Instance> instancePath)
        {
            return (ICardGuideForm)base.GetOccurrence(instancePath);
        }

        public new ICardGuideForm GetOccurrence(Instance instance)
        {
            return (ICardGuideForm)base.GetOccurrence(instance);
        }

        public new ICardGuideForm GetOccurrence(IDocObject companionOcc)
        {
            return (ICardGuideForm)base.GetOccurrence(companionOcc);
        }

        static CardGuideFormStatic Static
        {
            // Creates the factory on first use. Every later read returns the same instance.
            get
            {
                if (factory == null)
                    factory = SingleCall.Create<CardGuideFormStatic>();
                return factory;
            }
        }

        public static CardGuideForm Create(DesignFace substrate, OblaLio.Api.V4.Geometry.Frame frame, double height, double length, double width, double spacing, double topRadius, double bottomRadius)
        {
            // Both Create overloads forward unchanged to the factory, which does the checks and
            // geometry.
            return Static.Create(substrate, frame, height, length, width, spacing, topRadius, bottomRadius);
        }

        public static ICardGuideForm Create(IDesignFace substrate, OblaLio.Api.V4.Geometry.Frame frame, double height, double length, double width, double spacing, double topRadius, double bottomRadius)
        {
            return Static.Create(substrate, frame, height, length, width, spacing, topRadius, bottomRadius);
        }

        public double Height
        {
            get
            {
                // Read access on any thread. Each of the six getters returns the parameter of its
                // own type that Create stored, not a value measured from the faces.
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return FormHelper.GetLengthParameter(SheetMetalFormParameterType.Height, Subject);
                });
            }
        }

        public double Length
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return FormHelper.GetLengthParameter(SheetMetalFormParameterType.Length, Subject);
                });
            }
        }

        public double Width
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return FormHelper.GetLengthParameter(SheetMetalFormParameterType.Width, Subject);
                });
            }
        }

        public double Spacing
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return FormHelper.GetLengthParameter(SheetMetalFormParameterType.Spacing, Subject);
                });
            }
        }

        public double TopRadius
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return FormHelper.GetLengthParameter(SheetMetalFormParameterType.TopRadius, Subject);
                });
            }
        }

        public double BottomRadius
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    return FormHelper.GetLengthParameter(SheetMetalFormParameterType.BottomRadius, Subject);
                });
            }
        }

        /// <summary>
        /// Registered for master form subjects. It builds a CardGuideForm around the cast subject.
        /// </summary>
        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalForm))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new CardGuideForm((OblaLio.SheetMetal.ISheetMetalForm)subject);
            }
        }
    }

    /// <summary>
    /// Builds card guide forms. The master-face overload does all geometry work, and the occurrence
    /// overload reduces to it.
    /// </summary>
    internal class CardGuideFormStatic : RemoteStatic
    {
        public CardGuideForm Create(DesignFace substrate, OblaLio.Api.V4.Geometry.Frame frame, double height, double length, double width, double spacing, double topRadius, double bottomRadius)
        {
            // Height, length, width and spacing must be positive, while the two radii may be zero.
            // For example, topRadius = 0 and bottomRadius = 0 pass these checks, but spacing = 0
            // does not.
            Argument.ObjectIsNotNull("substrate", substrate);
            Argument.LengthIsPositive("height", height);
            Argument.LengthIsPositive("length", length);
            Argument.LengthIsPositive("width", width);
            Argument.LengthIsPositive("spacing", spacing);
            Argument.LengthIsNotNegative("topRadius", topRadius);
            Argument.LengthIsNotNegative("bottomRadius", bottomRadius);
            // All document changes happen inside this write-access call on the main thread. Its
            // return value becomes Create's result.
            return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, () =>
            {
                INominalFace substrateImpl = DesignFace.Unwrap("substrate", substrate);
                IFrame frameImpl = OblaLio.Api.V4.Geometry.Frame.Unwrap("frame", frame);

                // The placement is computed once and reused for every rectangle in the loop.
                CreateFormCommand.FormLocation formLocation = FormHelper.GetFormLocation(substrateImpl, frameImpl);

                // Gathers the faces from every rectangle, so the final form spans all of them.
                List<INominalFace> embossedFaces = new List<INominalFace>();

                const int borderThicknessMultiplier = 1;
                // The factory returns a sequence of curve collections built from length, width,
                // spacing and the constant above. Each collection is embossed as its own card
                // guide in this loop.
                IEnumerable<ICollection<ITrimmedCurve>> doubleRectangle = FormShapeFactory.CreateDoubleRectangle(length, width, spacing, borderThicknessMultiplier);
                foreach (ICollection<ITrimmedCurve> rectangle in doubleRectangle)
                {
                    // The lambda hands back the factory's rectangle as is; the placement does all
                    // positioning onto the substrate.
                    IList<ITrimmedCurve> transformedShape = CreateFormCommand.CreateTransformedTrimmedCurves(formLocation,
                        () =>
                        {
                            return rectangle;
                        });

                    Dictionary<ITrimmedCurve, EmbossSheetMetalCommand.TrimmedCurveType> embossObjects =
                        new Dictionary<ITrimmedCurve, EmbossSheetMetalCommand.TrimmedCurveType>(transformedShape.Count);

                    // Tags by position in the transformed list: indices 0 and 2 become center
                    // lines and every other index a border. For example, a four-curve list gives
                    // center lines at 0 and 2 and borders at 1 and 3.
                    for (int i = 0; i < transformedShape.Count; i++)
                        embossObjects[transformedShape[i]] = (i == 0 || i == 2) ? EmbossSheetMetalCommand.TrimmedCurveType.CenterLine : EmbossSheetMetalCommand.TrimmedCurveType.Border;

                    double thickness;
                    // Thickness is read from the substrate on each pass. If it cannot be read, the
                    // call stops with UnexpectedCase.
                    if (!FormHelper.TryGetThickness(substrateImpl, out thickness))
                        throw Error.UnexpectedCase("Could not get sheet metal thickness");

                    // Unlike the boss, these options take height, both radii and the sheet
                    // thickness.
                    EmbossSheetMetalCommand.EmbossOptions embossOptions = CreateFormCommandBase.CreateCardGuideOptions(height, topRadius, bottomRadius, thickness);

                    ICollection<INominalFace> embossedRectangleFaces;
                    // Each rectangle is embossed on its own in the active window's design context,
                    // so this step needs an active window. A false return ends the whole call with
                    // OperationFailed.
                    if (!EmbossSheetMetalCommand.CreateSingleCardGuide(InteractionWindow.ActiveWindow.GetActiveContext<IDesignContext>(),
                        substrateImpl,
                            embossObjects,
                            embossOptions,
                            out embossedRectangleFaces))
                        throw Error.OperationFailed;

                    // A rectangle that yields no faces also fails the whole call.
                    if (embossedRectangleFaces.Count == 0)
                        throw Error.OperationFailed;
                    // Faces from this rectangle join those of earlier passes.
                    embossedFaces.AddRange(embossedRectangleFaces);
                }

                // The six entries read back by the getters. A key dropped here leaves its getter
                // with no stored value.
                Dictionary<SheetMetalFormParameterType, ISheetMetalObjectParameterValue> parameterValues = new Dictionary
                    <SheetMetalFormParameterType, ISheetMetalObjectParameterValue>
                {
                    {SheetMetalFormParameterType.Height, new SheetMetalObjectLengthParameterValue(height)},
                    {SheetMetalFormParameterType.Length, new SheetMetalObjectLengthParameterValue(length)},
                    {SheetMetalFormParameterType.Width, new SheetMetalObjectLengthParameterValue(width)},
                    {SheetMetalFormParameterType.Spacing, new SheetMetalObjectLengthParameterValue(spacing)},
                    {SheetMetalFormParameterType.BottomRadius, new SheetMetalObjectLengthParameterValue(bottomRadius)},
                    {SheetMetalFormParameterType.TopRadius, new SheetMetalObjectLengthParameterValue(topRadius)}
                };

                // Builds one rectangular card guide form over the faces from all rectangles. Wrap
                // then returns it as the public CardGuideForm.
                return CardGuideForm.Wrap(SheetMetalFormHelper.CreateTypedFormObject(SheetMetalFormType.CardGuideForm,
                             SheetMetalFormShape.Rectangle, parameterValues, frameImpl, embossedFaces));
            });
        }

        /// <summary>
        /// Repeats the checks, then converts the frame into master space by multiplying it with
        /// TransformToMaster. It creates the form on the master face and returns the occurrence of
        /// the new form that matches the given substrate occurrence.
        /// </summary>
        public ICardGuideForm Create(IDesignFace substrate, OblaLio.Api.V4.Geometry.Frame frame, double height, double length, double width, double spacing, double topRadius, double bottomRadius)
        {
            Argument.ObjectIsNotNull("substrate", substrate);
            Argument.LengthIsPositive("height", height);
            Argument.LengthIsPositive("length", length);
            Argument.LengthIsPositive("width", width);
            Argument.LengthIsPositive("spacing", spacing);
            Argument.LengthIsNotNegative("topRadius", topRadius);
            Argument.LengthIsNotNegative("bottomRadius", bottomRadius);

            CardGuideForm wrapper = Create(substrate.Master, substrate.TransformToMaster * frame, height, length, width, spacing, topRadius, bottomRadius);
            return wrapper.GetOccurrence(substrate);
        }
    }
}
