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
  }
}
