/*
 * Runs the rotation factory and the rotation lookup for Matrix as methods of a RemoteObject,
 * converting between wrapped and internal line and matrix types.
 */
using System;
using OblaLio.Geometry;
using ApplicationException = System.ApplicationException;
using Object = System.Object;

namespace OblaLio.Api.V4.Geometry
{
   internal class MatrixSingleCall : RemoteObject
   {
      public Matrix CreateRotation(Line axis, Double angle)
      {
          return Matrix.Wrap(OblaLio.Geometry.Matrix.CreateRotationAboutAxis(Line.Unwrap("axis", axis), angle));
      }

      public bool TryGetRotation(Matrix matrix, out Line axis, out double angle)
      {
          OblaLio.Geometry.ILine tempAxis;
          // The internal call writes angle directly. axis is only wrapped on success; on failure
          // TryGetHelper.Failed sets the out values and supplies the return.
          if (!Matrix.Unwrap("this", matrix).TryGetRotation(out tempAxis, out angle))
              return TryGetHelper.Failed(out axis, out angle);
          axis = Line.Wrap(tempAxis);
          return true;
      }
   }
}
