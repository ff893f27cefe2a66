/*
 * Wraps an occurrence of a raised countersink form (an ISheetMetalFormOcc) so it can be used
 * through IRaisedCountersinkForm, just as the master RaisedCountersinkForm is. Height and Diameter
 * are not stored per occurrence: both getters ask Master, which reads the parameters on the master
 * form. Original and Master come from the base class and are cast to the raised countersink types.
 * Creator builds this wrapper for a raw occurrence, and Wrap and Unwrap convert between raw forms
 * and wrappers.
 */
using System;
using System.Collections.Generic;
using OblaLio.Api.V10;
using OblaLio.Api.V4.Geometry;
using scdoc = OblaLio;
using sccoll = OblaLio.Collections;
using scsmt = OblaLio.SheetMetal;
using scinteraction = OblaLio.UserInterface;
#pragma warning disable 1591

namespace OblaLio.Api.V10
{
  using OblaLio.Api.V4;

  internal class RaisedCountersinkFormGeneral : SheetMetalFormGeneral, IRaisedCountersinkForm
  {
    internal RaisedCountersinkFormGeneral(scsmt::ISheetMetalFormOcc subject)
      : base(subject)
    {
    }

    internal new scsmt::ISheetMetalFormOcc RawSubject
    {
      get { return base.RawSubject; }
    }

    private new scsmt::ISheetMetalFormOcc Subject
    {
      get { return ((scsmt::ISheetMetalFormOcc)(Unwrap("this", this))); }
    }

    #region Static factory methods
    internal new static IRaisedCountersinkForm Wrap(scsmt::ISheetMetalForm subject)
    {
      // Typed as the interface, which both the master and the occurrence wrappers implement. The
      // cast throws InvalidCastException for a wrapper of another form type.
      return ((IRaisedCountersinkForm)(SheetMetalFormGeneral.Wrap(subject)));
    }

    internal static ICollection<IRaisedCountersinkForm> Wrap(ICollection<scsmt::ISheetMetalForm> subjects)
    {
      return sccoll::CollectionHelper.ToArray(subjects, ((Converter<scsmt::ISheetMetalForm, IRaisedCountersinkForm>)(Wrap)));
    }

    internal static IList<IRaisedCountersinkForm> Wrap(IList<scsmt::ISheetMetalForm> subjects)
    {
      return sccoll::CollectionHelper.ToArray(subjects, ((Converter<scsmt::ISheetMetalForm, IRaisedCountersinkForm>)(Wrap)));
    }

    internal new static scsmt::ISheetMetalForm Unwrap(string argName, IRaisedCountersinkForm wrapper)
    {
      return SheetMetalFormGeneral.Unwrap(argName, wrapper);
    }

    internal static ICollection<scsmt::ISheetMetalForm> Unwrap(string argName, ICollection<IRaisedCountersinkForm> wrappers)
    {
      return sccoll::CollectionHelper.ToArray(wrappers, ((Converter<IRaisedCountersinkForm, scsmt::ISheetMetalForm>)((IRaisedCountersinkForm wrapper) => Unwrap(argName, wrapper)))
      );
    }

    internal static IList<scsmt::ISheetMetalForm> Unwrap(string argName, IList<IRaisedCountersinkForm> wrappers)
    {
      return sccoll::CollectionHelper.ToArray(wrappers, ((Converter<IRaisedCountersinkForm, scsmt::ISheetMetalForm>)((IRaisedCountersinkForm wrapper) => Unwrap(argName, wrapper))));
    }
    #endregion

    #region IRaisedCountersinkForm Members
    public Moniker<IRaisedCountersinkForm> Moniker
    {
      get { return Moniker<IRaisedCountersinkForm>.GetMoniker(Subject); }
    }

    public new IRaisedCountersinkForm Original
    {
      get { return ((IRaisedCountersinkForm)(base.Original)); }
    }

    public new RaisedCountersinkForm Master
    {
      // Throws InvalidCastException if the base master is not a RaisedCountersinkForm, so a raised
      // countersink occurrence must have a matching master.
      get { return ((RaisedCountersinkForm)(base.Master)); }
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

    public double Height
    {
      // Delegates to the master, so an occurrence always reports the height stored on its master
      // form.
      get { return Master.Height; }
    }

    public double Diameter
    {
      // Delegates to the master, whose Diameter reads the OuterDiameter parameter.
      get { return Master.Diameter; }
    }
    #endregion

    [Extension(typeof(scsmt::ISheetMetalFormOcc))]
    internal class Creator : WrapperCreator<IEvaluation, IDocObject>
    {
      public override IDocObject CreateWrapper(IEvaluation subject)
      {
        // Registered for ISheetMetalFormOcc. It casts the evaluation, which throws
        // InvalidCastException for any other subject type.
        return new RaisedCountersinkFormGeneral(((scsmt::ISheetMetalFormOcc)(subject)));
      }
    }
  }
}
#pragma warning restore 1591
