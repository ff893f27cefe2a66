/*
 * Exposes a raised countersink sheet-metal form as a public API object that wraps a master
 * ISheetMetalForm, and creates new ones. The static Create overloads forward to
 * RaisedCountersinkFormStatic, which is built on first use. That class validates the arguments,
 * places a circular outline at the frame on the face, embosses it in the active window's design
 * context, and records the height and diameter as form parameters. The Height and Diameter getters
 * read those parameters back. The nested Creator builds the wrapper for a raw form, and Wrap and
 * Unwrap convert between raw forms and wrappers.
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

  public class RaisedCountersinkForm : SheetMetalForm, IRaisedCountersinkForm
  {
    internal RaisedCountersinkForm(scsmt::ISheetMetalForm subject)
      : base(subject)
    {
    }

    new private scsmt::ISheetMetalForm Subject
    {
      get { return ((scsmt::ISheetMetalForm)(Unwrap("this", this))); }
    }

    #region Static factory methods
    internal new static RaisedCountersinkForm Wrap(scsmt::ISheetMetalForm subject)
    {
      // Casts the base wrapper. If the form behind subject produces a wrapper of another type, the
      // cast throws InvalidCastException.
      return ((RaisedCountersinkForm)(SheetMetalForm.Wrap(subject)));
    }

    internal static ICollection<RaisedCountersinkForm> Wrap(ICollection<scsmt::ISheetMetalForm> subjects)
    {
      return sccoll::CollectionHelper.ToArray(subjects, ((Converter<scsmt::ISheetMetalForm, RaisedCountersinkForm>)(Wrap)));
    }

    internal static IList<RaisedCountersinkForm> Wrap(IList<scsmt::ISheetMetalForm> subjects)
    {
      return sccoll::CollectionHelper.ToArray(subjects, ((Converter<scsmt::ISheetMetalForm, RaisedCountersinkForm>)(Wrap)));
    }

    internal new static scsmt::ISheetMetalForm Unwrap(string argName, RaisedCountersinkForm wrapper)
    {
      return SheetMetalForm.Unwrap(argName, wrapper);
    }

    internal static ICollection<scsmt::ISheetMetalForm> Unwrap(string argName, ICollection<RaisedCountersinkForm> wrappers)
    {
      return sccoll::CollectionHelper.ToArray(wrappers, ((Converter<RaisedCountersinkForm, scsmt::ISheetMetalForm>)((RaisedCountersinkForm wrapper) => Unwrap(argName, wrapper)))
      );
    }

    internal static IList<scsmt::ISheetMetalForm> Unwrap(string argName, IList<RaisedCountersinkForm> wrappers)
    {
      return sccoll::CollectionHelper.ToArray(wrappers, ((Converter<RaisedCountersinkForm, scsmt::ISheetMetalForm>)((RaisedCountersinkForm wrapper) => Unwrap(argName, wrapper))));
    }
    #endregion

    #region IRaisedCountersinkForm Members
    public Moniker<RaisedCountersinkForm> Moniker
    {
      get { return Moniker<RaisedCountersinkForm>.GetMoniker(Subject); }
    }
    Moniker<IRaisedCountersinkForm> IRaisedCountersinkForm.Moniker
    {
      get { return Moniker<IRaisedCountersinkForm>.GetMoniker(Subject); }
    }

    RaisedCountersinkForm IRaisedCountersinkForm.Master
    {
      // This wrapper is the master, so Master returns this and Original returns null. Occurrence
      // wrappers point back here.
      get { return this; }
    }

    IRaisedCountersinkForm IRaisedCountersinkForm.Original
    {
      get { return null; }
    }

    public new IRaisedCountersinkForm GetOccurrence(IList<Instance> instancePath)
    {
      return ((IRaisedCountersinkForm)(base.GetOccurrence(instancePath)));
    }

    public new IRaisedCountersinkForm GetOccurrence(Instance instance)
    {
      return ((IRaisedCountersinkForm)(base.GetOccurrence(instance)));
    }

    public new IRaisedCountersinkForm GetOccurrence(IDocObject companionOcc)
    {
      return ((IRaisedCountersinkForm)(base.GetOccurrence(companionOcc)));
    }

    #region Static creator members
    private static RaisedCountersinkFormStatic factory;

    private static RaisedCountersinkFormStatic Static
    {
      get { return (factory ?? (factory = SingleCall.Create<RaisedCountersinkFormStatic>())); }
    }

    public static RaisedCountersinkForm Create(DesignFace substrate, Frame frame, double height, double diameter)
    {
      return Static.Create(substrate, frame, height, diameter);
    }

    /// <summary>
    /// Overload for a face that may be an occurrence. It returns the occurrence of the new form
    /// matching substrate, not the master.
    /// </summary>
    public static IRaisedCountersinkForm Create(IDesignFace substrate, Frame frame, double height, double diameter)
    {
      return Static.Create(substrate, frame, height, diameter);
    }
    #endregion

    public double Height
    {
      get
      {
        return RemoteObject.Result<double>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new GetValue<double>((() =>
        {
          // Reads the Height parameter that RaisedCountersinkFormStatic.Create stores, with read
          // access on any thread.
          return scsmt::FormHelper.GetLengthParameter(scsmt::SheetMetalFormParameterType.Height, Subject);
        })));
      }
    }

    public double Diameter
    {
      get
      {
        return RemoteObject.Result<double>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new GetValue<double>((() =>
        {
          // The diameter is kept under the OuterDiameter parameter type, the same key Create
          // writes it to. Changing either side alone would make this getter read a missing or
          // different parameter.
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
        return new RaisedCountersinkForm(((scsmt::ISheetMetalForm)(subject)));
      }
    }
  }

  internal class RaisedCountersinkFormStatic : RemoteStatic
  {
    public RaisedCountersinkForm Create(DesignFace substrate, Frame frame, double height, double diameter)
    {
      Argument.ObjectIsNotNull("substrate", substrate);
      // Checks run before the write block, so a null face or a non-positive length fails without
      // changing the document.
      Argument.LengthIsPositive("height", height);
      Argument.LengthIsPositive("diameter", diameter);
      // Creation runs with write access on the main thread.
      return RemoteObject.Result<RaisedCountersinkForm>(RemoteObject.Access.Write, RemoteObject.UseThread.Main, new GetValue<RaisedCountersinkForm>((() =>
      {
        scdoc::INominalFace nominalSubstrate = DesignFace.Unwrap("substrate", substrate);
        scgeom::IFrame geomFrame = OblaLio.Api.V4.Geometry.Frame.Unwrap("frame", frame);
        IList<scgeom::ITrimmedCurve> location;

        {
          scsmt::IFormLocation formLocation = scsmt::FormHelper.GetFormLocation(nominalSubstrate, geomFrame);
          // Maps the frame onto the face to get a form location, then turns a circle of diameter
          // into trimmed curves placed there.
          location = OblaLio.Commands.SheetMetal.CreateFormCommand.CreateTransformedTrimmedCurves(formLocation, (() => OblaLio.Commands.SheetMetal.FormShapeFactory.CreateCircle(diameter, 1)));
        }
        Dictionary<scgeom::ITrimmedCurve, OblaLio.Commands.SheetMetal.EmbossSheetMetalCommand.TrimmedCurveType> trimmedCurves = new Dictionary<scgeom::ITrimmedCurve, OblaLio.Commands.SheetMetal.EmbossSheetMetalCommand.TrimmedCurveType>(location.Count);

        // Every curve of the outline is marked Inner in the map handed to Emboss. With the single
        // circle built above, the map has one entry.
        foreach (scgeom::ITrimmedCurve curve in location)
        {
          trimmedCurves[curve] = OblaLio.Commands.SheetMetal.EmbossSheetMetalCommand.TrimmedCurveType.Inner;
        }
        // Emboss options are derived from height alone; diameter enters only through the outline
        // curves.
        OblaLio.Commands.SheetMetal.EmbossSheetMetalCommand.EmbossOptions options = OblaLio.Commands.SheetMetal.CreateFormCommandBase.CreateFormCountersinkOptions(height);
        // Emboss needs the active window and its design context, so creation depends on there
        // being an active interaction window.
        scinteraction::IInteractionWindow win = scinteraction::InteractionWindow.ActiveWindow;
        scinteraction::IDesignContext designContext = win.GetActiveContext<scinteraction::IDesignContext>();
        {
          ICollection<scdoc::INominalFace> occurredNoms;

          // If Emboss fails, or succeeds but reports no faces, Error.OperationFailed is thrown so
          // that no form object is created without geometry.
          if (!OblaLio.Commands.SheetMetal.EmbossSheetMetalCommand.Emboss(win, designContext, nominalSubstrate, trimmedCurves, options, out occurredNoms))
            throw Error.OperationFailed;
          if (occurredNoms.Count == 0) throw Error.OperationFailed;
          // Height is stored under Height and diameter under OuterDiameter; the Height and
          // Diameter getters read these same keys back.
          Dictionary<scsmt::SheetMetalFormParameterType, scsmt::ISheetMetalObjectParameterValue> dictionary = new Dictionary<scsmt::SheetMetalFormParameterType, scsmt::ISheetMetalObjectParameterValue>() { { scsmt::SheetMetalFormParameterType.Height, new scsmt::SheetMetalObjectLengthParameterValue(height)}, { scsmt::SheetMetalFormParameterType.OuterDiameter, new scsmt::SheetMetalObjectLengthParameterValue(diameter)} };
          return RaisedCountersinkForm.Wrap(scsmt::SheetMetalFormHelper.CreateTypedFormObject(scsmt::SheetMetalFormType.RaisedCountersinkForm, scsmt::SheetMetalFormShape.Circular, dictionary, geomFrame, occurredNoms));
        }
      })));
    }

    public IRaisedCountersinkForm Create(IDesignFace substrate, Frame frame, double height, double diameter)
    {
      Argument.ObjectIsNotNull("substrate", substrate);
      Argument.LengthIsPositive("height", height);
      Argument.LengthIsPositive("diameter", diameter);
      // Creates the form on the master face, with the frame carried into master space, then
      // returns the occurrence matching substrate. The checks above are repeated so that a null
      // substrate raises an argument error before substrate.Master is read.
      RaisedCountersinkForm wrapper = Create(substrate.Master, substrate.TransformToMaster * frame, height, diameter);
      return wrapper.GetOccurrence(((IDocObject)substrate));
    }
  }
}
#pragma warning restore 1591
