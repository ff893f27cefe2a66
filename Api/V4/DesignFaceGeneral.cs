namespace OblaLio.Api.V4
{
  using OblaLio.Api.V4.Geometry;
  using OblaLio.Api.V4.Modeler;
  using OblaLio.Collections;
  using System.Collections.Generic;

  /// <summary>Represents a design of a face in the Document.</summary>
  /// <preliminary/>
  internal class DesignFaceGeneral : DocObjectGeneral, IDesignFace, IWrapper_IBounded
  {
    internal DesignFaceGeneral(INominalFace subject)
      : base(subject)
    { }

    /// <summary>
    /// Unlike Subject, this casts the stored subject directly without going through Unwrap.
    /// </summary>
    internal new INominalFace RawSubject
    {
      get { return (INominalFace)base.RawSubject; }
    }

    private INominalFace Subject
    {
      // Passing "this" as the argument name makes an unwrap failure report the wrapper itself as
      // the bad argument.
      get { return Unwrap("this", this); }
    }

    internal static new IDesignFace Wrap(INominalFace subject)
    {
      // The result is typed as the interface, so callers must not assume it is a
      // DesignFaceGeneral.
      return (IDesignFace)DocObjectGeneral.Wrap(subject);
    }
    internal static new ICollection<IDesignFace> Wrap(ICollection<INominalFace> subjects)
    {
      return CollectionHelper.ConvertAll(subjects, Wrap);
    }
    internal static new IList<IDesignFace> Wrap(IList<INominalFace> subjects)
    {
      return ListHelper.ConvertAll(subjects, Wrap);
    }

    internal static new INominalFace Unwrap(string argName, IDesignFace wrapper)
    {
      return (INominalFace)DocObjectGeneral.Unwrap(argName, wrapper);
    }
    internal static new ICollection<INominalFace> Unwrap(string argName, ICollection<IDesignFace> wrappers)
    {
      return CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
    }
    internal static new IList<INominalFace> Unwrap(string argName, IList<IDesignFace> wrappers)
    {
      return ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
    }

    /// <summary>Gets a device-independent representation of this selection object.</summary>
    /// <preliminary/>
    /// <value>A device-independent representation of this selection object.</value>
    public Moniker<IDesignFace> Moniker
    {
      get { return Moniker<IDesignFace>.GetMoniker(Subject); }
    }

    /// <summary>Gets the reference to the original object this object was copied from.</summary>
    /// <value><para>null if this object is the original, or if the original is lost or unavailable.</para></value>
    public new IDesignFace Original
    {
      // Whatever the base returns must implement IDesignFace, or this cast throws.
      get { return (IDesignFace)base.Original; }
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
    public new DesignFace Master
    {
      // The master of a general face is the concrete DesignFace, so the cast throws if the base
      // yields any other type.
      get { return (DesignFace)base.Master; }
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
    /// <value>The <see cref="IDesignBody"/> for the design face.</value>
    public new IDesignBody Parent
    {
      get { return (IDesignBody)base.Parent; }
    }

    /// <summary>Gets the list of edges bounding this face.</summary>
    /// <preliminary/>
    /// <value>The list of edges that defines the outer loop and the inner loops of face.</value>
    /// <remarks>The first edge in each loop has the origin vertex at its starting end, and the edges in a loop are ordered head-to-tail.</remarks>
    public ICollection<IDesignEdge> Edges
    {
      get
      {
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => DesignEdgeGeneral.Wrap(Subject.Edges));
      }
    }

    /// <summary>Gets the list of all adjacent faces that are connected to this face by a common edge.</summary>
    /// <preliminary/>
    /// <value>The list of adjacent faces containing this face. Adjacency is defined by a common edge between the faces.</value>
    public ICollection<IDesignFace> AdjacentFaces
    {
      get
      {
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => Wrap(Subject.AdjacentFaces));
      }
    }

    /// <summary>Gets the shape of the face.</summary>
    /// <preliminary/>
    /// <value>The shape of the face.</value>
    public ITrimmedSurface Shape
    {
      // The surface adapter is created on first use and then reused; it keeps only the owning
      // wrapper, so every read reaches the current modeler face.
      get { return form ?? (form = new TrimmedSurface(this)); }
    }

    /// <summary>Gets the geometry of the surface.</summary>
    /// <preliminary/>
    /// <value>The geometry of the surface.</value>
    public Surface Geometry
    {
      get
      {
        // The subject must also be a OblaLio.IDesignFace whose modeler face has a surface;
        // otherwise the casts throw inside the read call.
        return RemoteObject.Result(
          RemoteObject.Access.Read,
          RemoteObject.UseThread.Any,
          () => Surface.Wrap(((OblaLio.Geometry.IHasSurface)((OblaLio.IDesignFace)Subject).ModelerFace).Surface));
      }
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
      // Filtering uses as, so a surface of another type yields null.
      return Geometry as TFilter;
    }
    Geometry.Geometry IHasGeometry.Geometry
    {
      get { return Geometry; }
    }
    TFilter IHasGeometry.GetGeometry<TFilter>()
    {
      return Geometry as TFilter;
    }

    /// <summary>Gets whether or not the direction of the surface is reversed from its geometric definition.</summary>
    /// <preliminary/>
    /// <value>Flag denoting whether or not the surface is reversed.</value>
    public bool IsReversed
    {
      // Orientation is taken from the master DesignFace, so this face always reports the same
      // value as its master.
      get { return Master.IsReversed; }
    }

    /// <summary>Gets the bounding box for the surface in model space.</summary>
    /// <preliminary/>
    /// <param name="trans">Transformation to be performed on the shape before
    /// calculating the bounding box.</param>
    /// <returns>A copy of the bounding box.</returns>
    public Box GetBoundingBox(Matrix trans)
    {
      return RemoteObject.Result(
        RemoteObject.Access.Read,
        RemoteObject.UseThread.Any,
        () => BoundedHelper.GetBoundingBox(this, trans));
    }
    OblaLio.Geometry.IBounded IWrapper_IBounded.Subject
    {
      get { return Subject; }
    }

    /// <summary>
    /// This creator is keyed on the INominalFace interface, while DesignFace's creator is keyed on
    /// the concrete NominalFace type.
    /// </summary>
    [Extension(typeof(INominalFace))]
    internal class Creator : WrapperCreator<IEvaluation, IDocObject>
    {
      public override IDocObject CreateWrapper(IEvaluation subject)
      {
        return new DesignFaceGeneral((INominalFace)subject);
      }
    }

    private TrimmedSurface form;

    /// <summary>
    /// Exposes the face as a trimmed surface by forwarding each member to the owning wrapper or its
    /// modeler face.
    /// </summary>
    private class TrimmedSurface : RemoteObject, ITrimmedSurface
    {
      public TrimmedSurface(DesignFaceGeneral wrapper)
      {
        this.wrapper = wrapper;
      }
      public SurfaceEvaluation ProjectPoint(Point point)
      {
        // The evaluation pairs the wrapped surface geometry with the modeler face's projection of
        // the unwrapped point.
        return new SurfaceEvaluation(Geometry, ((OblaLio.Geometry.IHasSurface)((OblaLio.IDesignFace)wrapper.Subject).ModelerFace).ProjectPoint(Point.Unwrap("point", point)));
      }

      public BoxUV BoxUV
      {
        get { return BoxUV.Wrap(((OblaLio.Geometry.ITrimmedSurface)((OblaLio.IDesignFace)wrapper.Subject).ModelerFace).BoxUV); }
      }

      public double Area
      {
        get { return ((OblaLio.IDesignFace)wrapper.Subject).ModelerFace.Area; }
      }

      public bool ContainsParam(PointUV param)
      {
        return ((OblaLio.Geometry.ITrimmedSurface)((OblaLio.IDesignFace)wrapper.Subject).ModelerFace).ContainsParam(PointUV.Unwrap("param", param));
      }

      public Surface Geometry
      {
        get { return wrapper.Geometry; }
      }
      public TFilter GetGeometry<TFilter>()
        where TFilter : Surface
      {
        // Goes through the wrapper's public GetGeometry, so a mismatched type gives null.
        return ((IHasGeometry<Surface>)wrapper).GetGeometry<TFilter>();
      }
      Geometry.Geometry IHasGeometry.Geometry
      {
        get { return wrapper.Geometry; }
      }
      TFilter IHasGeometry.GetGeometry<TFilter>()
      {
        return ((IHasGeometry)wrapper).GetGeometry<TFilter>();
      }

      public bool IsReversed
      {
        get { return wrapper.IsReversed; }
      }

      public Box GetBoundingBox(Matrix trans)
      {
        return wrapper.GetBoundingBox(trans);
      }
      Point ISpatial.ProjectPoint(Point point)
      {
        // Unlike the public ProjectPoint, this returns only the projected point, not a surface
        // evaluation.
        return Point.Wrap(((OblaLio.Geometry.ISpatial)((OblaLio.IDesignFace)wrapper.Subject).ModelerFace).ProjectPoint(Point.Unwrap("point", point)));
      }

      public bool ContainsPoint(Point point)
      {
        return ((OblaLio.Geometry.ISpatial)((OblaLio.IDesignFace)wrapper.Subject).ModelerFace).ContainsPoint(Point.Unwrap("point", point));
      }

      readonly DesignFaceGeneral wrapper;
    }
  }
}
