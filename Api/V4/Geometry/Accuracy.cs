using Geom = OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
  /// <summary>
  /// Every tolerance here is read from the internal geometry accuracy settings. This class adds
  /// only the two comparers below.
  /// </summary>
  public static class Accuracy
  {
    /// <summary>Return the linear resolution</summary>
    /// <returns>Any distance smaller than this value will be treated as zero.</returns>
    public static double LinearResolution
    {
      get
      {
        return Geom.Accuracy.LengthAccuracy;
      }
    }

    /// <summary>Return the angular resolution</summary>
    /// <returns>Any angular displacement smaller than this will be treated as zero.</returns>
    public static double AngularResolution
    {
      get
      {
        return Geom.Accuracy.AngleAccuracy;
      }
    }

    /// <summary>Check if two lengths are within the linear resolution of each other</summary>
    /// <param name="lengthA">The first value to be checked</param>
    /// <param name="lengthB">The second value to be checked</param>
    /// <returns>True if the difference is less than the resolution.</returns>
    public static bool EqualLengths(double lengthA, double lengthB)
    {
      return Geom.Accuracy.EqualLengths(lengthA, lengthB);
    }

    /// <summary>Check if two areas are within the linear resolution squared of each other</summary>
    /// <param name="areaA">The first value to be checked</param>
    /// <param name="areaB">The second value to be checked</param>
    /// <returns>True if the difference is less than the resolution squared times 10.</returns>
    public static bool EqualAreas(double areaA, double areaB)
    {
      return Geom.Accuracy.EqualAreas(areaA, areaB);
    }

    /// <summary>Check if two volumes are within the linear resolution cubed of each other</summary>
    /// <param name="volumeA">The first value to be checked</param>
    /// <param name="volumeB">The second value to be checked</param>
    /// <returns>True if the difference is less than the resolution squared times 10.</returns>
    public static bool EqualVolumes(double volumeA, double volumeB)
    {
      return Geom.Accuracy.EqualVolumes(volumeA, volumeB);
    }

    /// <summary>Check if two angles are within the angular resolution of each other</summary>
    /// <param name="angleA">The first value to be checked</param>
    /// <param name="angleB">The second value to be checked</param>
    /// <returns>True if the difference is less than the resolution.</returns>
    public static bool EqualAngles(double angleA, double angleB)
    {
      return Geom.Accuracy.EqualAngles(angleA, angleB);
    }

    /// <summary>Check if a length is within the linear resolution of less than zero</summary>
    /// <param name="length">The value to be checked</param>
    /// <returns>True if the value is less than -GetAccuracy(LinearResolution)</returns>
    public static bool LengthIsNegative(double length)
    {
      return Geom.Accuracy.LengthIsNegative(length);
    }

    /// <summary>Check if a length is within the linear resolution of greater than zero</summary>
    /// <param name="length">The value to be checked</param>
    /// <returns>True if the value is greater than GetAccuracy(LinearResolution)</returns>
    public static bool LengthIsPositive(double length)
    {
      return Geom.Accuracy.LengthIsPositive(length);
    }

    /// <summary>Check if a length is within the linear resolution of zero</summary>
    /// <param name="length">The value to be checked</param>
    /// <returns>True if the value is between -GetAccuracy(LinearResolution) and GetAccuracy(LinearResolution)</returns>
    public static bool LengthIsZero(double length)
    {
      return Geom.Accuracy.LengthIsZero(length);
    }

    /// <summary>Check if an angle is within the angular resolution of zero</summary>
    /// <param name="angle">The value to be checked</param>
    /// <returns>True if the value is less than -GetAccuracy(AngularResolution)</returns>
    public static bool AngleIsNegative(double angle)
    {
      return Geom.Accuracy.AngleIsNegative(angle);
    }

    /// <summary>Check if an angle is within the angular resolution of zero</summary>
    /// <param name="angle">The value to be checked</param>
    /// <returns>True if the value is greater than GetAccuracy(AngularResolution)</returns>
    public static bool AngleIsPositive(double angle)
    {
      return Geom.Accuracy.AngleIsPositive(angle);
    }

    /// <summary>Check if an angle is within the angular resolution of zero</summary>
    /// <param name="angle">The value to be checked</param>
    /// <returns>True if the value is between -GetAccuracy(AngularResolution) and GetAccuracy(AngularResolution)</returns>
    public static bool AngleIsZero(double angle)
    {
      return Geom.Accuracy.AngleIsZero(angle);
    }

    /// <summary>Check if the first length is less than the second length</summary>
    /// <param name="lengthA">The first value to be checked</param>
    /// <param name="lengthB">The second value to be checked</param>
    /// <returns>-1 if lengthA is less than lengthB, 1 if lengthB is less than lengthA, and 0 if the two values are equal.</returns>
    public static int CompareLengths(double lengthA, double lengthB)
    {
      // Equality is tested first, so two lengths within resolution compare as 0 even when one is
      // numerically smaller. Tolerance equality is not transitive: a may equal b and b equal c
      // while a is less than c. A sort that uses this comparer can therefore be inconsistent.
      if (EqualLengths(lengthA, lengthB))
        return 0;
      else if (lengthA < lengthB)
        return -1;
      else
        return 1;
    }

    /// <summary>Check if the first angle is less than the second angle</summary>
    /// <param name="angleA">The first value to be checked</param>
    /// <param name="angleB">The second value to be checked</param>
    /// <returns>-1 if angleA is less than angleB, 1 if angleB is less than angleA, and 0 if the two values are equal.</returns>
    public static int CompareAngles(double angleA, double angleB)
    {
      // Same rule as CompareLengths, using the angular resolution. Tolerance equality is not
      // transitive, so angles sorted with this comparer may not be in a consistent order.
      if (EqualAngles(angleA, angleB))
        return 0;
      else if (angleA < angleB)
        return -1;
      else
        return 1;
    }
  }
}
