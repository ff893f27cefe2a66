using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;

namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a form in a sheet metal.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>
    /// Sheet metal forms are features that create some kind of structure on the sheet metal.
    /// To see how to create some of the different types of forms, have a look at the examples
    /// on the Part class. Also, see the examples for the Feature, since the forms are created using the
    /// same mechanism.
    /// </para>
    /// <para>
    /// Here are a couple of examples that compare the runtime types for forms with their form type:
    /// <example>
    /// The SheetMetalForm refers to the first feature.
    /// <code>
    /// SheetMetalForm smForm = smPart.Features[0] as SheetMetalForm;
    /// if (smForm != null)
    /// {
    ///     switch (smForm.Type)
    ///     {
    ///         case SheetMetalFormType.CupForm:
    ///             Debug.Assert(smForm.GetType() == typeof(CupForm));
    ///             break;
    ///         case ...others
    ///     }
    /// }
    /// </code>
    /// Doing the same as above, except without any side effects:
    /// <code>
    /// SheetMetalForm smForm = smPart.Features[0] as SheetMetalForm;
    /// if (smForm != null)
    /// {
    ///     Type expectedType = null;
    ///     switch (smForm.Type)
    ///     {
    ///         case SheetMetalFormType.CupForm:
    ///             expectedType = typeof(CupForm);
    ///             break;
    ///         case ...others
    ///     }                
    /// 
    ///     Debug.Assert(smForm.GetType() == expectedType);
    /// }
    /// </code>
    /// Or, simpler (incurs a wrapping)
    /// <code>            
    /// SheetMetalForm smForm = smPart.Features[0] as SheetMetalForm;
    /// if (smForm != null)
    /// {
    ///     switch (smForm.Type)
    ///     {
    ///         case SheetMetalFormType.CupForm:
    ///             CupForm cupForm = smForm as CupForm;
    ///             Debug.Assert(cupForm != null);
    ///             break;
    ///         case ...others
    ///     }
    /// }
    /// </code>
    /// </example>
    /// </para>
    /// </remarks>
    public class SheetMetalForm : SheetMetalFeature, ISheetMetalForm
    {
        /// <summary>
        /// Base constructor.
        /// </summary>
        /// <param name="subject">The Modeler object.</param>
        internal SheetMetalForm(OblaLio.SheetMetal.ISheetMetalForm subject)
            : base(subject)
        {
        }
        #region IWrapper<ISheetMetalForm>
        /// <summary>
        /// The <see cref="OblaLio.SheetMetal.ISheetMetalForm"/> for this instance.
        /// </summary>
        private OblaLio.SheetMetal.ISheetMetalForm Subject
        {
            get { return Unwrap("this", this); }
        }
        #endregion

        #region statics
        /// <summary>
        /// Wraps a Modeler <see cref="OblaLio.SheetMetal.ISheetMetalForm"/> into a sheet metal form.
        /// </summary>
        /// <param name="subject">The subject to wrap.</param>
        /// <returns>The wrapped form. A <c>null</c> subject will return a <c>null</c> wrapper.</returns>
        internal static new SheetMetalForm Wrap(OblaLio.SheetMetal.ISheetMetalForm subject)
        {
            return (SheetMetalForm)SheetMetalFeature.Wrap(subject);
        }

        /// <summary>
        /// Wraps a collection of modeler <see cref="OblaLio.SheetMetal.ISheetMetalForm"/>s into an <see cref="ICollection{T}"/> of <see cref="SheetMetalForm"/>s.
        /// </summary>
        /// <param name="subjects">The subjects. May be <c>null</c>.</param>
        /// <returns>The wrapped collection.</returns>
        internal static ICollection<SheetMetalForm> Wrap(ICollection<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        /// <summary>
        /// Wraps a list of modeler <see cref="OblaLio.SheetMetal.ISheetMetalForm"/>s into an <see cref="IList{T}"/> of <see cref="SheetMetalForm"/>s.
        /// </summary>
        /// <param name="subjects">The subjects. May be <c>null</c>.</param>
        /// <returns>The wrapped list.</returns>
        internal static IList<SheetMetalForm> Wrap(IList<OblaLio.SheetMetal.ISheetMetalForm> subjects)
        {
            return CollectionHelper.ToArray(subjects, Wrap);
        }

        /// <summary>
        /// Unwraps a <see cref="SheetMetalForm"/> returning its Modeler object.
        /// </summary>
        /// <param name="argName">The name of the argument being unwrapped.</param>
        /// <param name="wrapper">The wrapper object.</param>
        /// <returns>The unwrapped subject.</returns>
        /// <remarks>In this case null wrappers are OK and will produce null subject.</remarks>
        internal static new OblaLio.SheetMetal.ISheetMetalForm Unwrap(string argName, SheetMetalForm wrapper)
        {
            return (OblaLio.SheetMetal.ISheetMetalForm)SheetMetalFeature.Unwrap(argName, wrapper);
        }

        /// <summary>
        /// Unwraps a collection of <see cref="SheetMetalForm"/>s into an <see cref="ICollection{ISheetMetalForm}"/>.
        /// </summary>
        /// <param name="argName">The name of the argument being unwrapped.</param>
        /// <param name="wrappers">The wrappers. May not be <c>null</c>.</param>
        /// <returns>The unwrapped collection.</returns>
        /// <remarks>Wrapper null entries will produce null subjects.</remarks>
        internal static ICollection<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(string argName, ICollection<SheetMetalForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Unwraps a list of <see cref="SheetMetalForm"/>s into an <see cref="IList{ISheetMetalForm}"/>.
        /// </summary>
        /// <param name="argName">The name of the argument being unwrapped.</param>
        /// <param name="wrappers">The wrappers. May not be <c>null</c>.</param>
        /// <returns>The unwrapped list.</returns>
        /// <remarks>Wrapper null entries will produce null subjects.</remarks>
        internal static IList<OblaLio.SheetMetal.ISheetMetalForm> Unwrap(string argName, IList<SheetMetalForm> wrappers)
        {
            return CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper));
        }
        #endregion

        #region ISheetMetalForm properties
        /// <summary>
        /// Gets the moniker that identifies this sheet metal form.
        /// </summary>
        public Moniker<SheetMetalForm> Moniker
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return V4.Moniker<SheetMetalForm>.GetMoniker(Subject); }
        }

        Moniker<ISheetMetalForm> ISheetMetalForm.Moniker
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return V4.Moniker<ISheetMetalForm>.GetMoniker(Subject); }
        }
        #endregion

        #region ISheetMetalForm Members

        SheetMetalForm ISheetMetalForm.Master
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this; }
        }

        ISheetMetalForm ISheetMetalForm.Original
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
        }

        #region IHasOcc<ISheetMetalForm> Members

        /// <summary>
        /// Access this <see cref="ISheetMetalForm"/> as an occurrence found by following the
        /// list of instances.
        /// </summary>
        /// <param name="instancePath">The instance path. Cannot be null or empty.</param>
        /// <returns>An occurrence of this instance.</returns>
        public new ISheetMetalForm GetOccurrence(IList<Instance> instancePath)
        {
            return (ISheetMetalForm)base.GetOccurrence(instancePath);
        }

        /// <summary>
        /// Access this instance as an occurrence of one of the owner's instances.
        /// </summary>
        /// <param name="instance">The instance. Cannot be <c>null</c>.</param>
        /// <returns>An occurrence of this object with one assembly level of context.</returns>
        /// <exception cref="T:System.InvalidOperationException">If <paramref name="instance"/> is not an instance
        /// of this object's owner.</exception>
        public new ISheetMetalForm GetOccurrence(Instance instance)
        {
            return (ISheetMetalForm)base.GetOccurrence(instance);
        }

        /// <summary>
        /// Gets the occurrence of this object identified by the companion occurrence.
        /// </summary>
        /// <param name="companionOcc">The companion occurrence.</param>
        /// <returns>The companion's wrapped subject as an occurrence of this object.</returns>
        /// <exception cref="T:System.ArgumentNullException">If <paramref name="companionOcc">companionOcc</paramref> is <c>null</c>.</exception>
        /// <exception cref="T:System.ArgumentException">If the companion is not an occurrence of this object's <see href="HasOcc<ISheetMetalForm>.Master">Master</see>.</exception>
        public new ISheetMetalForm GetOccurrence(IDocObject companionOcc)
        {
            return (ISheetMetalForm)base.GetOccurrence(companionOcc);
        }
        #endregion
        #endregion

        #region ISheetMetalForm implementation
        IDesignFace ISheetMetalForm.Substrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Substrate; }
        }
        #endregion

        #region SheetMetalForm API
        /// <summary>
        /// The face in the part that this form is in.
        /// </summary>
        public DesignFace Substrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                    {
                        INominalFace nomFace = OblaLio.SheetMetal.SheetMetalFormHelper.GetSubstrateFace(Subject);
                        if (nomFace == null)
                            throw OblaLio.Api.V4.Error.OperationFailed;
                        return DesignFace.Wrap(nomFace);
                    });
            }
        }

        ///<summary>
        /// Is this a cutout.
        ///</summary>
        ///<returns><c>true</c> if the form is a cutout, else <c>false</c>.</returns>
        public bool IsCutout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => OblaLio.SheetMetal.SheetMetalFormHelper.IsCutout(Subject)); }
        }
        #endregion

        /// <summary>
        /// The outline trimmed curves.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Only cutout forms, knock out forms, extrusions, cups and countersinks can contain outlines.
        /// The outline is relative to the face the form is attached to.
        /// </para>
        /// <para>
        /// Outlines must have a minimum size. The most simple outline is a circlular outline, which can
        /// have an arbitrarily small radius but cannot be zero. All non-circular outlines must be bounded by
        /// a circle with radius &gt;= <see cref="OblaLio.Api.V10.ApiLimits">ApiLimits.Geometry.MinResNormal</see> and a center
        /// at the origin of the surface frame.
        /// </para>
        /// </remarks>
        public ICollection<OblaLio.Api.V4.Geometry.ITrimmedCurve> Outline
        {
            get
            {
                return
                    RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                                        () =>
                                            {
                                                ICollection<OblaLio.Geometry.ITrimmedCurve> definingOutline;
                                                if (
                                                    FormHelper.TryGetDefiningOutline(Subject, out definingOutline))
                                                    return
                                                        OblaLio.Api.V4.Geometry.TrimmedCurve.Wrap(
                                                            definingOutline);
                                                definingOutline = OblaLio.SheetMetal.SheetMetalFormHelper.GetOutline(Subject,
                                                                                                                        null);
                                                if (definingOutline == null)
                                                    throw OblaLio.Api.V4.Error.OperationFailed;

                                                return
                                                    OblaLio.Api.V4.Geometry.TrimmedCurve.Wrap(definingOutline);
                                            });
            }
        }

        public OblaLio.Api.V4.Geometry.Frame Frame
        {
            get
            {
                return
                    RemoteObject.Result(
                        RemoteObject.Access.Read,
                        RemoteObject.UseThread.Any,
                        () =>
                            {
                                return V4.Geometry.Frame.Wrap(Subject.Frame);
                            });
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                                      () =>
                                          {
                                              var form = Subject;
                                              OblaLio.Geometry.IFrame modFrame = V4.Geometry.Frame.Unwrap("value", value);
                                              // Make sure that the frame lies within the face of the material
                                              OblaLio.Geometry.IPlane face = OblaLio.SheetMetal.SheetMetalFormHelper.GetSubstrateFace(form).ModelerFace.GetGeometry<OblaLio.Geometry.IPlane>();
                                              if(!face.ContainsPoint(modFrame.Origin) || !modFrame.DirZ.IsParallelTo(face.DirZ))
                                                  throw new ArgumentException("The frame does not lie in the substrate face.", "value");
                                              form.Frame = modFrame;
                                          });
            }
        }

        static readonly WrapperCreator<IEvaluation, IDocObject> cupFormCreator = new CupForm.Creator();
        #region Sheet Metal Form Wrapper Creators
        static readonly WrapperCreator<IEvaluation, IDocObject> cutoutFormCreator = new CutoutForm.Creator();

        static readonly WrapperCreator<IEvaluation, IDocObject> extrusionFormCreator = new ExtrusionForm.Creator();

        static readonly WrapperCreator<IEvaluation, IDocObject> knockoutFormCreator = new KnockoutForm.Creator();

        static readonly WrapperCreator<IEvaluation, IDocObject> countersinkFormCreator = new CountersinkForm.Creator();

        static readonly WrapperCreator<IEvaluation, IDocObject> raisedCountersinkFormCreator = new RaisedCountersinkForm.Creator();

        static readonly WrapperCreator<IEvaluation, IDocObject> threadPunchFormCreator = new ThreadPunchForm.Creator();

        static readonly WrapperCreator<IEvaluation, IDocObject> bridgeFormCreator = new BridgeForm.Creator();

        static readonly WrapperCreator<IEvaluation, IDocObject> cardGuideFormCreator = new CardGuideForm.Creator();

        static readonly WrapperCreator<IEvaluation, IDocObject> louverFormCreator = new LouverForm.Creator();

        static readonly WrapperCreator<IEvaluation, IDocObject> bossFormCreator = new BossForm.Creator();

        static readonly WrapperCreator<IEvaluation, IDocObject> customFormCreator = new CustomForm.Creator();

        [Extension(typeof(SheetMetal.ISheetMetalForm))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                OblaLio.SheetMetal.ISheetMetalForm sheetMetalForm = subject as OblaLio.SheetMetal.ISheetMetalForm;
                if (sheetMetalForm != null)
                {
                    switch (sheetMetalForm.Type)
                    {
                        case OblaLio.SheetMetal.SheetMetalFormType.CutoutForm:
                            return cutoutFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.CountersinkForm:
                            return countersinkFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.KnockoutForm:
                            return knockoutFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.ExtrusionForm:
                            return extrusionFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.CupForm:
                            return cupFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.RaisedCountersinkForm:
                            return raisedCountersinkFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.ThreadPunchForm:
                            return threadPunchFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.BridgeForm:
                            return bridgeFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.CardGuideForm:
                            return cardGuideFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.LouverForm:
                            return louverFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.BossForm:
                            return bossFormCreator.CreateWrapper(sheetMetalForm);
                        case OblaLio.SheetMetal.SheetMetalFormType.CustomForm:
                            return customFormCreator.CreateWrapper(sheetMetalForm);
                    }
                }

                // This is only reached if the form type was unknown to the switch statement
                return new SheetMetalForm(((OblaLio.SheetMetal.ISheetMetalForm)subject));
            }
        }
        #endregion
    }
}
