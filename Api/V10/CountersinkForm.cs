/*
 * Exposes a countersink sheet-metal form as a public API object that wraps a master
 * ISheetMetalForm, and creates new ones. The static Create overloads forward to
 * CountersinkFormStatic, which is built on first use. That class validates the arguments, places a
 * circular outline at the frame on the face, punches it, and records the inner and outer diameters
 * as form parameters. The InnerDiameter and OuterDiameter getters read those same parameters back.
 * The nested Creator builds the wrapper for a raw form, and Wrap and Unwrap convert between raw
 * forms and wrappers, singly or in collections.
 */
using System;
using System.Collections.Generic;
using OblaLio.Api.V10;
using OblaLio.Api.V4.Geometry;
using scdoc = OblaLio;
using sccoll = OblaLio.Collections;
using scgeom = OblaLio.Geometry;
using scsmt = OblaLio.SheetMetal;
using scinteraction = OblaLio.UserInterface;
#pragma warning disable 1591

namespace OblaLio.Api.V10
{
  using OblaLio.Api.V4;

  public class CountersinkForm : SheetMetalForm, ICountersinkForm
  {
    internal CountersinkForm(scsmt::ISheetMetalForm subject)
      : base(subject)
    {
    }

    new private scsmt::ISheetMetalForm Subject
    {
      get { return ((scsmt::ISheetMetalForm)(Unwrap("this", this))); }
    }

    #region Static factory methods
    internal new static CountersinkForm Wrap(scsmt::ISheetMetalForm subject)
    {
      // Delegates to the base Wrap and casts the result. If the wrapper produced for subject is
      // not a CountersinkForm, the cast throws InvalidCastException.
      return ((CountersinkForm)(SheetMetalForm.Wrap(subject)));
    }

    internal static ICollection<CountersinkForm> Wrap(ICollection<scsmt::ISheetMetalForm> subjects)
    {
      return sccoll::CollectionHelper.ToArray(subjects, ((Converter<scsmt::ISheetMetalForm, CountersinkForm>)(Wrap)));
    }

    internal static IList<CountersinkForm> Wrap(IList<scsmt::ISheetMetalForm> subjects)
    {
      return sccoll::CollectionHelper.ToArray(subjects, ((Converter<scsmt::ISheetMetalForm, CountersinkForm>)(Wrap)));
    }

    internal new static scsmt::ISheetMetalForm Unwrap(string argName, CountersinkForm wrapper)
    {
      return SheetMetalForm.Unwrap(argName, wrapper);
    }

    internal static ICollection<scsmt::ISheetMetalForm> Unwrap(string argName, ICollection<CountersinkForm> wrappers)
    {
      // Each element goes through the single-item Unwrap with the same argName, so a failure on
      // any element is reported under that one argument name.
      return sccoll::CollectionHelper.ToArray(wrappers, ((Converter<CountersinkForm, scsmt::ISheetMetalForm>)((CountersinkForm wrapper) => Unwrap(argName, wrapper)))
      );
    }

    internal static IList<scsmt::ISheetMetalForm> Unwrap(string argName, IList<CountersinkForm> wrappers)
    {
      return sccoll::CollectionHelper.ToArray(wrappers, ((Converter<CountersinkForm, scsmt::ISheetMetalForm>)((CountersinkForm wrapper) => Unwrap(argName, wrapper))));
    }
    #endregion

    #region ICountersinkForm Members
    public Moniker<CountersinkForm> Moniker
    {
      get { return Moniker<CountersinkForm>.GetMoniker(Subject); }
    }
    Moniker<ICountersinkForm> ICountersinkForm.Moniker
    {
      get { return Moniker<ICountersinkForm>.GetMoniker(Subject); }
    }

    /// <summary>
    /// This wrapper is itself the master, so Master returns this and Original returns null.
    /// Occurrence wrappers such as CountersinkFormGeneral reach back here through their Master
    /// property.
    /// </summary>
    CountersinkForm ICountersinkForm.Master
    {
      get { return this; }
    }

    ICountersinkForm ICountersinkForm.Original
    {
      get { return null; }
    }

    public new ICountersinkForm GetOccurrence(IList<Instance> instancePath)
    {
      return ((ICountersinkForm)(base.GetOccurrence(instancePath)));
    }

    public new ICountersinkForm GetOccurrence(Instance instance)
    {
      return ((ICountersinkForm)(base.GetOccurrence(instance)));
    }

    public new ICountersinkForm GetOccurrence(IDocObject companionOcc)
    {
      return ((ICountersinkForm)(base.GetOccurrence(companionOcc)));
    }

    #region Static creator members
    private static CountersinkFormStatic factory;

    private static CountersinkFormStatic Static
    {
      // The factory is created through SingleCall.Create the first time Static is read, and the
      // cached instance in factory is reused after that.
      get { return (factory ?? (factory = SingleCall.Create<CountersinkFormStatic>())); }
    }

    public static CountersinkForm Create(DesignFace substrate, Frame frame, double innerDiameter, double outerDiameter)
    {
      return Static.Create(substrate, frame, innerDiameter, outerDiameter);
    }

