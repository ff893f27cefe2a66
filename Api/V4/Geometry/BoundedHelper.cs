namespace OblaLio.Api.V4.Geometry
{
  static class BoundedHelper
  {
    /// <summary>
    /// Shared by wrappers of bounded geometry. It bounds the subject after the trans matrix is
    /// applied and wraps the result.
    /// </summary>
    public static Box GetBoundingBox(IWrapper_IBounded wrapper, Matrix trans)
    {
      return Box.Wrap(wrapper.Subject.GetBoundingBox(Matrix.Unwrap("trans", trans)));
    }

    /// <summary>
    /// Bounds the subject after the trans matrix is applied; a tight box of a design body is
    /// taken from the exact extent of its modeler body.
    /// </summary>
    public static Box GetBoundingBox(OblaLio.Geometry.IBounded subject, Matrix trans, bool tight)
    {
      OblaLio.Geometry.Matrix hostTrans = Matrix.Unwrap("trans", trans);
      var body = subject as OblaLio.Modeler.INominalBodyOcc;
      var form = body != null ? body.Master.Form as OblaLio.IBodyForm : null;
      if (tight && form != null)
        return Box.Wrap(form.Body.GetExactCostlyBoundingBox(hostTrans * OblaLio.TransformOcc.GetTransformFromMaster(body)));
      return Box.Wrap(subject.GetBoundingBox(hostTrans));
    }
  }
}
