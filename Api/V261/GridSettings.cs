using OblaLio.Geometry;

namespace OblaLio.Api.V261
{
  /// <summary>
  /// Describes grid spacing settings, using immutable value semantics.
  /// </summary>
  [System.Diagnostics.DebuggerDisplay(
    "MajorGridSize = {MajorGridSize}, MinorsPerMajor = {MinorsPerMajor}")]
  [System.Serializable]
  public struct GridSettings : System.IEquatable<GridSettings>
  {
    /// <summary>
    /// Accepts the major grid size and calculates the minor grid size.
    /// </summary>
    public static GridSettings CreateFromMajorSize(
      double majorGridSize, int minorsPerMajor)
    {
      Argument.LengthIsPositive("majorGridSize", majorGridSize);
      Argument.ValueIsPositive("minorsPerMajor", minorsPerMajor);

      // Only the minor size is stored, so the major size is divided down here and rebuilt by
      // multiplication: 10 with 4 minors stores 2.5. The count check above keeps the divisor
      // nonzero.
      return new GridSettings(
        majorGridSize / minorsPerMajor, minorsPerMajor);
    }

    /// <summary>
    /// Accepts the minor grid size and calculates the major grid size.
    /// </summary>
    public static GridSettings CreateFromMinorSize(
      double minorGridSize, int minorsPerMajor)
    {
      Argument.LengthIsPositive("minorGridSize", minorGridSize);
      Argument.ValueIsPositive("minorsPerMajor", minorsPerMajor);

      return new GridSettings(minorGridSize, minorsPerMajor);
    }

    /// <summary>
    /// The major size is never stored, so the two spacings cannot disagree. A default instance has
    /// both fields zero without passing the argument checks.
    /// </summary>
    private readonly double minorGridSize;
    private readonly int minorsPerMajor;

    private GridSettings(double minorGridSize, int minorsPerMajor)
    {
      this.minorGridSize = minorGridSize;
      this.minorsPerMajor = minorsPerMajor;
    }

    /// <summary>
    /// The spacing between the major grid lines, in
    /// <see cref="OblaLio.Api.V261.Document.Units"/>.
    /// </summary>
    public double MajorGridSize
    {
      get { return minorGridSize * minorsPerMajor; }
    }

    /// <summary>
    /// The spacing between the minor grid lines, in
    /// <see cref="OblaLio.Api.V261.Document.Units"/>.
    /// </summary>
    public double MinorGridSize
    {
      get { return minorGridSize; }
    }

    /// <summary>
    /// The number of minor grid intervals per major grid interval.
    /// </summary>
    public int MinorsPerMajor
    {
      get { return minorsPerMajor; }
    }

    /// <inheritdoc cref="System.IEquatable{T}.Equals(T)"/>
    public static bool operator ==(GridSettings first, GridSettings second)
    {
      // Counts must match exactly. Only minor spacings are compared within length tolerance.
      return first.minorsPerMajor == second.minorsPerMajor
        && Accuracy.EqualLengths(first.minorGridSize, second.minorGridSize);
    }

    /// <summary>
    /// Determines if two instances have different values.
    /// </summary>
    public static bool operator !=(GridSettings first, GridSettings second)
    {
      return !(first == second);
    }

    /// <inheritdoc cref="System.IEquatable{T}.Equals(T)"/>
    public bool Equals(GridSettings other)
    {
      return this == other;
    }

    /// <inheritdoc cref="System.IEquatable{T}.Equals(T)"/>
    public override bool Equals(object obj)
    {
      // A null or differently typed object returns false before the cast runs.
      return obj is GridSettings && this == (GridSettings)obj;
    }
    
    /// <summary>
    /// Not supported; always throws <see cref="System.InvalidOperationException"/>.
    /// </summary>
    public override int GetHashCode()
    {
      // Values equal within tolerance could give different hashes, so instances cannot be keys in
      // hashed collections.
      throw new System.InvalidOperationException();
    }
  }
}