    /// <summary>
    /// Overload for a face that may be an occurrence. It returns the occurrence of the new form
    /// that matches substrate, not the master.
    /// </summary>
    public static ICountersinkForm Create(IDesignFace substrate, Frame frame, double innerDiameter, double outerDiameter)
    {
      return Static.Create(substrate, frame, innerDiameter, outerDiameter);
    }
    #endregion

    public double InnerDiameter
    {
      get
      {
        // Reads the InnerDiameter length parameter that CountersinkFormStatic.Create stores on the
        // form. The read runs through RemoteObject with read access on any thread.
        return RemoteObject.Result<double>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new GetValue<double>((() =>
        {
          return scsmt::FormHelper.GetLengthParameter(scsmt::SheetMetalFormParameterType.InnerDiameter, Subject);
        })));
      }
    }

    public double OuterDiameter
    {
      get
      {
        return RemoteObject.Result<double>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new GetValue<double>((() =>
        {
          // Reads the OuterDiameter parameter, which is also the diameter of the circle punched at
          // creation.
          return scsmt::FormHelper.GetLengthParameter(scsmt::SheetMetalFormParameterType.OuterDiameter, Subject);
        })));
      }
    }
    #endregion

    [Extension(typeof(scsmt::ISheetMetalForm))]
    internal class Creator : WrapperCreator<IEvaluation, IDocObject>
    {
      public override IDocObject CreateWrapper(IEvaluation subject)
      {
        return new CountersinkForm(((scsmt::ISheetMetalForm)(subject)));
      }
    }
  }

  internal class CountersinkFormStatic : RemoteStatic
  {
    public CountersinkForm Create(DesignFace substrate, Frame frame, double innerDiameter, double outerDiameter)
    {
      // Validation happens before the write block below is entered, so invalid lengths or a null
      // face fail without touching the document.
      Argument.ObjectIsNotNull("substrate", substrate);
      Argument.LengthIsPositive("innerDiameter", innerDiameter);
      Argument.LengthIsPositive("outerDiameter", outerDiameter);
      return RemoteObject.Result<CountersinkForm>(RemoteObject.Access.Write, RemoteObject.UseThread.Main, new GetValue<CountersinkForm>((() =>
      {
        scdoc::INominalFace nominalSubstrate = DesignFace.Unwrap("substrate", substrate);
        scgeom::IFrame geomFrame = OblaLio.Api.V4.Geometry.Frame.Unwrap("frame", frame);
        IList<scgeom::ITrimmedCurve> location;

        {
          // Maps the frame onto the face to get a form location. A circle of outerDiameter,
          // supplied as a delegate, is then turned into trimmed curves placed at that location.
          scsmt::IFormLocation formLocation = scsmt::FormHelper.GetFormLocation(nominalSubstrate, geomFrame);
          location = OblaLio.Commands.SheetMetal.CreateFormCommand.CreateTransformedTrimmedCurves(formLocation, (() => OblaLio.Commands.SheetMetal.FormShapeFactory.CreateCircle(outerDiameter, 1)));
        }

        {

          ICollection<scdoc::INominalFace> affectedFaces;
          // Punches the outline into the face and passes half of innerDiameter among the settings
          // (an inner diameter of 6 gives 3). If the punch fails, or succeeds but affects no
          // faces, Error.OperationFailed is thrown, so no form object is created without geometry.
          if (!OblaLio.Commands.SheetMetal.PunchSheetMetalCommand.Punch(nominalSubstrate, location, true, 0, System.Math.PI / 4, 0.5 * innerDiameter, out affectedFaces))
          {
            throw Error.OperationFailed;
          }
          else if (affectedFaces.Count == 0) throw Error.OperationFailed;
          // Stores both diameters under their parameter types so the getters can read them back
          // later.
          Dictionary<scsmt::SheetMetalFormParameterType, scsmt::ISheetMetalObjectParameterValue> dictionary = new Dictionary<scsmt::SheetMetalFormParameterType, scsmt::ISheetMetalObjectParameterValue>() { { scsmt::SheetMetalFormParameterType.InnerDiameter, new scsmt::SheetMetalObjectLengthParameterValue(innerDiameter)}, { scsmt::SheetMetalFormParameterType.OuterDiameter, new scsmt::SheetMetalObjectLengthParameterValue(outerDiameter)} };
          return CountersinkForm.Wrap(scsmt::SheetMetalFormHelper.CreateTypedFormObject(scsmt::SheetMetalFormType.CountersinkForm, scsmt::SheetMetalFormShape.Circular, dictionary, geomFrame, affectedFaces));
        }
      })));
    }

    public ICountersinkForm Create(IDesignFace substrate, Frame frame, double innerDiameter, double outerDiameter)
    {
      Argument.ObjectIsNotNull("substrate", substrate);
      Argument.LengthIsPositive("innerDiameter", innerDiameter);
      Argument.LengthIsPositive("outerDiameter", outerDiameter);
      // Builds the form on the master face, with the frame carried into master space by
      // TransformToMaster. The checks above are repeated so that a null substrate raises an
      // argument error instead of failing when substrate.Master is read.
      CountersinkForm wrapper = Create(substrate.Master, substrate.TransformToMaster * frame, innerDiameter, outerDiameter);
      return wrapper.GetOccurrence(((IDocObject)substrate));
    }
  }
}
#pragma warning restore 1591
