/*
 * Value wrapper around the internal geometry matrix. Each member unwraps to the internal matrix,
 * does the work there and wraps the result again. A wrapper whose field is null, such as
 * default(Matrix), unwraps to the internal identity, which is what makes Identity and an
 * uninitialised Matrix usable. Rotation creation and lookup go through a fresh MatrixSingleCall.
 * The other factories and the multiplication operators call the internal matrix directly.
 */
using System;
using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Geometry;
using ApplicationException = System.ApplicationException;
using Object = System.Object;

namespace OblaLio.Api.V4.Geometry
{
   [Serializable()]
   public struct Matrix : IEquatable<Matrix>
   {
      /// <summary>
      /// Null for default(Matrix). Apart from the constructor, the field is read only in Unwrap,
      /// which turns null into identity.
      /// </summary>
      private readonly OblaLio.Geometry.Matrix subject;

      #region Construction
      private Matrix(OblaLio.Geometry.Matrix subject)
      {
         this.subject = subject;
      }
      private OblaLio.Geometry.Matrix Subject
      {
         get
         {
            return Unwrap("this", this);
         }
      }

      internal static Matrix Wrap(OblaLio.Geometry.Matrix subject)
      {
         return new Matrix(subject);
      }

      internal static ICollection<Matrix> Wrap(ICollection<OblaLio.Geometry.Matrix> subjects)
      {
         return CollectionHelper.ConvertAll(subjects, Wrap);
      }

      internal static IList<Matrix> Wrap(IList<OblaLio.Geometry.Matrix> subjects)
      {
         return ListHelper.ConvertAll(subjects, Wrap);
      }

      internal static OblaLio.Geometry.Matrix Unwrap(String argName, Matrix wrapper)
      {
         return wrapper.subject ?? OblaLio.Geometry.Matrix.Identity;
      }

      internal static ICollection<OblaLio.Geometry.Matrix> Unwrap(String argName, ICollection<Matrix> wrappers)
      {
         return CollectionHelper.ConvertAll(wrappers,
            delegate(Matrix wrapper)
            {
               return Unwrap(argName, wrapper);
            });
      }

      internal static IList<OblaLio.Geometry.Matrix> Unwrap(String argName, IList<Matrix> wrappers)
      {
         return ListHelper.ConvertAll(wrappers,
            delegate(Matrix wrapper)
            {
               return Unwrap(argName, wrapper);
            });
      }
      #endregion Construction

      #region Equality Protocol
      /// <summary>
      /// Compares the unwrapped matrices, so default(Matrix) is equal to a wrapper holding the
      /// internal identity exactly when the internal == says so. GetHashCode hashes the same
      /// unwrapped value, keeping the two in step.
      /// </summary>
      public static bool operator ==(Matrix a, Matrix b)
      {
         return a.Subject == b.Subject;
      }

      public static bool operator !=(Matrix a, Matrix b)
      {
         return !(a == b);
      }

      public bool Equals(Matrix other)
      {
         return this == other;
      }

      public override bool Equals(Object obj)
      {
         return (obj is Matrix) && this == (Matrix)obj;
      }

      public override int GetHashCode()
      {
         return Subject.GetHashCode();
      }
      #endregion Equality Protocol

      #region Low Level Accessors
      /// <summary>
      /// A new MatrixSingleCall on every access; the struct keeps no instance of it.
      /// </summary>
      private static MatrixSingleCall SingleCall
      {
         get
         {
            return new MatrixSingleCall();
         }
      }

      public bool IsIdentity
      {
         get
         {
            return Subject.IsIdentity;
         }
      }

      /// <summary>
      /// default(Matrix) has a null field, which Unwrap turns into the internal identity.
      /// </summary>
      public static readonly Matrix Identity = default(Matrix);
      #endregion Low Level Accessors

      #region Decomposition
      public static Matrix CreateTranslation(Vector translation)
      {
         return Wrap(OblaLio.Geometry.Matrix.CreateTranslation(Vector.Unwrap("translation", translation)));
      }

