namespace OblaLio.Api.V4
{
  using OblaLio.Api.V4.Geometry;
  using OblaLio.Api.V4.Modeler;
  using OblaLio.Collections;
  using System.Collections.Generic;

  /// <summary>Represents a design of an edge in the Document.</summary>
  /// <preliminary/>
  /// <include file='RefContent.xml' path='reference/class[@name="DesignEdge"]/*' />
  public class DesignEdge : DocObject, IDesignEdge, IWrapper_IBounded
  {
    /// <summary>
    /// Instances come from the Creator below through the wrapper registry rather than from callers.
    /// </summary>
    internal DesignEdge(INominalEdge subject)
      : base(subject)
    { }

    private INominalEdge Subject
    {
      // Passing "this" as the argument name makes an unwrap failure report the wrapper itself as
      // the bad argument.
      get { return Unwrap("this", this); }
    }

    /// <summary>
    /// The cast relies on the registry mapping a NominalEdge subject to DesignEdge, as the Creator
    /// attribute below registers it.
    /// </summary>
    internal static new DesignEdge Wrap(INominalEdge subject)
    {
      return (DesignEdge)DocObject.Wrap(subject);
    }
    internal static new ICollection<DesignEdge> Wrap(ICollection<INominalEdge> subjects)
    {
      return CollectionHelper.ConvertAll(subjects, Wrap);
    }
    internal static new IList<DesignEdge> Wrap(IList<INominalEdge> subjects)
    {
      return ListHelper.ConvertAll(subjects, Wrap);
    }

    internal static new INominalEdge Unwrap(string argName, DesignEdge wrapper)
    {
      return (INominalEdge)DocObject.Unwrap(argName, wrapper);
    }
    internal static new ICollection<INominalEdge> Unwrap(string argName, ICollection<DesignEdge> wrappers)
    {
      // The captured argName makes every element that fails report the same caller argument.
      return CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
    }
    internal static new IList<INominalEdge> Unwrap(string argName, IList<DesignEdge> wrappers)
    {
      return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
    }

    /// <summary>Gets a device-independent representation of this selection object.</summary>
    /// <preliminary/>
    /// <value>A device-independent representation of this selection object.</value>
    public Moniker<DesignEdge> Moniker
    {
      get { return Moniker<DesignEdge>.GetMoniker(Subject); }
    }
    Moniker<IDesignEdge> IDesignEdge.Moniker
    {
      get { return Moniker<IDesignEdge>.GetMoniker(Subject); }
    }

    /// <summary>Gets the reference to the definition object this object corresponds to.</summary>
    /// <value>
    /// Based on the object type, the master is the following:
    /// 	<list type="table">
    /// 		<listheader>
    /// 			<term>For this...</term>
    /// 			<description>The master is...</description>
    /// 		</listheader>
    /// 		<item>
    /// 			<term><see cref="Part"/></term>
    /// 			<description>The <see cref="Part"/> (itself).</description>
    /// 		</item>
    /// 		<item>
    /// 			<term><see cref="Component"/></term>
    /// 			<description>The <see cref="Part"/> object that it occurs (recursively).</description>
    /// 		</item>
    /// 		<item>
    /// 			<term><see cref="Instance"/></term>
    /// 			<description>The <see cref="DesignEdge"/> on the model that it occurs.</description>
    /// 		</item>
    /// 		<item>
    /// 			<term><see cref="Design"/></term>
    /// 			<description>The <see cref="DesignEdge"/> (itself).</description>
    /// 		</item>
    /// 	</list>
    /// </value>
    /// <remarks>Use <see cref="GetOccurrence(IDocObject)"/> to reverse the mapping.</remarks>
    DesignEdge IDesignEdge.Master
    {
      // A design edge is its own master, matching the Design row of the table above.
      get { return this; }
    }

    /// <summary>Gets the reference to the original object this object was copied from.</summary>
    /// <value><para>null if this object is the original, or if the original is lost or unavailable.</para></value>
    IDesignEdge IDesignEdge.Original
    {
      // This wrapper never reports an original, so callers always get null here.
      get { return null; }
    }

    /// <summary>Gets the reference the corresponding object of the given occurrence.</summary>
    /// <param name="instancePath"> A list of component instances in top-down order.</param>
    /// <returns>If the object (or an ancestor of the object) is used by the given occurrence, this method returns the corresponding object.</returns>
    /// <remarks><para>BEHAVIOR NOTES</para></remarks>
    public new IDesignEdge GetOccurrence(IList<Instance> instancePath)
    {
      return (IDesignEdge)base.GetOccurrence(instancePath);
    }
    /// <summary>Gets the reference the corresponding object of the given occurrence.</summary>
    /// <param name="instance"> An instance to use.</param>
    /// <returns>If the object (or an ancestor of the object) is used by the given occurrence, this method returns the corresponding object.</returns>
    /// <remarks><para>BEHAVIOR NOTES</para></remarks>
    public new IDesignEdge GetOccurrence(Instance instance)
    {
      return (IDesignEdge)base.GetOccurrence(instance);
    }

