using System;
using System.Collections.Generic;
using OblaLio.Collections;
using Geom = OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
  /// <summary>Describes a bounding volume based on an axis-aligned rectangular solid.</summary>
  [Serializable]
  public struct Box : IEquatable<Box>
  {
    /// <summary>
    /// Readonly, so a Box never changes after it is built. default(Box), and therefore Empty, holds
    /// a default Geom.Box.
    /// </summary>
    readonly Geom.Box subject;

    private Box(Geom.Box subject)
    {
      this.subject = subject;
    }

    /// <summary>
    /// Reads the field through Unwrap, so it never throws, even for a default Box.
    /// </summary>
    Geom.Box Subject
    {
      get
      {
        return Box.Unwrap("this", this);
      }
    }

    internal static Box Wrap(Geom.Box subject)
    {
      return new Box(subject);
    }

    internal static ICollection<Box> Wrap(ICollection<Geom.Box> subjects)
    {
      return CollectionHelper.ConvertAll(subjects, Box.Wrap);
    }

    internal static IList<Box> Wrap(IList<Geom.Box> subjects)
    {
      return ListHelper.ConvertAll(subjects, Box.Wrap);
    }

    /// <summary>
    /// Returns the field as it is. A default Box unwraps to a default Geom.Box.
    /// </summary>
    internal static Geom.Box Unwrap(string argName, Box wrapper)
    {
      return wrapper.subject;
    }

    internal static ICollection<Geom.Box> Unwrap(string argName, ICollection<Box> wrappers)
    {
      return CollectionHelper.ConvertAll(wrappers, delegate(Box wrapper)
      {
        return Box.Unwrap(argName, wrapper);
      });
    }

    internal static IList<Geom.Box> Unwrap(string argName, IList<Box> wrappers)
    {
      return ListHelper.ConvertAll(wrappers, delegate(Box wrapper)
      {
        return Box.Unwrap(argName, wrapper);
      });
    }

    /// <summary>
    /// An empty <see cref="Box"/>
    /// </summary>
    public static readonly Box Empty = new Box();

    #region Equality

    /// <summary>
    /// Both == and GetHashCode use the wrapped Geom.Box, so two Boxes are equal exactly when their
    /// subjects are.
    /// </summary>
    public static bool operator ==(Box a, Box b)
    {
      return a.Subject == b.Subject;
    }

    public static bool operator !=(Box a, Box b)
    {
      return !(a == b);
    }

    public bool Equals(Box other)
    {
      return this == other;
    }

    public override bool Equals(object obj)
    {
      // The type test is false for null and for other types, so Equals(null) returns false without
      // throwing.
      return obj is Box && this == (Box)obj;
    }

    public override int GetHashCode()
    {
      return Subject.GetHashCode();
    }

    #endregion

    #region Factory Methods

    /// <summary>Create a bounding box from a <see cref="Point"/>.</summary>
    /// <returns>Returns a bounding box with the min and max equal to <paramref name="point"/>.</returns>
    public static Box Create(Point point)
    {
      return Box.Wrap(new Geom.Box(Point.Unwrap("point", point)));
    }

    /// <summary>Create a bounding box from a list of <see cref="Point"/>.</summary>
    /// <returns>Returns a bounding box with the min and max encompassing the collection <paramref name="points"/>.</returns>
    public static Box Create(params Point[] points)
    {
      // Array.ConvertAll throws ArgumentNullException when points is null. Each point is unwrapped
      // before the box is built from the array.
      Geom.Point3D[] subjPoints = Array.ConvertAll<Point, Geom.Point3D>(
        points, delegate(Point point)
      {
        return Point.Unwrap("points", point);
      });
      return Box.Wrap(new Geom.Box(subjPoints));
    }

    /// <summary>Create a bounding box from a collection of <see cref="Point"/>.</summary>
    /// <returns>Returns a bounding box with the min and max encompassing the collection <paramref name="points"/>.</returns>
    public static Box Create(ICollection<Point> points)
    {
      return Create(CollectionHelper.ToArray(points));
    }

    #endregion

    #region Properties

    /// <summary>Returns true if this <see cref="Box"/> was constructed by passing a <paramref name="point"/>.</summary>
    /// <value>True if this <see cref="Box"/> was constructed by passing a <paramref name="point"/>.</value>
    public bool IsEmpty
    {
      get
      {
        return Subject.IsEmpty;
      }
    }

    /// <summary>Get the center of the box.</summary>
    /// <value>Returns a <see cref="Point"/> that represents the centroid of this <see cref="Box"/>.</value>
    public Point Center
    {
      get
      {
        return Point.Wrap(Subject.Center);
      }
    }

    /// <summary>Get the box's size as a diagonal vector from the MinCorner to the MaxCorner.</summary>
    /// <value>Returns a <see cref="Vector"/> the represents the <see cref="Vector"/> from the MinCorner to the MaxCorner.</value>
    public Vector Diagonal
    {
      get
      {
        // An empty box reports a zero diagonal before Subject.Size is read. Callers never see what
        // Size gives for an empty Geom.Box.
        if (this.IsEmpty)
          return Vector.Zero;
        return Vector.Wrap(Subject.Size);
      }
    }

    /// <summary>Get the corner of the box that is composed of the minimum value of all the coordinates from the corners.</summary>
    /// <value>The corner of the box that is composed of the minimum value of all the coordinates from the corners.</value>
    public Point MinCorner
    {
      get
      {
        return Point.Wrap(Subject.Minimum);
      }
    }

    /// <summary>Get the corner of the box that is composed of the maximum value of all the coordinates from the corners.</summary>
    /// <value>The corner of the box that is composed of the maximum value of all the coordinates from the corners.</value>
    public Point MaxCorner
    {
      get
      {
        return Point.Wrap(Subject.Maximum);
      }
    }

    /// <summary>Get all of the unique corners of the box.</summary>
    /// <remarks>
    /// A <see cref="Box"/> will have 8 corners.  
    /// However, if the Box contains only one unique <see cref="Point"/>, 
    /// it will only have one corner.
    /// </remarks>
    /// <value><see cref="Point"/> corresponding to the corners of the box.</value>
    public ICollection<Point> Corners
    {
      get
      {
        // An empty box has no corners, so it returns a shared empty collection instead of building
        // a list.
        if (this.IsEmpty)
          return OblaLio.Collections.EmptyCollection<Point>.Default;

        // Drops repeated corners. Where the box has zero extent along an axis, corners coincide. A
        // box from one point gives 1 corner. A box flat in one axis gives 4, and a box flat in two
        // axes gives 2.
        LazyList<Geom.Point3D> actualCorners = new LazyList<Geom.Point3D>();

        Geom.Box subject = Subject;
        foreach (Geom.Point3D corner in subject.Corners)
        {
          // Check for an equivalent point
          if (CollectionContainsPoint(actualCorners.List, corner))
            continue;

          // Add the point
          actualCorners.Add(corner);
        }

        return Point.Wrap(actualCorners.List);
      }
    }

    /// <summary>Checks whether the collection <paramref name="collection"/> contains the Point <paramref name="point"/>.</summary>
    /// <param name="collection">The list of points to search.</param>
    /// <param name="point">The point to search for.</param>
    /// <returns>Returns whether the <paramref name="point"/> exists in the <paramref name="collection"/>.</returns>
    static bool CollectionContainsPoint(ICollection<Geom.Point3D> collection, Geom.Point3D point)
    {
      foreach (Geom.Point3D containsPoint in collection)
      {
        if (containsPoint == point)
          return true;
      }
      return false;
    }

    #endregion

    #region Operations

    /// <summary>Checks whether a <paramref name="point"/> lies within this <see cref="Box"/>.</summary>
    /// <param name="point"><see cref="Point"/> to check for containment.</param>
    /// <returns>Returns whether the <paramref name="point"/> is contained in this bounding box.</returns>
    public bool ContainsPoint(Point point)
    {
      // An empty box contains no point, so the subject is never asked.
      if (this.IsEmpty)
        return false;

      return Subject.Contains(Point.Unwrap("point", point));
    }

    /// <summary><see cref="Plane"/> containment test.</summary>
    /// <param name="plane"><see cref="Plane"/> whose surface is to be tested for containment.</param>
    /// <returns>Returns whether the <paramref name="plane"/> intersects this solid.</returns>
    public bool IntersectsPlane(Plane plane)
    {
      // Unlike ContainsPoint, there is no empty check here. The result for an empty box comes from
      // Geom.Box.IntersectsPlane.
      return Subject.IntersectsPlane(Plane.Unwrap("plane", plane));
    }

    /// <summary>Increase the size of the box in each direction by a specified amount.</summary>
    /// <remarks>This routine creates a new Box of the appropriate extents, the original is not modified.</remarks>
    /// <param name="extent">The amount to increase the size of the box in +x, -x, +y, -y, +z and -z.</param>
    /// <returns>Returns a new instance of <see cref="Box"/> inflated by the specified <paramref name="extent"/>.</returns>
    public Box Inflate(double extent)
    {
      return Box.Wrap(Subject.Inflate(extent));
    }

    /// <summary>Join one bounding box with another.</summary>
    /// <param name="first"><see cref="Box"/> to unite with <paramref name="second"/>.</param>
    /// <param name="second"><see cref="Box"/> to unite with <paramref name="first"/>.</param>
    /// <returns>Returns an instance of <see cref="Box"/> that represents the union of the two boxes.</returns>
    public static Box operator |(Box first, Box second)
    {
      // Unwrap never fails, so Empty and default boxes are passed through. Geom.Box.Unite decides
      // how they combine.
      return Box.Wrap(Geom.Box.Unite(Box.Unwrap("first", first), Box.Unwrap("second", second)));
    }

    /// <summary>Determine overlap of a bounding box with another.</summary>
    /// <param name="first">The <see cref="Box"/> with which to intersect <paramref name="second"/>.</param>
    /// <param name="second">The <see cref="Box"/> with which to intersect <paramref name="first"/>.</param>
    /// <returns>Returns an instance of <see cref="Box"/> that represents the intersection of the two boxes.</returns>
    public static Box operator &(Box first, Box second)
    {
      // Geom.Box.Intersect decides what the result is when the boxes do not overlap.
      return Box.Wrap(Geom.Box.Intersect(Box.Unwrap("first", first), Box.Unwrap("second", second)));
    }

    #endregion
  }
}
