/*
 * Builds one shared factory that turns engine evaluation objects into API document-object
 * wrappers, with one creator registered per wrapper kind, both general and master variants,
 * including V10 and V261 types. CreateWrapper and AddWrapper simply forward to that factory.
 */
using CoordinateSystemGeneral = OblaLio.Api.V261.CoordinateSystemGeneral;
using DesignBodyGeneral = OblaLio.Api.V261.DesignBodyGeneral;

namespace OblaLio.Api.V4
{
  internal class DocObjectFactory
  {
    /// <summary>
    /// Assigned only in the static constructor, so it is set before CreateWrapper or AddWrapper can
    /// run.
    /// </summary>
    static readonly ReusableWrapperFactory<IEvaluation, IDocObject> factory;
    /// <summary>
    /// The runtime runs this once, before the first use of either static method, so every creator
    /// below is registered before any wrapper is requested.
    /// </summary>
    static DocObjectFactory()
    {
      factory = new ReusableWrapperFactory<IEvaluation, IDocObject>();
      factory.AddCreator(new DocObjectGeneral.Creator());
      factory.AddCreator(new InstanceGeneral.Creator());
      factory.AddCreator(new ComponentGeneral.Creator());
      factory.AddCreator(new PartGeneral.Creator());
      factory.AddCreator(new DesignBodyGeneral.Creator());
      // DesignFaceGeneral.Creator is tagged with the INominalFace interface, while
      // DesignFace.Creator is tagged with the concrete NominalFace class.
      factory.AddCreator(new DesignFaceGeneral.Creator());
      factory.AddCreator(new DesignEdgeGeneral.Creator());
      factory.AddCreator(new DesignCurveGeneral.Creator());
      factory.AddCreator(new NoteGeneral.Creator());
      factory.AddCreator(new DatumPlaneGeneral.Creator());
      factory.AddCreator(new CoordinateSystemGeneral.Creator());
      factory.AddCreator(new CoordinateAxisGeneral.Creator());
      factory.AddCreator(new DocObject.Creator());
      factory.AddCreator(new Instance.Creator());
      factory.AddCreator(new Component.Creator());
      factory.AddCreator(new Part.Creator());
      factory.AddCreator(new DesignBody.Creator());
      factory.AddCreator(new DesignFace.Creator());
      factory.AddCreator(new DesignEdge.Creator());
      factory.AddCreator(new DesignCurve.Creator());
      factory.AddCreator(new DrawingSheet.Creator());
      factory.AddCreator(new DrawingView.Creator());
      factory.AddCreator(new Note.Creator());
      factory.AddCreator(new DatumPlane.Creator());
      factory.AddCreator(new Layer.Creator());
      factory.AddCreator(new Group.Creator());
      factory.AddCreator(new CoordinateSystem.Creator());
      factory.AddCreator(new CoordinateAxis.Creator());
      // V10: sheet-metal forms and spot-weld joints, masters and occurrences; the form creators
      // choose the wrapper of each kind of form.
      factory.AddCreator(new OblaLio.Api.V10.SheetMetalForm.Creator());
      factory.AddCreator(new OblaLio.Api.V10.SheetMetalFormGeneral.Creator());
      factory.AddCreator(new OblaLio.Api.V10.SpotWeldJoint.Creator());
      factory.AddCreator(new OblaLio.Api.V10.SpotWeldJointGeneral.Creator());
      // V261: block materials, masters and occurrences, and block volumes.
      factory.AddCreator(new OblaLio.Api.V261.BlockMaterialGeneral.Creator());
      factory.AddCreator(new OblaLio.Api.V261.BlockMaterial.Creator());
      factory.AddCreator(new OblaLio.Api.V261.BlockVolumeGeneral.Creator());
    }
    /// <summary>
    /// Returns whatever the shared factory produces for the subject from the creators registered
    /// above.
    /// </summary>
    internal static IDocObject CreateWrapper(IEvaluation subject)
    {
      return factory.CreateWrapper(subject);
    }
    /// <summary>
    /// Gives the shared factory a wrapper that was already built for this subject, rather than
    /// having a creator build one.
    /// </summary>
    internal static void AddWrapper(IEvaluation subject, IDocObject wrapper)
    {
      factory.AddWrapper(subject, wrapper);
    }
  }
}