      public static Matrix CreateScale(Double scale, Point point)
      {
         // scale is checked with Argument.LengthIsPositive before any matrix is built.
         Argument.LengthIsPositive("scale", scale);
         return Wrap(OblaLio.Geometry.Matrix.CreateScaleAboutPoint(scale, Point.Unwrap("point", point)));
      }

      public static Matrix CreateRotation(Line axis, Double angle)
      {
         return SingleCall.CreateRotation(axis, angle);
      }

      public static Matrix CreateMapping(Frame frame)
      {
         return Wrap(OblaLio.Geometry.Matrix.CreateTransformToFrame(Frame.Unwrap("frame", frame)));
      }

      public Vector Translation
      {
         get
         {
             var internalMatrix = Subject;
             return Vector.Wrap(internalMatrix.Translation);
         }
      }

      public double Scale
      {
         get
         {
            return Subject.Scale;
         }
      }

      public Matrix RotationElement
      {
         get
         {
            return Wrap(Subject.RotationElement);
         }
      }

      public Matrix TranslationElement
      {
         get
         {
            return Wrap(Subject.TranslationElement);
         }
      }

      public Matrix ScaleElement
      {
         get
         {
            return Wrap(Subject.ScaleElement);
         }
      }

      /// <summary>
      /// Unlike TranslationElement, the translation part here is rebuilt from Translation
      /// multiplied by Scale. A translation of (1, 2, 3) with scale 2 gives a translation matrix
      /// for (2, 4, 6). Scale and rotation are the internal elements, wrapped as they are.
      /// </summary>
      public void Decompose(out Matrix scale, out Matrix translation, out Matrix rotation)
      {
          var internalThis = Subject;
          translation = Matrix.CreateTranslation(Vector.Wrap(internalThis.Translation * internalThis.Scale));
          scale = Matrix.Wrap(internalThis.ScaleElement);
          rotation = Matrix.Wrap(internalThis.RotationElement);
      }

      /// <summary>
      /// Row and column go straight to the internal indexer, which decides the valid range.
      /// </summary>
      public double this[int row, int column]
      {
         get
         {
            return Subject[row, column];
         }
      }

      public Matrix Inverse
      {
         get
         {
            return Wrap(Subject.Inverse);
         }
      }

      /// <summary>
      /// Goes through MatrixSingleCall, which unwraps this matrix itself and fills both out values.
      /// </summary>
      public bool TryGetRotation(out Line axis, out double angle)
      {
          return SingleCall.TryGetRotation(this, out axis, out angle);
      }
      #endregion Decomposition

      #region Operators
      public static Matrix operator *(Matrix matrixA, Matrix matrixB)
      {
         return Wrap(Unwrap("matrixA", matrixA) * Unwrap("matrixB", matrixB));
      }

      /// <summary>
      /// Builds a new internal frame from the given frame and this matrix through the internal
      /// Frame constructor, then wraps it.
      /// </summary>
      public static Frame operator *(Matrix matrix, Frame frame)
      {
         return Frame.Wrap(new OblaLio.Geometry.Frame(Frame.Unwrap("frame",frame), Unwrap("matrix", matrix)));
      }

      public static Box operator *(Matrix matrix, Box box)
      {
         return Box.Wrap(Unwrap("matrix", matrix) * Box.Unwrap("box", box));
      }

      public static Point operator *(Matrix matrix, Point point)
      {
         return Point.Wrap(Unwrap("matrix", matrix) * Point.Unwrap("point", point));
      }

      public static Vector operator *(Matrix matrix, Vector vec)
      {
         return Vector.Wrap(Unwrap("matrix", matrix) * Vector.Unwrap("vec", vec));
      }

      public static Direction operator *(Matrix matrix, Direction dir)
      {
         return Direction.Wrap(Unwrap("matrix", matrix) * Direction.Unwrap("dir", dir));
      }

      /// <summary>
      /// Applies the matrix to a bare length and returns the internal result as is, since a Double
      /// needs no wrapper.
      /// </summary>
      public static Double operator *(Matrix matrix, Double length)
      {
         return Unwrap("matrix", matrix) * length;
      }
      #endregion Operators

   }
}