    /// <summary>Gets the reference the corresponding object of the given occurrence.</summary>
    /// <param name="companionOcc">A related occurrence to use.</param>
    /// <returns>If the object (or an ancestor of the object) is used by the given occurrence, this method returns the corresponding object.</returns>
    /// <remarks><para>BEHAVIOR NOTES</para></remarks>
    public new IDesignEdge GetOccurrence(IDocObject companionOcc)
    {
      return (IDesignEdge)base.GetOccurrence(companionOcc);
    }

    /// <summary>Gets the design body owning this edge.</summary>
    /// <preliminary/>
    /// <value>The <see cref="DesignBody"/> for the design edge.</value>
    public new DesignBody Parent
    {
      get { return (DesignBody)base.Parent; }
    }
    IDesignBody IDesignEdge.Parent
    {
      get { return Parent; }
    }

    /// <summary>Gets the list of faces bounding this edge.</summary>
    /// <preliminary/>
    /// <value>The list of faces bounding this edge.</value>
    public ICollection<DesignFace> Faces
    {
      get
      {
        // Wrapping runs inside the read call, so the face list and its wrappers are produced under
        // the same read access on any thread.
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => DesignFace.Wrap(Subject.Faces));
      }
    }
    /// <summary>
    /// The interface view hands out general face wrappers rather than DesignFace, so both views of
    /// one edge can yield different wrapper types.
    /// </summary>
    ICollection<IDesignFace> IDesignEdge.Faces
    {
      get
      {
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => DesignFaceGeneral.Wrap(Subject.Faces));
      }
    }

    /// <summary>Gets the shape of the edge.</summary>
    /// <preliminary/>
    /// <value>The shape of the edge.</value>
    public Edge Shape
    {
      get
      {
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => Edge.Wrap(Subject.ModelerEdge));
      }
    }
    ITrimmedCurve IHasTrimmedCurve.Shape
    {
      get { return Shape; }
    }

    /// <summary>Gets the geometry of the curve.</summary>
    /// <preliminary/>
    /// <value>The geometry of the curve.</value>
    public Curve Geometry
    {
      // Shape already reads through RemoteObject.Result, so this getter needs no call of its own.
      get { return Shape.Geometry; }
    }
    /// <summary>Gets the geometry of the curve matching the specified geometry type.</summary>
    /// <preliminary/>
    /// <typeparam name="TFilter">The geometry type to match.</typeparam>
    /// <returns>
    /// The geometry of the curve if it matches the specified geometry type;
    /// otherwise, null.
    /// </returns>
    public TFilter GetGeometry<TFilter>()
      where TFilter : Curve
    {
      return RemoteObject.Result(
        RemoteObject.Access.Read,
        RemoteObject.UseThread.Any,
        () => TrimmedCurveHelper.GetCurve<TFilter>(Shape));
    }
    Geometry.Geometry IHasGeometry.Geometry
    {
      get { return Geometry; }
    }
    TFilter IHasGeometry.GetGeometry<TFilter>()
    {
      // The interface version casts with as, so a curve of another type yields null instead of
      // failing.
      return Geometry as TFilter;
    }

    /// <summary>Gets whether or not the direction of the curve is reversed from its geometric definition.</summary>
    /// <preliminary/>
    /// <value>Flag denoting whether or not the curve is reversed.</value>
    public bool IsReversed
    {
      // Orientation is that of the edge shape, not of the underlying curve definition.
      get { return Shape.IsReversed; }
    }

    /// <summary>Gets the bounding box for the curve in model space.</summary>
    /// <preliminary/>
    /// <param name="trans">Transformation to be performed on the shape before
    /// calculating the bounding box.</param>
    /// <returns>A copy of the bounding box.</returns>
    public Box GetBoundingBox(Matrix trans)
    {
      // BoundedHelper receives this wrapper and reaches the modeler edge through
      // IWrapper_IBounded.Subject below.
      return RemoteObject.Result(
        RemoteObject.Access.Read,
        RemoteObject.UseThread.Any,
        () => BoundedHelper.GetBoundingBox(this, trans));
    }
    OblaLio.Geometry.IBounded IWrapper_IBounded.Subject
    {
      get { return Subject; }
    }

    /// <summary>Gets the ID of this edge for export.</summary>
    /// <preliminary/>
    /// <value>The ID of the edge.</value>
    public string ExportIdentifier
    {
      get { return ExportIdentifierHelper.GetIdentifier(Subject); }
    }

    [Extension(typeof(OblaLio.NominalEdge))]
    internal class Creator : WrapperCreator<IEvaluation, IDocObject>
    {
      public override IDocObject CreateWrapper(IEvaluation subject)
      {
        // The cast throws InvalidCastException if the registry passes a subject that is not an
        // INominalEdge.
        return new DesignEdge((INominalEdge)subject);
      }
    }
  }
}
