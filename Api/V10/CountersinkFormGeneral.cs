/*
 * Wraps an occurrence of a countersink form (an ISheetMetalFormOcc) so it can be used through
 * ICountersinkForm, just as the master CountersinkForm is. Diameters are not stored per
 * occurrence: each getter asks Master, which reads the parameters on the master form. Original and
 * Master come from the base class and are cast to the countersink types. Creator builds this
 * wrapper for a raw occurrence.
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

  internal class CountersinkFormGeneral : SheetMetalFormGeneral, ICountersinkForm
  {
    internal CountersinkFormGeneral(scsmt::ISheetMetalFormOcc subject)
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
    internal new static ICountersinkForm Wrap(scsmt::ISheetMetalForm subject)
    {
      // The result is typed as the interface, which both CountersinkForm and
      // CountersinkFormGeneral implement. The cast throws InvalidCastException for a wrapper of
      // another form type.
      return ((ICountersinkForm)(SheetMetalFormGeneral.Wrap(subject)));
    }

    internal static ICollection<ICountersinkForm> Wrap(ICollection<scsmt::ISheetMetalForm> subjects)
    {
      return sccoll::CollectionHelper.ToArray(subjects, ((Converter<scsmt::ISheetMetalForm, ICountersinkForm>)(Wrap)));
    }

    internal static IList<ICountersinkForm> Wrap(IList<scsmt::ISheetMetalForm> subjects)
    {
      return sccoll::CollectionHelper.ToArray(subjects, ((Converter<scsmt::ISheetMetalForm, ICountersinkForm>)(Wrap)));
    }

    internal new static scsmt::ISheetMetalForm Unwrap(string argName, ICountersinkForm wrapper)
    {
      return SheetMetalFormGeneral.Unwrap(argName, wrapper);
    }

    internal static ICollection<scsmt::ISheetMetalForm> Unwrap(string argName, ICollection<ICountersinkForm> wrappers)
    {
      return sccoll::CollectionHelper.ToArray(wrappers, ((Converter<ICountersinkForm, scsmt::ISheetMetalForm>)((ICountersinkForm wrapper) => Unwrap(argName, wrapper)))
      );
    }

    internal static IList<scsmt::ISheetMetalForm> Unwrap(string argName, IList<ICountersinkForm> wrappers)
    {
      return sccoll::CollectionHelper.ToArray(wrappers, ((Converter<ICountersinkForm, scsmt::ISheetMetalForm>)((ICountersinkForm wrapper) => Unwrap(argName, wrapper))));
    }
    #endregion

    #region ICountersinkForm Members
    public Moniker<ICountersinkForm> Moniker
    {
      get { return Moniker<ICountersinkForm>.GetMoniker(Subject); }
    }

    public new ICountersinkForm Original
    {
      get { return ((ICountersinkForm)(base.Original)); }
    }

    public new CountersinkForm Master
    {
      // Throws InvalidCastException if the base master is not a CountersinkForm, so a countersink
      // occurrence must have a countersink master.
      get { return ((CountersinkForm)(base.Master)); }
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

    public double InnerDiameter
    {
      // Delegates to the master wrapper, so an occurrence always reports the diameters stored on
      // its master form.
      get { return Master.InnerDiameter; }
    }

    public double OuterDiameter
    {
      get { return Master.OuterDiameter; }
    }
    #endregion

    [Extension(typeof(scsmt::ISheetMetalFormOcc))]
    internal class Creator : WrapperCreator<IEvaluation, IDocObject>
    {
      public override IDocObject CreateWrapper(IEvaluation subject)
      {
        // Registered for ISheetMetalFormOcc, the occurrence counterpart of the ISheetMetalForm
        // registration on CountersinkForm.Creator.
        return new CountersinkFormGeneral(((scsmt::ISheetMetalFormOcc)(subject)));
      }
    }
  }
}
#pragma warning restore 1591
