using System.Collections.Generic;

namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// A sheet-metal form seen through a component: its parameters are its master's.
    /// </summary>
    internal class SheetMetalFormGeneral : DocObjectGeneral, ISheetMetalForm
    {
        internal SheetMetalFormGeneral(OblaLio.SheetMetal.ISheetMetalFormOcc subject)
            : base(subject)
        {
        }

        internal new OblaLio.SheetMetal.ISheetMetalFormOcc RawSubject
        {
            get { return (OblaLio.SheetMetal.ISheetMetalFormOcc)base.RawSubject; }
        }

        private OblaLio.SheetMetal.ISheetMetalFormOcc Subject
        {
            get { return (OblaLio.SheetMetal.ISheetMetalFormOcc)Unwrap("this", this); }
        }

        #region statics
        internal static new ISheetMetalForm Wrap(OblaLio.SheetMetal.ISheetMetalForm subject)
        {
            return (ISheetMetalForm)DocObjectGeneral.Wrap(subject);
        }

        internal static OblaLio.SheetMetal.ISheetMetalForm Unwrap(string argName, ISheetMetalForm wrapper)
        {
            return (OblaLio.SheetMetal.ISheetMetalForm)DocObjectGeneral.Unwrap(argName, wrapper);
        }
        #endregion

        #region ISheetMetalForm Members
        /// <summary>
        /// Gets the moniker that identifies this form.
        /// </summary>
        public new Moniker<ISheetMetalForm> Moniker
        {
            get { return Moniker<ISheetMetalForm>.GetMoniker(Subject); }
        }

        /// <summary>
        /// Gets the form this occurrence was copied from.
        /// </summary>
        public new ISheetMetalForm Original
        {
            get { return (ISheetMetalForm)base.Original; }
        }

        /// <summary>
        /// Gets the master of this form.
        /// </summary>
        public new SheetMetalForm Master
        {
            get { return (SheetMetalForm)base.Master; }
        }

        /// <summary>
        /// Gets the occurrence of this form found by following the instance path.
        /// </summary>
        public new ISheetMetalForm GetOccurrence(IList<Instance> instancePath)
        {
            return (ISheetMetalForm)base.GetOccurrence(instancePath);
        }

        /// <summary>
        /// Gets the occurrence of this form through an instance.
        /// </summary>
        public new ISheetMetalForm GetOccurrence(Instance instance)
        {
            return (ISheetMetalForm)base.GetOccurrence(instance);
        }

        /// <summary>
        /// Gets the occurrence of this form in the context of a companion occurrence.
        /// </summary>
        public new ISheetMetalForm GetOccurrence(IDocObject companionOcc)
        {
            return (ISheetMetalForm)base.GetOccurrence(companionOcc);
        }

        /// <summary>
        /// Gets the master's substrate face as seen in this occurrence's context.
        /// </summary>
        public IDesignFace Substrate
        {
            get { return Master.Substrate.GetOccurrence(this); }
        }
        #endregion

        /// <summary>
        /// Chooses the occurrence wrapper by the form's kind, as <see cref="SheetMetalForm.Creator"/> does for masters.
        /// </summary>
        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalFormOcc))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            static readonly WrapperCreator<IEvaluation, IDocObject> bossFormCreator = new BossFormGeneral.Creator();

            static readonly WrapperCreator<IEvaluation, IDocObject> countersinkFormCreator = new CountersinkFormGeneral.Creator();

            static readonly WrapperCreator<IEvaluation, IDocObject> raisedCountersinkFormCreator = new RaisedCountersinkFormGeneral.Creator();

            static readonly WrapperCreator<IEvaluation, IDocObject> cupFormCreator = new CupFormGeneral.Creator();

            static readonly WrapperCreator<IEvaluation, IDocObject> knockoutFormCreator = new KnockoutFormGeneral.Creator();

            static readonly WrapperCreator<IEvaluation, IDocObject> extrusionFormCreator = new ExtrusionFormGeneral.Creator();

            static readonly WrapperCreator<IEvaluation, IDocObject> customFormCreator = new CustomFormGeneral.Creator();

            static readonly WrapperCreator<IEvaluation, IDocObject> cardGuideFormCreator = new CardGuideFormGeneral.Creator();

            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                OblaLio.SheetMetal.ISheetMetalFormOcc form = (OblaLio.SheetMetal.ISheetMetalFormOcc)subject;
                switch (form.Type)
                {
                    case OblaLio.SheetMetal.SheetMetalFormType.BossForm:
                        return bossFormCreator.CreateWrapper(form);
                    case OblaLio.SheetMetal.SheetMetalFormType.CountersinkForm:
                        return countersinkFormCreator.CreateWrapper(form);
                    case OblaLio.SheetMetal.SheetMetalFormType.RaisedCountersinkForm:
                        return raisedCountersinkFormCreator.CreateWrapper(form);
                    case OblaLio.SheetMetal.SheetMetalFormType.CupForm:
                        return cupFormCreator.CreateWrapper(form);
                    case OblaLio.SheetMetal.SheetMetalFormType.KnockoutForm:
                        return knockoutFormCreator.CreateWrapper(form);
                    case OblaLio.SheetMetal.SheetMetalFormType.ExtrusionForm:
                        return extrusionFormCreator.CreateWrapper(form);
                    case OblaLio.SheetMetal.SheetMetalFormType.CustomForm:
                        return customFormCreator.CreateWrapper(form);
                    case OblaLio.SheetMetal.SheetMetalFormType.CardGuideForm:
                        return cardGuideFormCreator.CreateWrapper(form);
                }

                // The kinds without an occurrence wrapper of their own
                return new SheetMetalFormGeneral(form);
            }
        }
    }
}
