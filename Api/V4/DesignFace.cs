namespace OblaLio.Api.V4
{
  using OblaLio.Api.V4.Geometry;
  using OblaLio.Api.V4.Modeler;
  using OblaLio.Collections;
  using System.Collections.Generic;

  /// <summary>Represents a design of a face in the Document.</summary>
  /// <preliminary/>
  /// <include file='RefContent.xml' path='reference/class[@name="DesignFace"]/*' />
  public class DesignFace : DocObject, IDesignFace, IWrapper_IBounded
  {
    internal DesignFace(INominalFace subject)
      : base(subject)
    { }

    private INominalFace Subject
    {
      // Passing "this" as the argument name makes an unwrap failure report the wrapper itself as
      // the bad argument.
      get { return Unwrap("this", this); }
    }

    /// <summary>
    /// The cast relies on the registry mapping a NominalFace subject to DesignFace, as the Creator
    /// attribute below registers it.
    /// </summary>
    internal static new DesignFace Wrap(INominalFace subject)
    {
      return (DesignFace)DocObject.Wrap(subject);
    }
    internal static new ICollection<DesignFace> Wrap(ICollection<INominalFace> subjects)
    {
      return CollectionHelper.ConvertAll(subjects, Wrap);
    }
    internal static new IList<DesignFace> Wrap(IList<INominalFace> subjects)
    {
      return ListHelper.ConvertAll(subjects, Wrap);
    }

    internal static new INominalFace Unwrap(string argName, DesignFace wrapper)
    {
      return (INominalFace)DocObject.Unwrap(argName, wrapper);
    }
    internal static new ICollection<INominalFace> Unwrap(string argName, ICollection<DesignFace> wrappers)
    {
      // The captured argName makes every element that fails report the same caller argument.
      return CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
    }
    internal static new IList<INominalFace> Unwrap(string argName, IList<DesignFace> wrappers)
    {
      return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
    }

    /// <summary>Gets a device-independent representation of this selection object.</summary>
    /// <preliminary/>
    /// <value>A device-independent representation of this selection object.</value>
    public Moniker<DesignFace> Moniker
    {
      get { return Moniker<DesignFace>.GetMoniker(Subject); }
    }
    Moniker<IDesignFace> IDesignFace.Moniker
    {
      get { return Moniker<IDesignFace>.GetMoniker(Subject); }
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
    /// 			<description>The <see cref="DesignFace"/> on the model that it occurs.</description>
    /// 		</item>
    /// 		<item>
    /// 			<term><see cref="Design"/></term>
    /// 			<description>The <see cref="DesignFace"/> (itself).</description>
    /// 		</item>
    /// 	</list>
    /// </value>
    /// <remarks>Use <see cref="GetOccurrence(IDocObject)"/> to reverse the mapping.</remarks>
    DesignFace IDesignFace.Master
    {
      // A design face is its own master, matching the Design row of the table above.
      get { return this; }
    }

    /// <summary>Gets the reference to the original object this object was copied from.</summary>
    /// <value><para>null if this object is the original, or if the original is lost or unavailable.</para></value>
    IDesignFace IDesignFace.Original
    {
      // This wrapper never reports an original, so callers always get null here.
      get { return null; }
    }

    /// <summary>Gets the reference the corresponding object of the given occurrence.</summary>
    /// <param name="instancePath"> A list of component instances in top-down order.</param>
    /// <returns>If the object (or an ancestor of the object) is used by the given occurrence, this method returns the corresponding object.</returns>
    /// <remarks><para>BEHAVIOR NOTES</para></remarks>
    public new IDesignFace GetOccurrence(IList<Instance> instancePath)
    {
      return (IDesignFace)base.GetOccurrence(instancePath);
    }
    /// <summary>Gets the reference the corresponding object of the given occurrence.</summary>
    /// <param name="instance"> An instance to use.</param>
    /// <returns>If the object (or an ancestor of the object) is used by the given occurrence, this method returns the corresponding object.</returns>
    /// <remarks><para>BEHAVIOR NOTES</para></remarks>
    public new IDesignFace GetOccurrence(Instance instance)
    {
      return (IDesignFace)base.GetOccurrence(instance);
    }

    /// <summary>Gets the reference the corresponding object of the given occurrence.</summary>
    /// <param name="companionOcc">A related occurrence to use.</param>
    /// <returns>If the object (or an ancestor of the object) is used by the given occurrence, this method returns the corresponding object.</returns>
    /// <remarks><para>BEHAVIOR NOTES</para></remarks>
    public new IDesignFace GetOccurrence(IDocObject companionOcc)
    {
      return (IDesignFace)base.GetOccurrence(companionOcc);
    }

    /// <summary>Gets the design body owning this face.</summary>
    /// <preliminary/>
    /// <value>The <see cref="DesignBody"/> for the design face.</value>
    public new DesignBody Parent
    {
      get { return (DesignBody)base.Parent; }
    }
    IDesignBody IDesignFace.Parent
    {
      get { return Parent; }
    }

    /// <summary>Gets the list of edges bounding this face.</summary>
    /// <preliminary/>
    /// <value>The list of edges that defines the outer loop and the inner loops of face.</value>
    /// <remarks>The first edge in each loop has the origin vertex at its starting end, and the edges in a loop are ordered head-to-tail.</remarks>
    public ICollection<DesignEdge> Edges
    {
      get
      {
        // Edges keep the subject's order, so the loop ordering in the remarks carries through to
        // the wrapped collection.
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => DesignEdge.Wrap(Subject.Edges));
      }
    }
    ICollection<IDesignEdge> IDesignFace.Edges
    {
      get
      {
        // The interface view hands out general edge wrappers rather than DesignEdge.
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => DesignEdgeGeneral.Wrap(Subject.Edges));
      }
    }

    /// <summary>Gets the list of all adjacent faces that are connected to this face by a common edge.</summary>
    /// <preliminary/>
    /// <value>The list of adjacent faces containing this face. Adjacency is defined by a common edge between the faces.</value>
    public ICollection<DesignFace> AdjacentFaces
    {
      get
      {
        // Neighbours are wrapped as DesignFace, the same type as this face, inside the read call.
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => Wrap(Subject.AdjacentFaces));
      }
    }
    ICollection<IDesignFace> IDesignFace.AdjacentFaces
    {
      get
      {
        // The interface view hands out general face wrappers, so its items differ in type from
        // AdjacentFaces.
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => DesignFaceGeneral.Wrap(Subject.AdjacentFaces));
      }
    }

    /// <summary>Gets the shape of the face.</summary>
    /// <preliminary/>
    /// <value>The shape of the face.</value>
    public Face Shape
    {
      get
      {
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => Face.Wrap(Subject.ModelerFace));
      }
    }
    ITrimmedSurface IHasTrimmedSurface.Shape
    {
      get { return Shape; }
    }

    /// <summary>Gets the geometry of the surface.</summary>
    /// <preliminary/>
    /// <value>The geometry of the surface.</value>
    public Surface Geometry
    {
      // Shape already reads through RemoteObject.Result, so this getter needs no call of its own.
      get { return Shape.Geometry; }
    }
    /// <summary>Gets the geometry of the surface matching the specified geometry type.</summary>
    /// <preliminary/>
    /// <typeparam name="TFilter">The geometry type to match.</typeparam>
    /// <returns>
    /// The geometry of the surface if it matches the specified geometry type;
    /// otherwise, null.
    /// </returns>
    public TFilter GetGeometry<TFilter>()
      where TFilter : Surface
    {
      return RemoteObject.Result(
        RemoteObject.Access.Read,
        RemoteObject.UseThread.Any,
        () => TrimmedSurfaceHelper.GetSurface<TFilter>(Shape));
    }
    Geometry.Geometry IHasGeometry.Geometry
    {
      get { return Geometry; }
    }
    TFilter IHasGeometry.GetGeometry<TFilter>()
    {
      // The interface version casts with as, so a surface of another type yields null instead of
      // failing.
      return Geometry as TFilter;
    }

    /// <summary>Gets whether or not the direction of the surface is reversed from its geometric definition.</summary>
    /// <preliminary/>
    /// <value>Flag denoting whether or not the surface is reversed.</value>
    public bool IsReversed
    {
      // Orientation is that of the face shape, not of the underlying surface definition.
      get { return Shape.IsReversed; }
    }

    /// <summary>Gets the bounding box for the surface in model space.</summary>
    /// <preliminary/>
    /// <param name="trans">Transformation to be performed on the shape before
    /// calculating the bounding box.</param>
    /// <returns>A copy of the bounding box.</returns>
    public Box GetBoundingBox(Matrix trans)
    {
      // BoundedHelper receives this wrapper and reaches the modeler face through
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

    /// <summary>Gets the ID of this face for export.</summary>
    /// <preliminary/>
    /// <value>The ID of the face.</value>
    public string ExportIdentifier
    {
      get { return ExportIdentifierHelper.GetIdentifier(Subject); }
    }

    [Extension(typeof(OblaLio.NominalFace))]
    internal class Creator : WrapperCreator<IEvaluation, IDocObject>
    {
      public override IDocObject CreateWrapper(IEvaluation subject)
      {
        // The cast throws InvalidCastException if the registry passes a subject that is not an
        // INominalFace.
        return new DesignFace((INominalFace)subject);
      }
    }
  }
}
