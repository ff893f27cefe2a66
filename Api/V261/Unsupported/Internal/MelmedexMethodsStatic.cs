/*
 * Gives scripts and add-ins one set of calls that work across documents and sessions rather than
 * inside one document. Most public methods unwrap interop wrappers into modeler objects, call the
 * modeler, a command helper or the session, and wrap the results back. Work that touches the model
 * or the settings is often routed to the main thread through ScriptHelper or RemoteObject. Event
 * subscriptions go through forwarder objects that are created lazily, stored in static fields and
 * shared; each one hooks an internal event and re-raises it as API event args. Custom post-update
 * wrappers are collected in instance sets and processed once after the current command completes.
 */
namespace OblaLio.Api.V261.Unsupported.Internal
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.ComponentModel;
  using System.IO;
  using System.Threading;
  using System.Text.RegularExpressions;

  using OblaLio.Api.V261.Geometry;
  using OblaLio.Collections;
  using OblaLio.Commands.Simplification.ReplaceFace;
  using OblaLio.Commands.StrongSegmentation;
  using OblaLio.Commands.TranslatorPlugIns;
  using OblaLio.Commands.TranslatorPlugIns.NonUi;
  using OblaLio.Modeler;

  using OblaLio.SessionCore;
  using OblaLio.UserInterface;
  using Interop = OblaLio.Api.V4;
  using OblaLio.Api.V4;
  using OblaLio.Api.V4.Modeler;
  using OblaLio.Api.V15;
  using OblaLio.Api.V261.Extensibility;
  using License = OblaLio.Api.V4.License;
  using Group = OblaLio.Api.V4.Group;
  using FaceEvaluation = OblaLio.Api.V261.Unsupported.FaceEvaluation;
  using ITrimmedCurve = OblaLio.Api.V4.Geometry.ITrimmedCurve;
  using TrimmedCurve = OblaLio.Api.V4.Geometry.TrimmedCurve;
  using CurveSegment = OblaLio.Api.V4.Geometry.CurveSegment;
  using Accuracy = OblaLio.Api.V4.Geometry.Accuracy;

  /// <summary>
  /// General entry point for calls that do not map to a specific document.
  /// </summary>
  internal class MelmedexMethodsStatic : RemoteStatic
  {
    /// <summary>
    /// Each forwarder is created on first access by its matching private property further down. The
    /// fields are static, so every instance of this class shares one forwarder per event.
    /// </summary>
    private static ScriptDocOpenedForwarder scriptDocOpenedForwarder;
    private static SelectedGroupChangedForwarder selectedGroupChangedForwarder;
    private static ScriptGeneratedForwarder scriptGeneratedForwarder;
    private static ObjectsDeletedForwarder objectsDeletedForwarder;
    private static ObjectsDeletingForwarder objectsDeletingForwarder;
    private static FeatureTrackCommandFinishedForwarder featureTrackCommandComplete;
    private static FeatureTrackMessageForwarder featureTrackMessageForwarder;

    /// <summary>
    /// Creates a patch sheet body using the specified curves
    /// </summary>
    /// <param name="curves">The set of curves to use</param>
    /// <returns>The result</returns>
    public Interop.Modeler.Body CreatePatchSheet(ICollection<ITrimmedCurve> curves)
    {
      // Passes the modeler's linear resolution as the tolerance, so both overloads share one code
      // path.
      return CreatePatchSheet(curves, Accuracy.LinearResolution);
    }
    
    /// <summary>
    /// Creates a patch sheet body using the specified curves
    /// </summary>
    /// <param name="curves">The set of curves to use</param>
    /// <param name="tol">the tolerance to use in the operation</param>
    /// <returns>The result</returns>
    public Interop.Modeler.Body CreatePatchSheet(ICollection<ITrimmedCurve> curves, double tol)
    {
      var geomcrv = Interop.Geometry.TrimmedCurve.Unwrap("c", curves);
      ISolidBody geomBody = null;

      // Any exception from the patch builder is swallowed. A thrown failure and a null result
      // therefore both end in the same Error.OperationFailed below, and callers see one error for
      // every kind of failure.
      try
      {
        geomBody = OblaLio.Commands.PatchHelper.CreatePatchSheet(null, null, geomcrv, tol);
      }
      catch (Exception)
      {}

      if (geomBody == null)
        throw Error.OperationFailed;

      return Interop.Modeler.Body.Wrap(geomBody);
    }

    /// <summary>
    /// Get the DLL ID (not the ACIS ID) using the specified Interop.Modeler.Body object.
    /// </summary>
    /// <param name="body">The specified Interop.Modeler.Body object.</param>
    /// <returns>The result</returns>
    public int GetBodyID(Interop.Modeler.Body body)
    {
      // The returned number is the modeler body's Key value, not anything held by the interop
      // wrapper.
      var geomBody = Interop.Modeler.Body.Unwrap("body", body);
      return geomBody.Key.Value;
    }

    /// <summary>
    /// Get the DLL ID (not the ACIS ID) using the specified Interop.Modeler.Face object.
    /// </summary>
    /// <param name="face">The specified Interop.Modeler.Face object.</param>
    /// <returns>The result</returns>
    public int GetFaceID(Interop.Modeler.Face face)
    {
      var geomFace = Interop.Modeler.Face.Unwrap("face", face);
      return geomFace.Key.Value;
    }

    /// <summary>
    /// Casts one line against every face of the body and returns each hit as a topology paired with
    /// its hit point. Hits beyond maxDistance are left to the selector to exclude. The result keeps
    /// the order that SelectGeometry produces.
    /// </summary>
    public IList<KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>> RayFire(Interop.Modeler.Body body, Interop.Geometry.Line ray, double maxDistance)
    {
      var geomBody = Interop.Modeler.Body.Unwrap("body", body);
      var geomRay = Interop.Geometry.Line.Unwrap("line", ray);
      // The last argument follows the current default modeler's IsAcis flag instead of a fixed
      // value, whereas RayFireUV always passes true.
      var selected = geomBody.SelectGeometry(geomRay, geomBody.Faces, maxDistance, OblaLio.Modeler.DefaultModeler.IsAcis);
      List<KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>> result = new List<KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>>();
      foreach (ISelectedGeometry select in selected)
      {
        // SelectGeometry may return targets that are not topology. The as-cast with its null check
        // skips them, so the result can be shorter than the selection, and it is empty when
        // nothing is hit.
        var top = select.Target as OblaLio.Modeler.ITopology;
        if (top != null)
        {
          result.Add(
            new KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>(Interop.Modeler.Topology.Wrap(top), Interop.Geometry.Point.Wrap(select.Point)));
        }
      }
      return result;
    }

    /// <summary>
    /// Works like the RayFire overload above, but only the given faces are candidates. Hits on
    /// other faces of the body are not reported.
    /// </summary>
    public IList<KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>> RayFire(Interop.Modeler.Body body, ICollection<Interop.Modeler.Face> topologies, Interop.Geometry.Line ray, double maxDistance)
    {
      var wrappedFaces = Interop.Modeler.Face.Unwrap("topologies", topologies); 
      var selected = Interop.Modeler.Body.Unwrap("body", body).SelectGeometry(Interop.Geometry.Line.Unwrap("line", ray), wrappedFaces, maxDistance, OblaLio.Modeler.DefaultModeler.IsAcis);
      List<KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>> result = new List<KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>>();
      foreach (ISelectedGeometry select in selected)
      {
        var top = select.Target as OblaLio.Modeler.ITopology;
        if (top != null)
        {
          result.Add(
            new KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>(Interop.Modeler.Topology.Wrap(top), Interop.Geometry.Point.Wrap(select.Point)));
        }
      }
      return result;
    }

    /// <summary>
    /// Returns a KeyValueInstance of a Topology and Point for a discrete collection of rays,
    /// ordered by the distance from the point of each Ray
    /// </summary>
    /// <param name="body">Body to be RayFired</param>
    /// <param name="faces">Faces to be selective in the RayFire</param>
    /// <param name="direction">RayFire Direction</param>
    /// <param name="rayRadius">Radius of each Ray</param>
    /// <param name="points">A discrete collection of points to be Ray created through</param>
    /// <param name="maxDistance">Maximum distance of each Ray</param>
    /// <param name="tightTolerance">Whether to use a tight tolerance for the selection or a loose one</param>
    /// <returns>List of KeyValuePairs of Topology and Point.</returns>
    public IList<IList<KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>>> RayFireOrdered(Interop.Modeler.Body body, ICollection<Interop.Modeler.Face> faces, Interop.Geometry.Direction direction, double rayRadius, ICollection<Interop.Geometry.Point> points, double maxDistance, bool tightTolerance)
    {
      var wrappedFaces = Interop.Modeler.Face.Unwrap("faces", faces);
      var wrappedBody = Interop.Modeler.Body.Unwrap("body", body);

      var geomPoints = Interop.Geometry.Point.Unwrap("points", points);
      // Builds a modeler Direction from the three components instead of unwrapping the interop
      // direction.
      var geomDir = new OblaLio.Geometry.Direction(direction.X, direction.Y, direction.Z);

      // One batched call casts a ray of the given radius through every point along the same
      // direction. The trailing false is the only difference from the query in RayFireOrderedUV,
      // which passes true.
      var selectedGeometryMultiple = wrappedBody.SelectGeometry(geomDir, rayRadius, geomPoints, wrappedFaces, tightTolerance, maxDistance, false);

      var result = new List<IList<KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>>>();
      // The loop index follows points, so selectedGeometryMultiple must hold one entry per input
      // point in the same order. The result then has one list per point, and that list is empty
      // when its ray hits nothing.
      for (int i = 0; i < points.Count; i++)
      {
        var selectedGeometry = selectedGeometryMultiple[i];
        // The i-th input point is the reference that this ray's hits are sorted against.
        var point = points.GetMemberByIndex(i);

        var currentResult = new List<KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>>();
        foreach (var geom in selectedGeometry)
        {
          if (geom.Target is OblaLio.Modeler.ITopology)
          {
            var topology = geom.Target is OblaLio.Modeler.IFace
              ? Interop.Modeler.Topology.Wrap(geom.Target as OblaLio.Modeler.ITopology)
              : Interop.Modeler.Topology.Wrap(geom.Target as OblaLio.Modeler.ITopology);
            currentResult.Add(new KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>(topology, Interop.Geometry.Point.Wrap(geom.Point)));   
          }
        }
        // Sorts the hits nearest-first by straight-line distance from the point the ray was cast
        // through. For example, with the point at the origin, hits 5 and 2 units away come out as
        // 2 then 5.
        currentResult.Sort(new DistanceSorter(point));
        result.Add(currentResult);
      }

      return result;
    }

    /// <summary>
    /// Returns the Topology, Point and face parameters hit for each ray of a discrete collection of rays
    /// </summary>
    /// <param name="body">Body to be RayFired</param>
    /// <param name="faces">Faces to be selective in the RayFire</param>
    /// <param name="direction">RayFire Direction</param>
    /// <param name="rayRadius">Radius of each Ray</param>
    /// <param name="points">A discrete collection of points to be Ray created through</param>
    /// <param name="maxDistance">Maximum distance of each Ray</param>
    /// <param name="tightTolerance">Whether to use a tight tolerance for the selection or a loose one</param>
    /// <returns>List of Tuples of Topology, Point and PointUV.</returns>
    public IList<IList<Tuple<Interop.Modeler.Topology, Interop.Geometry.Point, Nullable<Interop.Geometry.PointUV>>>> RayFireOrderedUV(Interop.Modeler.Body body, ICollection<Interop.Modeler.Face> faces, Interop.Geometry.Direction direction, double rayRadius, ICollection<Interop.Geometry.Point> points, double maxDistance, bool tightTolerance)
    {
      var wrappedFaces = Interop.Modeler.Face.Unwrap("faces", faces);
      var wrappedBody = Interop.Modeler.Body.Unwrap("body", body);

      var geomPoints = Interop.Geometry.Point.Unwrap("points", points);
      var geomDir = new OblaLio.Geometry.Direction(direction.X, direction.Y, direction.Z);

      // Passes true as the last argument, unlike RayFireOrdered, so the face selections checked
      // below can carry UV values.
      var selectedGeometryMultiple = wrappedBody.SelectGeometry(geomDir, rayRadius, geomPoints, wrappedFaces, tightTolerance, maxDistance, true);

      var result = new List<IList<Tuple<Interop.Modeler.Topology, Interop.Geometry.Point, Nullable<Interop.Geometry.PointUV>>>>();
      // Unlike RayFireOrdered, this method does not sort the hits. Each per-point list keeps the
      // order that SelectGeometry returned for that point.
      for (int i = 0; i < points.Count; i++)
      {
        var selectedGeometry = selectedGeometryMultiple[i];
        var point = points.GetMemberByIndex(i);

        var currentResult = new List<Tuple<Interop.Modeler.Topology, Interop.Geometry.Point, Nullable<Interop.Geometry.PointUV>>>();
        foreach (var geom in selectedGeometry)
        {
          if (geom.Target is OblaLio.Modeler.ITopology)
          {
            // A face hit takes the face's UV at the hit point when the selection supplies one.
            // When the selection has no UV, the third item of the tuple stays null.
            if (geom is ISelectedFace)
            {
              var selectedFace = geom as ISelectedFace;
              var topology = Interop.Modeler.Face.Wrap(selectedFace.Face);
              var pointUVGeom = selectedFace.UV;
              Nullable<Interop.Geometry.PointUV> pointUV = null;
              if (pointUVGeom.HasValue) pointUV = Interop.Geometry.PointUV.Wrap(pointUVGeom.Value);
              currentResult.Add(new Tuple<Interop.Modeler.Topology, Interop.Geometry.Point, Nullable<Interop.Geometry.PointUV>>(topology, Interop.Geometry.Point.Wrap(geom.Point), pointUV));
            }
            // An edge hit always gets a null UV. A topology target that is neither a selected face
            // nor a selected edge is not added at all.
            if (geom is ISelectedEdge)
            {
              var selectedEdge = geom as ISelectedEdge;
              var topology = Interop.Modeler.Edge.Wrap(selectedEdge.Edge);
              currentResult.Add(new Tuple<Interop.Modeler.Topology, Interop.Geometry.Point, Nullable<Interop.Geometry.PointUV>>(topology, Interop.Geometry.Point.Wrap(geom.Point), null));
            }

          }
        }
        result.Add(currentResult);
      }

      return result;
    }

    /// <summary>
    /// Single-ray counterpart of RayFireOrderedUV, limited to the given faces. It always passes
    /// true as the last SelectGeometry argument and keeps the selector's order of hits.
    /// </summary>
    public IList<Tuple<Interop.Modeler.Topology, Interop.Geometry.Point, Nullable<Interop.Geometry.PointUV>>> RayFireUV(Interop.Modeler.Body body, ICollection<Interop.Modeler.Face> topologies, Interop.Geometry.Line ray, double maxDistance)
    {
      var wrappedFaces = Interop.Modeler.Face.Unwrap("topologies", topologies);
      var selected = Interop.Modeler.Body.Unwrap("body", body).SelectGeometry(Interop.Geometry.Line.Unwrap("line", ray), wrappedFaces, maxDistance, true);
      List<Tuple<Interop.Modeler.Topology, Interop.Geometry.Point, Nullable<Interop.Geometry.PointUV>>> result = new List<Tuple<Interop.Modeler.Topology, Interop.Geometry.Point, Nullable<Interop.Geometry.PointUV>>>();
      foreach (var select in selected)
      {
        var top = select.Target as OblaLio.Modeler.ITopology;
        if (top != null)
        {
          // The null-conditional cast gives a null UV for any hit that is not an ISelectedFace,
          // such as an edge. Only face hits can therefore carry parameters.
          var pointUVGeom = ((select as ISelectedFace)?.UV);
          Nullable<Interop.Geometry.PointUV> pointUV = null;
          if (pointUVGeom.HasValue) pointUV = Interop.Geometry.PointUV.Wrap(pointUVGeom.Value);
          result.Add(
            new Tuple<Interop.Modeler.Topology, Interop.Geometry.Point, Nullable<Interop.Geometry.PointUV>>(Interop.Modeler.Topology.Wrap(top), Interop.Geometry.Point.Wrap(select.Point), pointUV));
        }
      }
      return result;
    }

    /// <summary>
    /// Wraps the single point in a one-item list and returns the first per-point result from the
    /// batch overload below.
    /// </summary>
    public IList<FaceEvaluation> RayFireFaces(Interop.Modeler.Body body, IList<Interop.Modeler.Face> faces, Interop.Geometry.Point point, RayFireOptions options)
    {
      List<Interop.Geometry.Point> points = new List<Interop.Geometry.Point>();
      points.Add(point);

      return CollectionHelper.GetFirstMember(RayFireFaces(body, faces, points, options));
    }

    /// <summary>
    /// Hands the body, faces, points and options to the modeler's RayPickFaces in one call. Each
    /// RayFireResult is then turned into a list of FaceEvaluation wrappers, and the results keep
    /// the order the modeler returned them in.
    /// </summary>
    public IList<IList<FaceEvaluation>> RayFireFaces(Interop.Modeler.Body body, IList<Interop.Modeler.Face> faces, IList<Interop.Geometry.Point> points, RayFireOptions options)
    {
      IList<IList<FaceEvaluation>> endResult = new List<IList<FaceEvaluation>>();

      var geomBody = Interop.Modeler.Body.Unwrap("body", body);
      var geomFaces = Interop.Modeler.Face.Unwrap("faces", faces);
      var geomPoints = Interop.Geometry.Point.Unwrap("points", points);
      var geomOptions = RayFireOptions.UnWrap(options);

      var result = DefaultModeler.Modeler.RayPickFaces(geomBody, geomFaces, geomPoints, geomOptions);
      foreach (RayFireResult rayFireResult in result)
      {
        List<FaceEvaluation> toResult = new List<FaceEvaluation>();
        foreach (var eval in rayFireResult.Results)
        {
          var fe = FaceEvaluation.Wrap(eval);
          toResult.Add(fe);
        }
        endResult.Add(toResult);
      }

      return endResult;
    }

    /// <summary>
    /// Looks the object up by its string id through the scripting selection helper. When the helper
    /// finds nothing, null is returned instead of a wrapper.
    /// </summary>
    public IDocObject GetFromId(String id)
    {
      var result = OblaLio.Commands.Scripting.SelectionHelper.GetFromId(id);
      if (result == null) return null;
      return DocObjectGeneral.Wrap(result);
    }

    /// <summary>
    /// Checks the warp license before doing any work. The unwrap, warp and rewrap steps then run
    /// together on the main thread.
    /// </summary>
    public IList<IDesignBody> WarpBodyByMeshNew(IDesignBody originalCAD, IDesignMesh originalMesh, out IDictionary<Interop.Modeler.Face, Interop.Modeler.Face> faceMapOut, bool negateDeformation = false, double fitTol = -1)
    {
      if (!OblaLio.License.Instance.AllowWarpAPI()) throw License.LicenseViolation;
      var retVal = new List<IDesignBody>();
      var faceMap = new Dictionary<Interop.Modeler.Face, Interop.Modeler.Face>();
      // The delegate fills retVal and faceMap, which it has captured. Their contents are complete
      // only after ExecuteAllOnMainThread returns, so the out parameter is assigned after that
      // call.
      ScriptHelper.ExecuteAllOnMainThread(delegate
      {
        INominalBody geomOriginalCAD = DesignBodyGeneral.Unwrap("designBody", originalCAD);
        IMesh geomOriginalMesh = DesignMeshGeneral.Unwrap("designMesh", originalMesh);
        
        IList<INominalBody> designBodies = OblaLio.Commands.MeshBodyHelper.WarpBodyNew(geomOriginalCAD, geomOriginalMesh, negateDeformation, fitTol, out var faceMapGeom) ;
        
        for (int i=0;i<designBodies.Count;i++)
        {
          retVal.Add(DesignBodyGeneral.Wrap(designBodies[i]));
        }

        // Each pair of modeler faces is rewrapped. The indexer is used instead of Add, so when two
        // pairs wrap to an equal key, the later pair overwrites the earlier one instead of
        // throwing.
        foreach(var kv in faceMapGeom)
        {
          faceMap[Interop.Modeler.Face.Wrap(kv.Key)] = Interop.Modeler.Face.Wrap(kv.Value);
        }
      }
      );
      faceMapOut = faceMap;
      return retVal;
    }

    /// <summary>
    /// Same flow as the overload above, but an explicit deformed mesh is also unwrapped and passed
    /// to WarpBodyNew.
    /// </summary>
    public IList<IDesignBody> WarpBodyByMeshNew(IDesignBody originalCAD, IDesignMesh originalMesh, IDesignMesh deformedMesh, out IDictionary<Interop.Modeler.Face, Interop.Modeler.Face> faceMapOut, 
      bool negateDeformation = false, double fitTol = -1)
    {
      if (!OblaLio.License.Instance.AllowWarpAPI()) throw License.LicenseViolation;
      var retVal = new List<IDesignBody>();
      var faceMap = new Dictionary<Interop.Modeler.Face, Interop.Modeler.Face>();
      ScriptHelper.ExecuteAllOnMainThread(delegate
      {
        INominalBody geomOriginalCAD = DesignBodyGeneral.Unwrap("designBody", originalCAD);
        IMesh geomOriginalMesh = DesignMeshGeneral.Unwrap("designMesh", originalMesh);
        IMesh geomDeformedMesh = DesignMeshGeneral.Unwrap("designMesh", deformedMesh);

        IList<INominalBody> designBodies = OblaLio.Commands.MeshBodyHelper.WarpBodyNew(geomOriginalCAD, geomOriginalMesh, geomDeformedMesh, negateDeformation, fitTol, out var faceMapGeom);

        for (int i=0;i<designBodies.Count;i++)
        {
          retVal.Add(DesignBodyGeneral.Wrap(designBodies[i]));
        }

        foreach (var kv in faceMapGeom)
        {
          faceMap[Interop.Modeler.Face.Wrap(kv.Key)] = Interop.Modeler.Face.Wrap(kv.Value);
        }
      }
      );
      faceMapOut = faceMap;
      return retVal;
    }

    /// <summary>
    /// Returns the ProductInstanceName attribute when it is non-empty. Otherwise it falls back to
    /// the PartName attribute, which is returned as it is, even when null or empty.
    /// </summary>
    public string GetPName(Interop.Modeler.Topology body)
    {
      var name = (Interop.Modeler.Topology.Unwrap("body", body) as IHasAttributes).GetAttribute(AttributeType.ProductInstanceName);
      if (!string.IsNullOrEmpty(name))
      {
        return name;
      }
      return (Interop.Modeler.Topology.Unwrap("body", body) as IHasAttributes).GetAttribute(AttributeType.PartName);
    }

    /// <summary>
    /// Return true if body A is contained within body B
    /// </summary>
    public bool IsBodyContained(DesignBody desBodyA, DesignBody desBodyB)
    {
      // A counts as contained only when the collision test reports A inside B or reports the two
      // as the same. Every other collision type returns false.
      var result = GetCollision(
                      desBodyA.Shape
                    , desBodyB.Shape
                    );
      return (result == OblaLio.Modeler.CollisionType.AInsideB || result == OblaLio.Modeler.CollisionType.Same);
    }

    /// <summary>
    /// Return true if body A is contained within body B
    /// </summary>
    public bool IsBodyContained(IDesignBody desBodyA, IDesignBody desBodyB)
    {
      // Both Shape values must implement IHasCollisionData, or GetCollision throws
      // NotSupportedException.
      var collisionType = GetCollision(desBodyA.Shape, desBodyB.Shape);
      return (collisionType == OblaLio.Modeler.CollisionType.AInsideB || collisionType == OblaLio.Modeler.CollisionType.Same);
    }


    public void SetDefaultTab(string commandName)
    {
      SessionCore.ApplicationContext.DefaultTabName = commandName;
    }

    public void SetSystemName(string systemName)
    {
      InteractionWindow.ActiveWindow.MelmedexSystemName = systemName;
    }

    public void SetMeshForBody(DesignBody desBody, IList<Interop.Geometry.Point> vertices, IList<int> polygons, IList<int> edges)
    {
      var body = DesignBody.Unwrap("desBody", desBody);

      // The array is sized from vertices.Count and filled in the order Unwrap yields the points.
      var verticesArray = new OblaLio.Geometry.Point3D[vertices.Count];
      int index = 0;
      foreach (var v in Interop.Geometry.Point.Unwrap("vertices", vertices)) verticesArray[index++] = v;
      MelmedexMeshProxy proxy = new MelmedexMeshProxy(verticesArray, polygons.ToArray(), edges.ToArray(), null);
    }

    public bool SetMeshingSuppressAttribute(DesignEdge desEdge)
    {
      return OblaLio.Commands.MeshingAttributeCommandHelper.SetSuppressAttribute(DesignEdge.Unwrap("desEdge", desEdge));
    }

    public bool GetMeshingSuppressAttribute(DesignEdge desEdge)
    {
      return MeshingAttributeHelper.IsSuppressed(DesignEdge.Unwrap("desEdge", desEdge));
    }

    /// <summary>
    /// Only edge points can take the suppress attribute here. Any other curve point returns false
    /// without calling the helper.
    /// </summary>
    public bool SetMeshingSuppressAttribute(CurvePoint vertexPoint)
    {
      bool hasMeshingSuppressAttribute = false;
      var eVertexPoint = CurvePoint.Unwrap("vertexPoint", vertexPoint);
      if ((eVertexPoint is IEdgePoint))
      {
        hasMeshingSuppressAttribute = OblaLio.Commands.MeshingAttributeCommandHelper.SetSuppressAttribute((eVertexPoint as IEdgePoint));
      }
      return hasMeshingSuppressAttribute;
    }

    public bool GetMeshingSuppressAttribute(CurvePoint vertexPoint)
    {
      var eVertexPoint = CurvePoint.Unwrap("vertexPoint", vertexPoint);
      // The && short-circuits to false for a point that is not an IEdgePoint, so IsSuppressed only
      // ever receives edge points.
      return (eVertexPoint is IEdgePoint) && MeshingAttributeHelper.IsSuppressed(eVertexPoint as IEdgePoint);
    }

    /// <summary>
    /// Collects the suppressed entities under a bounded geometric parent into a Set before
    /// returning them as a list. The flag b is passed straight to GetSuppressedEntities. A parent
    /// of any other kind, or a false result from the helper, yields an empty list.
    /// </summary>
    public IList<IDocObject> GetMeshingSuppressAttributedEntities(DocObject parentObjectMaster, bool b)
    {
      var l = new OblaLio.Collections.Set<IDocObject>();

      var parent = DocObject.Unwrap("parent", parentObjectMaster);
      if ((parent is IBoundedGeometric) && MeshingAttributeHelper.GetSuppressedEntities(parent, b, out var collection))
      {
        foreach (IEvaluation eval in collection)
          l.Add(DocObject.Wrap(eval));
      }
      return l.ToList();
    }

    /// <summary>
    /// Builds the list of entities to clear from the runtime type of parentObject. A body or face
    /// adds its edges and their end points, but only when allchildren is true; the body or face
    /// itself is not in the list. An edge always adds itself, plus its end points when allchildren
    /// is true. A curve point adds itself. For example, an edge with two end points and allchildren
    /// true gives three entries.
    /// </summary>
    public bool UnSetMeshingSuppressAttribute(DocObject parentObject, bool allchildren)
    {
      var l = new List<IBoundedGeometric>();
      if (parentObject is DesignBody)
      {
        if (allchildren)
        {
          var edges = DesignEdge.Unwrap("edges", (parentObject as DesignBody).Edges);
          l.AddRange(edges);
          foreach (var edge in edges)
          {
            // End points are added per edge, so a vertex shared by two edges appears once for each
            // of those edges.
            foreach (var end in edge.GetEndPoints())
            {
              l.Add(end);
            }
          }
        }
      }
      if (parentObject is DesignFace)
      {
        if (allchildren)
        {
          var edges = DesignEdge.Unwrap("edges", (parentObject as DesignFace).Edges);
          l.AddRange(edges);
          foreach (var edge in edges)
          {
            foreach (var end in edge.GetEndPoints())
            {
              l.Add(end);
            }
          }
        }
      }
      if (parentObject is DesignEdge)
      {
        var designEdge = parentObject as DesignEdge;
        var edge = DesignEdge.Unwrap("edge", designEdge);
        l.Add(edge);
        if (allchildren)
        {
          foreach (var end in edge.GetEndPoints())
          {
            l.Add(end);
          }
        }
      }
      if( parentObject is CurvePoint )
      {
        var pp = parentObject as CurvePoint;
        var eP = CurvePoint.Unwrap("edgepoint", pp);
        l.Add(eP);
      }
      // Any other parent type leaves the list empty, and that empty list is still passed to
      // RemoveSuppressAttribute.
      return OblaLio.Commands.MeshingAttributeCommandHelper.RemoveSuppressAttribute(l);
    }

    public bool UnSetMeshingSuppressAttribute(DesignBody body)
    {
      return OblaLio.Commands.MeshingAttributeCommandHelper.RemoveSuppressAttribute(DesignBody.Unwrap("body", body));
    }

    public bool UnSetMeshingSuppressAttribute(DesignEdge desEdge)
    {
      return OblaLio.Commands.MeshingAttributeCommandHelper.RemoveSuppressAttribute(DesignEdge.Unwrap("desEdge", desEdge));
    }

    public bool UnSetMeshingSuppressAttribute(CurvePoint vertexPoint)
    {
      bool hasMeshingSuppressAttribute = false;
      var eVertexPoint = CurvePoint.Unwrap("vertexPoint", vertexPoint);
      // Only points whose internal parent is a design edge are cleared. Any other point returns
      // false without calling the helper.
      if ((eVertexPoint.GetInternalParent() is OblaLio.IDesignEdge))
      {
        hasMeshingSuppressAttribute = OblaLio.Commands.MeshingAttributeCommandHelper.RemoveSuppressAttribute((eVertexPoint as IEdgePoint));
      }
      return hasMeshingSuppressAttribute;
    }

    public void RepairBodyVerticesInXYPlane(DesignBody desBody, Interop.Geometry.Matrix transform, double cutoffTol)
    {
      var nBody = DesignBody.Unwrap("desBody", desBody);
      var matrix = Interop.Geometry.Matrix.Unwrap("transform", transform);
      // Works on the modeler body behind the design body's form and passes the unwrapped matrix
      // and cutoff tolerance straight to the modeler.
      DefaultModeler.Modeler.RepairBodyVerticesInXYPlane(nBody.Form.Body, matrix, cutoffTol);
    }

    public bool IsBodyLightweight(IDesignBody body)
    {
      var geomBody = DesignBodyGeneral.Unwrap("body", body);
      // A null result from the unwrap raises ArgumentException instead of a NullReferenceException
      // further on.
      if (geomBody == null)
        throw new ArgumentException("body was null");

      return geomBody.IsLightweight;
    }

    [Obsolete]
    public bool LabelLightweightFaces(IDesignBody body)
    {
      // Returns false without reading the body.
      return false;
    }

    [Obsolete]
    public bool LabelLightweightEdges(IDesignFace face)
    {
      return false;
    }

    /// <summary>
    /// Accepts only a body that is not lightweight. It runs the conversion inside
    /// Session.ExecuteCommand under the name "Toggle to Hybrid" and returns that call's result.
    /// </summary>
    public bool ConvertToHybrid(IDesignBody body)
    {
      var nomBody = DesignBodyGeneral.Unwrap("body", body);
      if (nomBody == null)
        throw new ArgumentException("body was null");
      if (nomBody.IsLightweight)
        throw new ArgumentException("body was already lightweight");

      return Session.Current.ExecuteCommand("Toggle to Hybrid", delegate ()
      {
        // The tracker is given the body being replaced and an empty array of other bodies. The
        // using block disposes it before the command delegate returns.
        using (var tracker = new BodyReplacementModificationAndCreationTracker(nomBody, Array.Empty<INominalBody>()))
        {
          // The cast requires the default modeler to be a MixedModeler. Any other modeler raises
          // InvalidCastException inside the command.
          var mixed = (MixedModeler)DefaultModeler.Modeler;
          mixed.LightweightModeler.CreateHybridBody(nomBody.Form.Body, tracker);
        }

      });
    }

    public bool HybridMultiBodyBoolean(Dictionary<IDesignBody, bool> bodies, Interop.Geometry.Point seedPoint)
    {
      throw new ArgumentException("No longer supported");
    }

    /// <summary>
    /// Accepts only a lightweight body and runs a ToggleStrideCommand on the active window. When
    /// the command succeeds and reports id pairs, each pair is added to modelerMap with its Value
    /// first and its Key second.
    /// </summary>
    public bool ToggleHeavyweight(IDesignBody body, out HeavyWeightConvertMap modelerMap)
    {
      var nomBody = DesignBodyGeneral.Unwrap("body", body);
      modelerMap = null;

      if (nomBody == null)
        throw new ArgumentException("body was null");
      if (!nomBody.IsLightweight)
        throw new ArgumentException("body was not lightweight");

      // modelerMap is created only when the design body's Shape is an interop Body.
      var bodyWrapper = body.Shape as Interop.Modeler.Body;

      if (bodyWrapper != null)
      {
        modelerMap = new HeavyWeightConvertMap(bodyWrapper);
      }

      var cmd = new OblaLio.Commands.ToggleStrideCommand(InteractionWindow.ActiveWindow, new List<INominalBody>{nomBody});
      bool result = Session.Current.ExecuteCommand(cmd);

      if (result && cmd.LightToHeavyWeightModelerIds != null)
      {
        foreach (var item in cmd.LightToHeavyWeightModelerIds)
        {
          modelerMap.Add(item.Value, item.Key);
        }
      }

      return result;
    }

    /// <summary>
    /// Same checks and the same command as the overload above, without collecting an id map.
    /// </summary>
    public bool ToggleHeavyweight(IDesignBody body)
    {
      var nomBody = DesignBodyGeneral.Unwrap("body", body);
      if (nomBody == null)
        throw new ArgumentException("body was null");
      if (!nomBody.IsLightweight)
        throw new ArgumentException("body was not lightweight");
      var cmd = new OblaLio.Commands.ToggleStrideCommand(InteractionWindow.ActiveWindow, new List<INominalBody>{nomBody});
      return Session.Current.ExecuteCommand(cmd);
    }

    /// <summary>
    /// Takes a modeler body instead of a design body. Only an IStrideBody subject is accepted; it
    /// is converted directly by StrideTranslator rather than through a session command, and the
    /// resulting bodies are wrapped and returned.
    /// </summary>
    public ICollection<Interop.Modeler.Body> ToggleHeavyweight(Interop.Modeler.Body body)
    {
      if (body.Subject is IStrideBody geomBody )
      {
        List<ISolidBody> bodies = new List<ISolidBody>();
        bodies.Add(geomBody);
        return Interop.Modeler.Body.Wrap(StrideTranslator.ConvertFromFullStride(bodies));
      }
      else
      {
        throw new ArgumentException("body was not lightweight");
      }
    }

    public ICollection<Interop.Modeler.Body> ToggleHeavyweight(Interop.Modeler.Body body, out HeavyWeightConvertMap modelerMap)
    {
      modelerMap = null;
      if (body.Subject is IStrideBody geomBody )
      {
        Dictionary<ISolidBody, ISolidBody> bodyMap = new Dictionary<ISolidBody, ISolidBody>();
        Dictionary<IFace, IFace> faceMap = new Dictionary<IFace, IFace>();
        Dictionary<IEdge, IEdge> edgeMap = new Dictionary<IEdge, IEdge>();

        List<ISolidBody> bodies = new List<ISolidBody>();
        bodies.Add(geomBody);
        // The translator returns separate maps for bodies, faces and edges. All three are
        // flattened into one HeavyWeightConvertMap.
        var ret = StrideTranslator.ConvertFromFullStride(bodies, out bodyMap, out faceMap, out edgeMap); 

        modelerMap = new HeavyWeightConvertMap(body);

        foreach (var item in bodyMap)
        {
          // In each entry, the key of the Value's Key is stored as the new id and the key of the
          // entry's Key as the old id. For example, a face keyed 12 that maps to a face keyed 40
          // adds (40, 12).
          int nw = item.Value.Key.Value;
          int old = item.Key.Key.Value;
          modelerMap.Add(nw,old);
        }

        foreach (var item in faceMap)
        {
          int nw = item.Value.Key.Value;
          int old = item.Key.Key.Value;
          modelerMap.Add(nw,old);
        }

        foreach (var item in edgeMap)
        {
          int nw = item.Value.Key.Value;
          int old = item.Key.Key.Value;
          modelerMap.Add(nw,old);
        }

        return Interop.Modeler.Body.Wrap(ret);
      }
      else
      {
        throw new ArgumentException("body was not lightweight");
      }
    }

    public bool TryUpgradeLegacyGroup(IGroup group)
    {
      // The explicit cast to Group throws InvalidCastException for any other IGroup
      // implementation. A group whose unwrapped value is not an INamedSelection is rejected with
      // ArgumentException.
      var geomGroup = Group.Unwrap("group", (Group)group) as INamedSelection;
      if (geomGroup == null)
        throw new ArgumentException("group was null");
      return ApplicationManager.Application.TryUpgradeNamedSelection(geomGroup);
    }

    public bool IsScriptRunning()
    {
      return ScriptHelper.IsScriptRunning;
    }

    /// <summary>
    /// This method recursively walks the hierarchy of structure nodes and collects paths of those part nodes which are IStructurePartNode
    /// </summary>
    private void FindPaths(IStructureNode node, IList<string> paths)
    {
      // The walk is depth-first and visits each parent before its children, so paths come out in
      // pre-order. A part node that also has children adds its own path first, then its
      // descendants' paths.
      var partNode = node as IStructurePartNode;
      if (partNode != null)
      {
        paths.Add(partNode.FilePath);
      }
      if (node.Children != null)
      {
        foreach (var child in node.Children)
        {
          FindPaths(child, paths);
        }
      }
    }

    /// <summary>
    /// This method takes a product path and returns a list of file paths 
    /// within that product including those of the sub-assemblies.
    /// </summary>
    /// <param name="productPath">path to catia product file</param>
    public IList<string> CatiaPartPaths(string productPath)
    {
      // Loads only the structure tree of the file, with an empty second argument. A null root
      // gives an empty list instead of an error.
      var catiaRoot = StrideTranslator.LoadStructure(productPath, "");
      var paths = new List<string>();
      if (catiaRoot != null)
        FindPaths(catiaRoot, paths);
      return paths;
    }

    public void CloseAllScriptWindows()
    {
      ApplicationHelper.Instance.IMainForm.CloseAllScriptWindows();
    }

    /// <summary>
    /// Save a set of items for replacement, to be associated with a future call
    /// to EndReplace(Guid, HashSet(IDocObject)).
    /// </summary>
    /// <returns>A unique identifier for the group of items in the following call(s)
    /// to EndReplace(Guid, HashSet(IDocObject)).</returns>
    /// <param name="items">The items to be saved for replacement.</param>
    public Guid StartReplace(IList<IDocObject> items)
    {
      var geomItems = DocObjectGeneral.Unwrap("items", items);
      var manager = Session.Current.ScriptingContext;
      // The returned Guid is the only link between this call and EndReplace, so EndReplace must
      // receive the same value.
      var guid = manager.StartReplace(geomItems);
      return guid;
    }

    /// <summary>
    /// Complete a Replace replacement of objects from an earlier call
    /// to StartReplace(HashSet(IDocObject)).
    /// </summary>
    /// <param name="id">The unique identifier referencing the original objects to be replaced.</param>
    /// <param name="items">The items to be used for the replacement of the original objects.</param>
    public void EndReplace(Guid id, IList<IDocObject> items)
    {
      var geomItems = DocObjectGeneral.Unwrap("items", items);
      var manager = Session.Current.ScriptingContext;
      manager.EndReplace(id, geomItems);
    }

    /// <summary>
    /// Enables preselection of a file as it is dragged onto the editing window
    /// </summary>
    /// <param name="filter">A filter to apply, such as "*.SCDOC"</param>
    public void EnableFileDragDropPresSelection(string filter)
    {
      // The null-conditional call makes this do nothing when there is no application context.
      SessionCore.ApplicationContext?.SetDragDropFilePreSelection(filter);
    }

    /// <summary>
    /// Creates an invariant command name from the given command name.
    /// </summary>
    /// <param name="commandName">The command name which is used to build a
    /// new commandName.</param>
    /// <param name="invariantCommandName">The invariant command name to be
    /// created.</param>
    /// <returns>A flag, indicating a valid command and his translation or not.</returns>
    public bool TryGetInvariantCommandName(string commandName, out string invariantCommandName)
    {
      return ApplicationManager.Application.TryGetInvariantString(commandName, out invariantCommandName);
    }

    /// <summary>
    /// Get geometric collision between two solid bodies.
    /// </summary>
    /// <param name="spaceA">Body A with transform data.</param>
    /// <param name="spaceB">Body B with transform data.</param>
    /// <returns>Geometric collision.</returns>
    private static OblaLio.Modeler.CollisionType GetCollision(OblaLio.Api.V4.Geometry.ITrimmedRegion spaceA, OblaLio.Api.V4.Geometry.ITrimmedRegion spaceB)
    {
      // Both shapes must carry collision data. Each side then supplies its solid body together
      // with its transform, and the overload below performs the actual test.
      if (!(spaceA is Geometry.IHasCollisionData scA) || !(spaceB is Geometry.IHasCollisionData scB))
      {
        throw new NotSupportedException("GetCollision is not supported for this combination of objects.");
      }
      var scatA = scA.TransformedData;
      var scatB = scB.TransformedData;

      return GetCollision(scatA, scatB);
    }

    /// <summary>
    /// Get geometric collision between two solid bodies.
    /// </summary>
    /// <param name="spaceA">Body A with transform data.</param>
    /// <param name="spaceB">Body B with transform data.</param>
    /// <returns>Geometric collision.</returns>
    private static OblaLio.Modeler.CollisionType GetCollision(Geometry.TransformedData<ISolidBody> spaceA, Geometry.TransformedData<ISolidBody> spaceB)
    {
      // When spaceA and spaceB compare equal, Same is returned without asking the modeler.
      // Otherwise A's body is tested against B's body, each under its own transform.
      if (spaceA == spaceB)
      {
        return OblaLio.Modeler.CollisionType.Same;
      }
      return spaceA.Data.GetCollisionType(spaceB.Data, spaceA.Transform, spaceB.Transform);
    }

    public MetricUnits GetNewDocumentMetricUnits()
    {
      // Reads the settings on any thread. It returns the default units when they are metric and
      // the alternate units otherwise; the alternate units are returned without checking whether
      // they are metric.
      var addInUnits = RemoteObject.Result<MetricUnits>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate ()
      {
        OblaLio.Numeric.IUnits OblaLioDefaultUnits = UserSettings.Default.DefaultUnits;
        if (!OblaLioDefaultUnits.IsMetric)
        {
          OblaLioDefaultUnits = UserSettings.Default.DefaultAlternateUnits;
        }
        return new MetricUnits(OblaLioDefaultUnits.LengthProperties.Type, OblaLioDefaultUnits.MassType.Value, OblaLioDefaultUnits.AngularUnits.Value);
      });
      
      return addInUnits;
    }

    public void SetNewDocumentMetricUnits(Units sourceUnits, MetricUnits metricUnits)
    {
      Argument.ObjectIsNotNull("sourceUnits", sourceUnits);
      Argument.ObjectIsNotNull("metricUnits", metricUnits);
      // Edits local copies of both the default and the alternate units on the main thread, then
      // applies both through UserSetUnitsCommand. Only whichever member of the pair is metric
      // receives the new values; the other is passed back as it was.
      RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate ()
      {
        IObjectUnits objectUnits = Units.Unwrap("sourceUnits", sourceUnits);
        OblaLio.Numeric.Units OblaLioDefaultUnits = UserSettings.Default.DefaultUnits.CreateLocalCopy();
        OblaLio.Numeric.Units OblaLioDefaultAlternateUnits = UserSettings.Default.DefaultAlternateUnits.CreateLocalCopy();
        if (OblaLioDefaultUnits.IsMetric)
        {
          
          OblaLioDefaultUnits.LengthProperties.Type = metricUnits.LengthType;
          OblaLioDefaultUnits.LengthProperties.Symbol = OblaLio.Numeric.LengthProperties.GetSymbol(metricUnits.LengthType);
          OblaLioDefaultUnits.MassType = (ExtensibleEnum<OblaLio.Numeric.MassType>)metricUnits.MassType;
          OblaLioDefaultUnits.AngularUnits = (ExtensibleEnum<OblaLio.Numeric.AngularUnits>)metricUnits.AngularUnits;
          // Degrees maps to the degree factor, and any other angle setting becomes radians.
          OblaLioDefaultUnits.AngleFactor = ((metricUnits.Angle == AngleUnit.Degrees) ? OblaLio.Numeric.AngleFactor.Degrees : OblaLio.Numeric.AngleFactor.Radians);
        }
        else
        {
          OblaLioDefaultAlternateUnits.LengthProperties.Type = metricUnits.LengthType;
          OblaLioDefaultAlternateUnits.LengthProperties.Symbol = OblaLio.Numeric.LengthProperties.GetSymbol(metricUnits.LengthType);
          OblaLioDefaultAlternateUnits.MassType = (ExtensibleEnum<OblaLio.Numeric.MassType>)metricUnits.MassType;
          OblaLioDefaultAlternateUnits.AngularUnits = (ExtensibleEnum<OblaLio.Numeric.AngularUnits>)metricUnits.AngularUnits;
          OblaLioDefaultAlternateUnits.AngleFactor = ((metricUnits.Angle == AngleUnit.Degrees) ? OblaLio.Numeric.AngleFactor.Degrees : OblaLio.Numeric.AngleFactor.Radians);
        }
        OblaLio.Commands.UserSetUnitsCommand.Execute(objectUnits, OblaLioDefaultUnits, OblaLioDefaultAlternateUnits, true, false, null);
      });
      
    }

    public ImperialUnits GetNewDocumentImperialUnits()
    {
      // Mirror of the metric getter: it returns the default units when they are not metric, and
      // the alternate units otherwise.
      var addInUnits = RemoteObject.Result<ImperialUnits>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate ()
      {
        OblaLio.Numeric.IUnits OblaLioDefaultUnits = UserSettings.Default.DefaultUnits;
        if (OblaLioDefaultUnits.IsMetric)
        {
          OblaLioDefaultUnits = UserSettings.Default.DefaultAlternateUnits;
        }
        return new ImperialUnits(OblaLioDefaultUnits.LengthProperties.Type, OblaLioDefaultUnits.MassType.Value, OblaLioDefaultUnits.AngularUnits.Value);
      });

      return addInUnits;
    }

    public void SetNewDocumentImperialUnits(Units sourceUnits, ImperialUnits imperialUnits)
    {
      Argument.ObjectIsNotNull("sourceUnits", sourceUnits);
      Argument.ObjectIsNotNull("metricUnits", imperialUnits);
      // Mirror of SetNewDocumentMetricUnits. The imperial values go into the alternate copy when
      // the default units are metric, and into the default copy otherwise.
      RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate ()
      {
        IObjectUnits objectUnits = Units.Unwrap("sourceUnits", sourceUnits);
        OblaLio.Numeric.Units OblaLioDefaultUnits = UserSettings.Default.DefaultUnits.CreateLocalCopy();
        OblaLio.Numeric.Units OblaLioDefaultAlternateUnits = UserSettings.Default.DefaultAlternateUnits.CreateLocalCopy();
        if (OblaLioDefaultUnits.IsMetric)
        {
          OblaLioDefaultAlternateUnits.LengthProperties.Type = imperialUnits.LengthType;
          OblaLioDefaultAlternateUnits.LengthProperties.Symbol = OblaLio.Numeric.LengthProperties.GetSymbol(imperialUnits.LengthType);
          OblaLioDefaultAlternateUnits.MassType = (ExtensibleEnum<OblaLio.Numeric.MassType>)imperialUnits.MassType;
          OblaLioDefaultAlternateUnits.AngularUnits = (ExtensibleEnum<OblaLio.Numeric.AngularUnits>)imperialUnits.AngularUnits;
          OblaLioDefaultAlternateUnits.AngleFactor = ((imperialUnits.Angle == AngleUnit.Degrees) ? OblaLio.Numeric.AngleFactor.Degrees : OblaLio.Numeric.AngleFactor.Radians);
        }
        else
        {
          OblaLioDefaultUnits.LengthProperties.Type = imperialUnits.LengthType;
          OblaLioDefaultUnits.LengthProperties.Symbol = OblaLio.Numeric.LengthProperties.GetSymbol(imperialUnits.LengthType);
          OblaLioDefaultUnits.MassType = (ExtensibleEnum<OblaLio.Numeric.MassType>)imperialUnits.MassType;
          OblaLioDefaultUnits.AngularUnits = (ExtensibleEnum<OblaLio.Numeric.AngularUnits>)imperialUnits.AngularUnits;
          OblaLioDefaultUnits.AngleFactor = ((imperialUnits.Angle == AngleUnit.Degrees) ? OblaLio.Numeric.AngleFactor.Degrees : OblaLio.Numeric.AngleFactor.Radians);
        }
        OblaLio.Commands.UserSetUnitsCommand.Execute(objectUnits, OblaLioDefaultUnits, OblaLioDefaultAlternateUnits, true, false, null);
      });

    }

    public UnitsSystemType GetNewDocumentUnitsSystem()
    {
      // The answer depends on the default units alone: metric defaults give Metric, and anything
      // else gives Imperial.
      UnitsSystemType unitsSystem = RemoteObject.Result<UnitsSystemType>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate ()
      {
        if (UserSettings.Default.DefaultUnits.IsMetric)
        {
          return UnitsSystemType.Metric;
        }
        return UnitsSystemType.Imperial;
      });
      return unitsSystem;
    }

    public void SetNewDocumentUnitsSystem(Units sourceUnits, UnitsSystemType unitsSystem)
    {
      Argument.ObjectIsNotNull("sourceUnits", sourceUnits);
      // Returns early when the requested system is already current. This comparison is the only
      // place unitsSystem is used.
      if (unitsSystem == GetNewDocumentUnitsSystem())
      {
        return;
      }
      RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate ()
      {
        IObjectUnits objectUnits = Units.Unwrap("sourceUnits", sourceUnits);
        OblaLio.Numeric.Units defaulUnits = UserSettings.Default.DefaultUnits.CreateLocalCopy();
        OblaLio.Numeric.Units defaulUnitsAlt = UserSettings.Default.DefaultAlternateUnits.CreateLocalCopy();
        // Swaps the pair by passing the alternate copy as the new default and the default copy as
        // the new alternate. For example, a metric default with an imperial alternate becomes an
        // imperial default with a metric alternate.
        OblaLio.Commands.UserSetUnitsCommand.Execute(objectUnits, defaulUnitsAlt, defaulUnits, true, false, null);
      });

    }

    public bool DoesFileRequiresPartManagerImportDueToSpecialChars(string path)
    {
      // Runs the file-name check on the main thread with write access and returns its result.
      var bDoesFileRequiresPartManagerImportDueToSpecialChars = RemoteObject.Result<bool>(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate ()
      {
        return FileName.DoesFileRequiresPartManagerImport(path);
      });
      return bDoesFileRequiresPartManagerImportDueToSpecialChars;
    }

    public TotalUpdateState GetTotalUpdateState(IDocObject docObject)
    {
      var totalUpdateState = new TotalUpdateState(DocObjectGeneral.Unwrap("docObject", docObject).UpdateState);
      return totalUpdateState;
    }

    public RenderQuality RenderQuality
    {
      get
      {
        // Builds a new RenderQuality from the user settings on every read; nothing is cached.
        return new RenderQuality(UserSettings.Default) ;
      }
    }

    public RenderQuality GetRenderQuality(DesignBody desBody)
    {
      // Reads the body's current tessellation settings from its display. A body with no display in
      // the graphics scene throws InvalidOperationException.
      IBodyDisplay bodyDisplay = OblaLio.UserInterface.GraphicsSceneContext.GetBodyDisplay(DesignBody.Unwrap("desBody", desBody));
      if (bodyDisplay == null)
      {
        throw new InvalidOperationException("Unable to get faceting information for body");
      }
      int tessellationQuality = bodyDisplay.TessellationQuality;
      CustomTessQuality customTessQuality = bodyDisplay.CustomTessQuality;
      return new RenderQuality(tessellationQuality, customTessQuality);
    }

    public void SetRenderQuality(DesignBody desBody, RenderQuality renderQuality)
    {
      IBodyDisplay bodyDisplay = OblaLio.UserInterface.GraphicsSceneContext.GetBodyDisplay(DesignBody.Unwrap("desBody", desBody));
      if (bodyDisplay == null)
      {
        throw new InvalidOperationException("Unable to get faceting information for body");
      }
      bool multiThreadedFaceting = UserSettings.Default.MultiThreadedFaceting;
      // A custom quality builds the tessellation info from the custom surface, normal and maximum
      // edge-length tolerances, with 0.0 passed in the slot between the normal tolerance and the
      // edge length. Otherwise the quality level is combined with the OptimizeForMesh setting.
      // Both paths use the multithreaded-faceting user setting.
      OblaLio.Geometry.TessellationInfo info = renderQuality.IsCustom ? new OblaLio.Geometry.TessellationInfo(renderQuality.CustomSurfaceTolerance.Value, renderQuality.CustomNormalTolerance.Value, 0.0, renderQuality.CustomMaxEdgeLength.Value, multiThreadedFaceting) : new OblaLio.Geometry.TessellationInfo(renderQuality.Quality, UserSettings.Default.OptimizeForMesh, multiThreadedFaceting);
      // Rebuilds the body's faceting right away with the new info.
      bodyDisplay.BuildBodyFaceting(true, info, null);
    }

    public bool IsFrenetFriendly(Interop.Modeler.Edge edge)
    {
      var geomEdge = Interop.Modeler.Edge.Unwrap("edge", edge);
      return DefaultModeler.Modeler.IsFrenetFriendly(geomEdge);
    }

    /// <summary>
    /// Re-enable Script Record
    /// to resume script recording if it had been stopped previously
    /// </summary>
    public void StartScriptRecord(bool withMetaData)
    {
      Session.Current.ScriptingContext.ActiveEnvironment.RecordEnabled = true;
      Session.Current.ScriptingContext.ActiveEnvironment.CanUseMetaData = withMetaData;
    }

    /// <summary>
    /// End Script Record if it is active
    /// </summary>
    public void EndScriptRecord()
    {
      // Turning recording off also resets CanUseMetaData to true, so StartScriptRecord has to set
      // it again explicitly.
      Session.Current.ScriptingContext.ActiveEnvironment.RecordEnabled = false;
      Session.Current.ScriptingContext.ActiveEnvironment.CanUseMetaData = true;
    }

    public IPart AssociativeImport(IPart part, string fileName, bool ignoreUnmodified, ref byte[] table, IList<IDocObject> forceId, out IList<IDocObject> heuristicResolve)
    {
      // table is passed by ref, so the import can replace the caller's byte array. forceId may be
      // null, and a null list of heuristically resolved objects from the import becomes an empty
      // list.
      var part2 = Session.Current.ScriptingContext.ScriptFileManager.AssociativeImport(PartGeneral.Unwrap("part", part),
                                                                                            fileName,
                                                                                            ref table,
                                                                                            forceId == null ? null : DocObjectGeneral.Unwrap("ids", forceId),
                                                                                            out var ids,
                                                                                            ignoreUnmodified);
      heuristicResolve = ids != null ? DocObjectGeneral.Wrap(ids) : new List<IDocObject>();
      return PartGeneral.Wrap(part2);
    }

    public IPart AssociativeImport(IPart part, string fileName, ref byte[] table, IList<IDocObject> forceId, out IList<IDocObject> heuristicResolve)
    {
      IList<IEvaluation> ids;
      // Same import as the overload above, with ignoreUnmodified fixed to false.
      var part2 = Session.Current.ScriptingContext.ScriptFileManager.AssociativeImport(PartGeneral.Unwrap("part", part),
                                                                                            fileName,
                                                                                            ref table,
                                                                                            forceId == null ? null : DocObjectGeneral.Unwrap("ids", forceId),
                                                                                            out ids,
                                                                                            false);
      heuristicResolve = ids != null ? DocObjectGeneral.Wrap(ids) : new List<IDocObject>();
      return PartGeneral.Wrap(part2);
    }

    /// <summary>
    /// Records the given script into the script command recorder as an IScripter object named by the comment
    /// </summary>
    public void RecordScript(string script, string comment)
    {
      // The call does nothing when there is no scripting environment, when recording is off, or
      // when a script is already running.
      if (!Session.Current.ScriptingContext.HasEnvironment || !Session.Current.ScriptingContext.ActiveEnvironment.RecordEnabled)
        return;

      if (ScriptHelper.IsScriptRunning)
        return;

      // The script text and the comment become a ManualScripter, with the comment used as its
      // Name, and it is appended to the record manager.
      var scripter = new OblaLio.UserInterface.ManualScripter
      {
        Script = script,
        Name = comment
      };

      Session.Current.ScriptingContext.ScriptRecordManager.Add(scripter);
    }
    #region EventForwarders

    /// <summary>
    /// Each Add and Remove pair only registers or removes a shim on the shared forwarder. The
    /// forwarder classes below name, in AddHandler and RemoveHandler, the internal event each one
    /// hooks.
    /// </summary>
    public void Add_ScriptFileOpened(EventHandlerShim<SubjectEventArgs<Document>> handler)
    {
      ScriptDocOpened.AddShim(handler);
    }

    public void Remove_ScriptFileOpened(EventHandlerShim<SubjectEventArgs<Document>> handler)
    {
      ScriptDocOpened.RemoveShim(handler);
    }

    /// <summary>
    /// Creates the forwarder on first access and returns the same instance afterwards.
    /// </summary>
    private static ScriptDocOpenedForwarder ScriptDocOpened => scriptDocOpenedForwarder ?? (scriptDocOpenedForwarder = new ScriptDocOpenedForwarder());

    public void Add_SelectedGroupChanged(EventHandlerShim<SelectedGroupChangedEventArgs> handler)
    {
      SelectedGroupChanged.AddShim(handler);
    }

    public void Remove_SelectedGroupChanged(EventHandlerShim<SelectedGroupChangedEventArgs> handler)
    {
      SelectedGroupChanged.RemoveShim(handler);
    }

    public void Add_ScriptGenerated(EventHandlerShim<ScriptGeneratedEventArgs> handler)
    {
      ScriptGenerated.AddShim(handler);
    }

    public void Remove_ScriptGenerated(EventHandlerShim<ScriptGeneratedEventArgs> handler)
    {
      ScriptGenerated.RemoveShim(handler);
    }

    private static SelectedGroupChangedForwarder SelectedGroupChanged => selectedGroupChangedForwarder ?? (selectedGroupChangedForwarder = new SelectedGroupChangedForwarder());

    private static ScriptGeneratedForwarder ScriptGenerated => scriptGeneratedForwarder ?? (scriptGeneratedForwarder = new ScriptGeneratedForwarder());

    public void Add_ObjectsDeleted(EventHandlerShim<SubjectEventArgs<ICollection<IDocObject>>> handler)
    {
      ObjectsDeleted.AddShim(handler);
    }

    public void Remove_ObjectsDeleted(EventHandlerShim<SubjectEventArgs<ICollection<IDocObject>>> handler)
    {
      ObjectsDeleted.RemoveShim(handler);
    }

    private static ObjectsDeletedForwarder ObjectsDeleted => objectsDeletedForwarder ?? (objectsDeletedForwarder = new ObjectsDeletedForwarder());

    /// <summary>
    /// The replacement is always registered on the document. When both monikers are BasicMoniker,
    /// their ids are first translated to document object ids and also registered with the scripting
    /// context.
    /// </summary>
    public void AddReplacement<T>(Document document, Moniker<T> original, Moniker<T> replacement) where T : class, IDocObject
    {
      var spcDoc = Document.Unwrap("doc", document);
      var originalMoniker = Moniker<T>.Unwrap("orig", original);
      var replacementMoniker = Moniker<T>.Unwrap("replacement", replacement);
      var o = originalMoniker as BasicMoniker;
      if (o != null)
      {
        var r = replacementMoniker as BasicMoniker;
        if (r != null)
        {
          var oid = spcDoc.GetObjectId(o.Id);
          var rid = spcDoc.GetObjectId(r.Id);
          Session.Current.ScriptingContext.AddReplacement(oid, rid);
        }
      }
      spcDoc.AddReplacement(originalMoniker, replacementMoniker);
    }

    #endregion
    /// <summary>
    /// Get an unique id that identifies the document in the whole process space
    /// </summary>
    public Guid GetDocumentId(Document doc)
    {
      return Document.Unwrap("doc", doc).Id;
    }
    /// <summary>
    /// Get the runtime id that identifies the document
    /// </summary>
    public int GetDocumentRuntimeId(Document doc)
    {
      return (int)Document.Unwrap("doc", doc).RuntimeKey;
    }

    /// <summary>
    /// Get a specific document by the document unique id
    /// </summary>
    public Document GetDocument(System.Guid id)
    {
      // Scans the loaded documents in order. The first match wins, and null means no document has
      // that id.
      var doc = DocManager.Instance.Documents.FirstOrDefault(d => d.Id == id);
      if (doc != null)
        return Document.Wrap(doc);
      return null;
    }
    /// <summary>
    /// Get a specific document by the document runtime id
    /// </summary>
    public Document GetDocument(int runtimeId)
    {
      var doc = DocManager.Instance.Documents.FirstOrDefault(d => d.RuntimeKey == runtimeId);
      if (doc != null)
        return Document.Wrap(doc);
      return null;
    }

    /// <summary>
    /// Returns a list of edges that represents the offsetting.  The normal of the face is used to determine the direction.
    /// </summary>
    /// <param name="edges">Loop to offset (must be connect and form a closed path).</param>
    /// <param name="distance">The amount to offset.</param>
    /// <param name="face">The face of the loop.</param>
    public ICollection<ITrimmedCurve> OffsetLoops(ICollection<Interop.Modeler.Edge> edges, double distance, Interop.Modeler.Face face)
    {
      // Offsets the loop on the main thread with the gap type fixed to Round; callers cannot
      // choose another gap type.
      var result = ScriptHelper.ExecuteAllOnMainThread(() =>
        TrimmedCurve.Wrap(DefaultModeler.Modeler.OffsetLoops(Interop.Modeler.Edge.Unwrap("f", edges), distance,
          OffsetCurveGapType.Round,
          Interop.Modeler.Face.Unwrap("f", face))));
      return result;
    }

    public ICollection<ITrimmedCurve> CopyEdge(Interop.Modeler.Face face, ICollection<Interop.Modeler.Edge> edges, double distance)
    {
      // Copies the face into a new body, extends that copy's counterparts of the given edges by
      // distance, and returns the extended edge geometry as curve segments. The original face is
      // not extended. All of this happens inside a Transaction and a MergeAttributeModifier over
      // the original face's edges, and both are disposed before the result leaves the main thread.
      var result = ScriptHelper.ExecuteAllOnMainThread(() =>
        {
          using (new Transaction())
          {
            using (var mergeMod = new MergeAttributeModifier<IEdge>(Interop.Modeler.Face.Unwrap("f", face).Edges))
            {
              IDictionary<Interop.Modeler.Face, Interop.Modeler.Face> faceMap;
              IDictionary<Interop.Modeler.Edge, Interop.Modeler.Edge> edgeMap;
              var body = Interop.Modeler.Body.Unwrap("b", face.Body.CopyFaces(new List<Interop.Modeler.Face>() { face }, out faceMap, out edgeMap));

              var eModTracker = new EdgeModificationTracker();
              // edgeMap links each original edge to its copy. An edge that does not lie on the
              // copied face has no entry, and the indexer throws for it.
              var tempEdges = edges.Select((Interop.Modeler.Edge e) => edgeMap[e]).ToList();

              SheetExtendOptions opts = new SheetExtendOptions();
              if (!body.Extend(Interop.Modeler.Edge.Unwrap("e", tempEdges), distance, opts, null, eModTracker))
              {
                // A failed extension returns null instead of an empty collection.
                return null;
              }

              // Each extended copy becomes a curve segment built from its geometry and its updated
              // bounds.
              return tempEdges.Select<Interop.Modeler.Edge, ITrimmedCurve>((Interop.Modeler.Edge e) =>
              CurveSegment.Create(e.Geometry, e.Bounds)).ToList();
            }
          }
        }
      );
      return result;
    }

    /// <summary>
    /// Retries the open every 50 ms for as long as it raises IOException, with no retry limit, so
    /// the call returns only once the open succeeds. With FileShare.None the open fails while any
    /// other holder has the file, which is what makes the .lock file act as a lock. Exceptions
    /// other than IOException propagate.
    /// </summary>
    private FileStream WaitForFile(string fullPath, FileMode mode, FileAccess access, FileShare share)
    {
      while (true)
      {
        FileStream fileStream = null;
        try
        {
          fileStream = new FileStream(fullPath, mode, access, share);
          return fileStream;
        }
        catch (IOException)
        {
          if (fileStream != null)
            fileStream.Dispose();
          Thread.Sleep(50);
        }
      }
    }
    /// <summary>
    /// Open document according to configuration file.
    /// </summary>
    /// <param name="filePath">Document absolute path </param>
    /// <param name="configFilePath">Configuration file absolute path</param>
    public void OpenDocument(string filePath, string configFilePath)
    {
      // Swaps the session configuration temporarily. Under the .lock file it backs the settings
      // up, copies configFilePath over them and resets the settings, then releases the lock while
      // the document opens. Afterwards it relocks, restores the backup and resets again. The
      // finally block performs the restore even when opening throws.
      try
      {
        ScriptHelper.ExecuteScriptOnMainThread(delegate
        {
          var settingsPath = SessionCore.ApplicationContext.ConfigurationFilePath;
          // Get a lock on the session settings until the operation is complete
          var stream = WaitForFile(SessionCore.ApplicationContext.ConfigurationFilePath + ".lock",
                                  FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

          // If the backup or the copy fails, the lock is released and the exception rethrown. The
          // finally block below is not reached on that path, so the backup is not copied back.
          try
          {
            // Saving a back up of current configuration
            File.Copy(settingsPath,settingsPath + ".ScriptBackup", true);

            // Override the current configuration
            File.Copy(configFilePath, settingsPath, true);
          }
          catch
          {
            stream.Dispose();
            throw;
          }

          try
          {
            // The reset happens while the lock is still held; the lock is released only
            // afterwards.
            OblaLio.Properties.SettingsAPIHelper.Reset(SessionCore.ApplicationContext.IsHeadless);

            // Unlock the settings
            stream.Close();
            stream.Dispose();
            // Open the file
            Session.Current.ScriptingContext.ScriptFileManager.OpenSCDocDocument(filePath, null);
          }
          finally
          {
            // A second Dispose on a FileStream has no effect. This call covers the path where the
            // reset threw before the lock was released.
            stream.Dispose();
            // Acquire a lock on the settings file
            stream = WaitForFile(SessionCore.ApplicationContext.ConfigurationFilePath + ".lock",
                                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);


            // Restoring the configuration backup
            File.Copy(settingsPath + ".ScriptBackup",settingsPath, true);

            // Resets again after the restore so the session picks up its previous settings.
            OblaLio.Properties.SettingsAPIHelper.Reset(SessionCore.ApplicationContext.IsHeadless);

            // Unlock settings
            stream.Close();
            stream.Dispose();
          }
        });
      }
      catch (System.ArgumentException)
      {
        // An ArgumentException passes through unchanged.
        throw;
      }
      catch (Exception ex)
      {
        // Try and catch OblaLio's ArgumentExceptions, which are nested
        if (ex.InnerException is System.ArgumentException)
        {
          // Any other exception that wraps an ArgumentException is unwrapped, so callers see the
          // ArgumentException itself; rethrowing it this way starts a new stack trace.
          throw ex.InnerException;
        }
        throw;
      }
    }

    /// <summary>
    /// Export document according to configuration file.
    /// </summary>
    /// <param name="filePath">Document absolute path</param>
    /// <param name="configFilePath">Configuration file absolute path</param>
    public void ExportDocument(string filePath, string configFilePath)
    {
      // Uses the same settings swap as OpenDocument, but the action saves the active window's
      // document while the temporary configuration is in place.
      try
      {
        ScriptHelper.ExecuteScriptOnMainThread(delegate
        {
          var settingsPath = SessionCore.ApplicationContext.ConfigurationFilePath;
          // Get a lock on the session settings until the operation is complete
          var stream = WaitForFile(SessionCore.ApplicationContext.ConfigurationFilePath + ".lock",
                                  FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

          try
          {
            // Saving a back up of current configuration
            File.Copy(settingsPath,settingsPath + ".ScriptBackup", true);

            // Override the current configuration
            File.Copy(configFilePath, settingsPath, true);
          }
          catch
          {
            stream.Dispose();
            throw;
          }

          try
          {
            OblaLio.Properties.SettingsAPIHelper.Reset(SessionCore.ApplicationContext.IsHeadless);

            // Unlock the settings
            stream.Close();
            stream.Dispose();
            // Export the file
            Window.ActiveWindow.Document.Save();
          }
          finally
          {
            stream.Dispose();
            // Acquire a lock on the settings file
            stream = WaitForFile(SessionCore.ApplicationContext.ConfigurationFilePath + ".lock",
                                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);


            // Restoring the configuration backup
            File.Copy(settingsPath + ".ScriptBackup",settingsPath, true);

            OblaLio.Properties.SettingsAPIHelper.Reset(SessionCore.ApplicationContext.IsHeadless);

            // Unlock settings
            stream.Close();
            stream.Dispose();
          }
        });
      }
      catch (System.ArgumentException)
      {
        throw;
      }
      catch (Exception ex)
      {
        // Try and catch OblaLio's ArgumentExceptions, which are nested
        if (ex.InnerException is System.ArgumentException)
        {
          throw ex.InnerException;
        }
        throw;
      }
    }

    /// <summary>
    /// Returns true or false as to whether the Progress Tracker is enabled.
    /// </summary>
    public bool IsProgressTrackerEnabled => OblaLio.ProgressTracker.Instance.IsRunning;

    /// <summary>
    /// Holds the wrappers registered since the last pass. It is null when nothing is pending, and
    /// that null state decides whether ProcessPostUpdate still needs to be scheduled.
    /// </summary>
    private ISet<ICustomWrapperPostUpdate> _postUpdateSet = null;

    /// <summary>
    /// Setting when the object is being post-updated.  Allows one to determine if the PostUpdate method is being called because
    /// we call it or because something else has caused the wrapper to be updated.
    /// </summary>
    private ISet<ICustomWrapperPostUpdate> _postUpdating = null;

    /// <summary>
    /// Set if custom object is being post updated.
    /// </summary>
    /// <param name="wrapper">Custom object to test.</param>
    /// <returns>True if custom object is being post updated.</returns>
    public bool IsCustomObjectPostUpdating(ICustomWrapperPostUpdate wrapper)
    {
      // Outside a ProcessPostUpdate pass this set is null, so every wrapper reports false.
      if (_postUpdating == null)
      {
        return false;
      }
      return _postUpdating.Contains(wrapper);
    }

    /// <summary>
    /// Attach the "Safe" way of firing Workbench events from the Document to the document in the matching ScriptingContext
    /// </summary>
    public void AttachWorkbenchToDocument(Document doc)
    {
      // The null-conditional call makes this do nothing when there is no scripting context.
      Session.Current.ScriptingContext?.AttachWorkbenchDocument(Document.Unwrap("doc", doc));
    }

    /// <summary>
    /// Detach the "Safe" way of firing Workbench events.
    /// </summary>
    public void DeAttachWorkbenchToDocument(Document doc)
    {
      Session.Current.ScriptingContext?.DetachWorkbenchDocument(Document.Unwrap("doc", doc));
    }

    /// <summary>
    /// Log the Melmedex "Update" command as the command used to feature track the model.
    /// </summary>
    public void LogUpdateParameterCommand(Command command)
    {
      var c = Command.Unwrap("c", command);
      Session.Current.ScriptingContext.UpdateParameterCommand = c;
    }

    /// <summary>
    /// Adds a task to be done one at a time "after command".  If run during a command it will made to execute after that command.
    /// </summary>
    public void RunAfterCommand(Action action)
    {
      Session.Current.WhenCommandCompleted(action);
    }

    /// <summary>
    /// Returns true if the script continued to finish, false if the script broke out from a CrashDocument event.
    /// </summary>
    public bool FeatureTrackRunToEnd(Document doc)
    {
      // With no scripting context the result defaults to true.
      return Session.Current.ScriptingContext?.RunToEnd(Document.Unwrap("doc", doc)) ?? true;
    }

    /// <summary>
    /// Registers a wrapper to be post updated after a command.
    /// </summary>
    public void RegisterCustomObjectPostUpdate(CustomWrapper wrapper)
    {
      // Registrations made during undo or redo are ignored.
      if (Session.Current.UpdateFromUndoRedo)
      {
        return;
      }
      var currentObject = wrapper as ICustomWrapperPostUpdate;
      if (currentObject == null)
      {
        throw new ArgumentException("Wrapper must implement the ICustomWrapperPostUpdate interface to register for post update.");
      }
      // The first registration after a pass creates the set and schedules ProcessPostUpdate once.
      // Later registrations only add to the set, where the HashSet absorbs duplicates.
      if (_postUpdateSet == null)
      {
        _postUpdateSet = new HashSet<ICustomWrapperPostUpdate>();
        Session.Current.WhenCommandCompleted(ProcessPostUpdate);
      }
      _postUpdateSet.Add(currentObject);
    }

    /// <summary>
    /// Runs the whole pass as one "Custom Update" command. It snapshots the pending wrappers into
    /// _postUpdating and calls PostUpdate on each one. The finally block ends the command and
    /// clears both sets, so the next registration schedules a new pass. During PostUpdate a wrapper
    /// can call IsCustomObjectPostUpdating to learn that this pass called it.
    /// </summary>
    private void ProcessPostUpdate()
    {
      // Record the post update.
      Session.Current.StartCommand("Custom Update", false, false, false, false, false);
      // The loop iterates a copy, so registrations made during PostUpdate change _postUpdateSet
      // and not the set being enumerated.
      _postUpdating = new HashSet<ICustomWrapperPostUpdate>(_postUpdateSet);
      try
      {
        foreach (var currentObject in _postUpdating)
        {
          currentObject.PostUpdate();
        }
      }
      finally
      {
        Session.Current.EndCommand(true, false);
        _postUpdating = null;
        _postUpdateSet = null;
      }
    }

    /// <summary>
    /// Split open bodies using the specified set of bodies and/or a collection of planes.
    /// </summary>
    /// <param name="targetBody">The specified target body.</param>
    /// <param name="toolBodies">The specified set of bodies.</param>
    /// <param name="toolPlanes">The specified collection of planes.</param>
    /// <param name="extendIntersections">The flag is used to indicate whether to extend intersections while splitting open bodies or not.</param>
    /// <returns>The value</returns>
    public bool SplitOpenBodies(Interop.Modeler.Body targetBody, ICollection<Interop.Modeler.Body> toolBodies, ICollection<Interop.Geometry.Plane> toolPlanes, bool extendIntersections)
    {
      // The target, tools and planes are unwrapped inside the delegate, so unwrap errors are also
      // raised from the main-thread call. The split result is returned as it is.
      return ScriptHelper.ExecuteScriptOnMainThread(() => SplitOpenTarget.Split(Interop.Modeler.Body.Unwrap("b", targetBody),
                                                                                Interop.Modeler.Body.Unwrap("t", toolBodies), 
                                                                                Interop.Geometry.Plane.Unwrap("p", toolPlanes),
                                                                                extendIntersections, null));
    }

    /// <summary>
    /// Import document according to configuration file.
    /// </summary>
    /// <param name="filePath">Document absolute path </param>
    /// <param name="configFilePath">Configuration file absolute path</param>
    public void InsertDocument(string filePath, string configFilePath)
    {
      try
      {
        // Uses the same settings swap as OpenDocument. A file whose extension is .def in any
        // letter case, such as .DEF, goes through the scripting file manager; every other file is
        // inserted as a component.
        ScriptHelper.ExecuteScriptOnMainThread(delegate
        {
          var settingsPath = SessionCore.ApplicationContext.ConfigurationFilePath;
          // Get a lock on the session settings until the operation is complete
          var stream = WaitForFile(SessionCore.ApplicationContext.ConfigurationFilePath + ".lock",
                                  FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

          try
          {
            // Saving a back up of current configuration
            File.Copy(settingsPath,settingsPath + ".ScriptBackup", true);

            // Override the current configuration
            File.Copy(configFilePath, settingsPath, true);
          }
          catch
          {
            stream.Dispose();
            throw;
          }

          try
          {
            OblaLio.Properties.SettingsAPIHelper.Reset(SessionCore.ApplicationContext.IsHeadless);

            // Unlock the settings
            stream.Close();
            stream.Dispose();

            // Import the file
            if (string.Compare(Path.GetExtension(filePath), ".def", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
              Session.Current.ScriptingContext.ScriptFileManager.InsertSCDocDocument(new List<string> { filePath }, null);
            }
            else
              ApplicationManager.Application.InsertComponent(null, filePath, false, null);
          }
          finally
          {
            stream.Dispose();
            // Acquire a lock on the settings file
            stream = WaitForFile(SessionCore.ApplicationContext.ConfigurationFilePath + ".lock",
                                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);


            // Restoring the configuration backup
            File.Copy(settingsPath + ".ScriptBackup", settingsPath, true);

            OblaLio.Properties.SettingsAPIHelper.Reset(SessionCore.ApplicationContext.IsHeadless);

            // Unlock settings
            stream.Close();
            stream.Dispose();
          }
        });
      }
      catch (System.ArgumentException)
      {
        throw;
      }
      catch (Exception ex)
      {
        // Try and catch OblaLio's ArgumentExceptions, which are nested
        if (ex.InnerException is System.ArgumentException)
        {
          throw ex.InnerException;
        }
        throw;
      }
    }

    /// <summary>
    /// This method converts the wrapped interop object of one API call to the interop object of another changing the API level
    /// part of the namespace.  So, for example, you give it the Interop.Modeler.Face object of the V254 Api.  You perhaps also
    /// specify the V256 API as the "type" you want back.  The method will then return the Interop.Modeler.Face from the V256 API
    /// that matches the V254 face.  This will fail if you attempt to do conversions entirely within the same API level or within
    /// another unsupported API level.
    /// </summary>
    /// <param name="obj">The object to convert.</param>
    /// <param name="value">The resulting wrapped object.</param>
    /// <typeparam name="T">The type of the new wrapped object.</typeparam>
    /// <returns>True if we succeeded in the conversion, false otherwise.</returns>
    public bool TryConvertAPI<T>(object obj, out T value)
    {
      // A null obj throws NullReferenceException here. An object already assignable to T is
      // returned as it is.
      Type objType = obj.GetType();
      if (typeof(T).IsAssignableFrom(objType))
      {
        value = (T)(obj);
        return true;
      }
      value = default(T);
      var oldName = objType.FullName;
      // Every V followed by digits in the full type name becomes V261. For example,
      // OblaLio.Api.V23.Modeler.Edge becomes OblaLio.Api.V261.Modeler.Edge, and that type is then
      // looked up in this assembly.
      var newName = Regex.Replace(oldName, @"V\d+", "V261");
      var newType = this.GetType().Assembly.GetType(newName, false);
      if (newType == null)
      {
        return false;
      }
      object unwrapped = null;
      // Every non-public static Unwrap on the source type is tried with "auto" as its first
      // argument. Exceptions are swallowed and the first non-null result wins, which lets the loop
      // skip overloads whose parameter types do not fit.
      System.Reflection.MethodInfo[] methods = objType.GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
      foreach (System.Reflection.MethodInfo mi in methods)
      {
        if (mi.Name != "Unwrap")
        {
          continue;
        }
        try
        {
          unwrapped = mi.Invoke(null, new object[] { "auto", obj });
          if (unwrapped != null)
          {
            break;
          }
        }
        catch
        {}
      }
      if (unwrapped == null)
      {
        return false;
      }
      // Every non-public static Wrap on the target type is tried in the same way. A Wrap that
      // throws, or whose result cannot be cast to T, is skipped, and false is returned when none
      // produces a non-null value.
      methods = newType.GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
      foreach (System.Reflection.MethodInfo mi in methods)
      {
        if (mi.Name != "Wrap")
        {
          continue;
        }
        try
        {
          value = (T)mi.Invoke(null, new object[] { unwrapped });
          if (value != null)
          {
            return true;
          }
        }
        catch
        {}
      }
      return false;
    }

    /// <summary>
    /// Returns all documents loaded in SC. This includes documents that are not referenced in a design
    /// and any companion design documents.
    /// </summary>
    public ICollection<Document> GetAllDocuments()
    {
      // Calls RetireUnusedDocuments before listing, so the list reflects the document manager
      // after that call.
      DocManager.Instance.RetireUnusedDocuments(true, true);
      return DocManager.Instance.Documents.Select(Document.Wrap).ToList();
    }

    public void Add_ObjectsDeleting(CancelHandlerShim<SubjectEventArgs<ICollection<IDocObject>>> handler)
    {
      ObjectsDeleting.AddShim(handler);
    }

    public void Remove_ObjectsDeleting(CancelHandlerShim<SubjectEventArgs<ICollection<IDocObject>>> handler)
    {
      ObjectsDeleting.RemoveShim(handler);
    }

    private static ObjectsDeletingForwarder ObjectsDeleting => objectsDeletingForwarder ?? (objectsDeletingForwarder = new ObjectsDeletingForwarder());

    public void Add_FeatureTrackCommandComplete(EventHandlerShim<FeatureTrackCommandCompleteEventArgs> handler)
    {
      FeatureTrackCommandComplete.AddShim(handler);
    }

    public void Remove_FeatureTrackCommandComplete(EventHandlerShim<FeatureTrackCommandCompleteEventArgs> handler)
    {
      FeatureTrackCommandComplete.RemoveShim(handler);
    }

    private static FeatureTrackCommandFinishedForwarder FeatureTrackCommandComplete => featureTrackCommandComplete ?? (featureTrackCommandComplete = new FeatureTrackCommandFinishedForwarder());

    public void Add_FeatureTrackMessage(EventHandlerShim<FeatureTrackMessageEventArgs> handler)
    {
      FeatureTrackMessage.AddShim(handler);
    }

    public void Remove_FeatureTrackMessage(EventHandlerShim<FeatureTrackMessageEventArgs> handler)
    {
      FeatureTrackMessage.RemoveShim(handler);
    }

    private static FeatureTrackMessageForwarder FeatureTrackMessage => featureTrackMessageForwarder ?? (featureTrackMessageForwarder = new FeatureTrackMessageForwarder());

    /// <summary>
    /// Retrieves a particular instance of an addin, using the provided type name/identifier to that addin.
    /// </summary>
    public OblaLio.Api.V4.Extensibility.AddInBase GetAddInInstance(string typeName)
    {
      // The as-cast returns null whenever the add-in found is not an AddInBase.
      return ApplicationManager.Application.GetAddIn(typeName) as OblaLio.Api.V4.Extensibility.AddInBase;
    }

    /// <summary>
    /// Orders topology and point pairs by the distance of the point from a reference point.
    /// </summary>
    private class DistanceSorter : IComparer<KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point>>
    {
      /// <summary>
      /// The reference point is fixed at construction, and every comparison measures from it.
      /// </summary>
      private Interop.Geometry.Point _refPoint;

      public DistanceSorter(Interop.Geometry.Point refPoint)
      {
        _refPoint = refPoint;
      }

      /// <summary>
      /// Compares the distances of two points from the reference point.
      /// </summary>
      /// <param name="x">the first pair.</param>
      /// <param name="y">the second pair.</param>
      /// <returns>-1, 0 or 1.</returns>
      public int Compare(KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point> x, KeyValuePair<Interop.Modeler.Topology, Interop.Geometry.Point> y)
      {
        // Compares the exact distances with no tolerance. Equal distances return 0, and List.Sort
        // is not stable, so such pairs may come out in either order. For example, with the
        // reference at the origin, points 3 and 4 units away give -1.
        double difX = (x.Value - _refPoint).Magnitude;
        double difY = (y.Value - _refPoint).Magnitude;
        if (difX > difY)
        {
          return 1;
        }
        else if (difX < difY)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Hooks the scripting context's ScriptOpenFile event and re-raises it with the opened document
    /// wrapped as an API Document.
    /// </summary>
    private class ScriptDocOpenedForwarder : EventForwarder<Document, EventHandlerArgs<SubjectEventArgs<Document>>>
    {
      protected override void AddHandler()
      {
        Session.Current.ScriptingContext.ScriptOpenFile += HandleEvent;
      }

      protected override void RemoveHandler()
      {
        Session.Current.ScriptingContext.ScriptOpenFile -= HandleEvent;
      }

      private void HandleEvent(object sender, OblaLio.SubjectEventArgs<IDocument> e)
      {
        var document = Document.Wrap(e.Subject);
        ForwardEvent(new EventHandlerArgs<SubjectEventArgs<Document>>(typeof(Document), new SubjectEventArgs<Document>(document)));
      }
    }

    /// <summary>
    /// Forwards only the Group objects among the newly selected evaluations, under the source name
    /// "Melmedex". OfType filters out every other selected object.
    /// </summary>
    private class SelectedGroupChangedForwarder : EventForwarder<object, EventHandlerArgs<SelectedGroupChangedEventArgs>>
    {
      protected override void AddHandler()
      {
        SessionCore.ApplicationContext.SelectedGroupChanged += HandleEvent;
      }

      protected override void RemoveHandler()
      {
        SessionCore.ApplicationContext.SelectedGroupChanged -= HandleEvent;
      }

      private void HandleEvent(object sender, ICollection<IEvaluation> selection)
      {
        var groups = DocObject.Wrap(selection).OfType<Group>().ToList();
        ForwardEvent(new EventHandlerArgs<SelectedGroupChangedEventArgs>("Melmedex",
          new SelectedGroupChangedEventArgs(groups)));
      }
    }

    private class ScriptGeneratedForwarder : EventForwarder<object, EventHandlerArgs<ScriptGeneratedEventArgs>>
    {
      protected override void AddHandler()
      {
        Session.Current.ScriptingContext.ScriptRecordManager.ScriptGenerated += HandleEvent;
      }

      protected override void RemoveHandler()
      {
        Session.Current.ScriptingContext.ScriptRecordManager.ScriptGenerated -= HandleEvent;
      }

      private void HandleEvent(object sender, string script)
      {
        // Forwards the generated script text unchanged.
        ForwardEvent(new EventHandlerArgs<ScriptGeneratedEventArgs>("Melmedex",
          new ScriptGeneratedEventArgs(script)));
      }
    }

    private class ObjectsDeletedForwarder : EventForwarder<object, EventHandlerArgs<SubjectEventArgs<ICollection<IDocObject>>>>
    {
      protected override void AddHandler()
      {
        OblaLio.Commands.Scripting.Helpers.APIHelper.Deleted += ApiHelperOnDeleted;
      }
      
      /// <summary>
      /// Wraps each deleted evaluation separately and skips any that fail to wrap. The outer catch
      /// swallows every exception, so no exception from wrapping or forwarding leaves this handler.
      /// </summary>
      private void ApiHelperOnDeleted(object sender, OblaLio.SubjectEventArgs<ICollection<IEvaluation>> e)
      {
        try
        {
          var list = new List<IDocObject>();
          foreach( var i in e.Subject)
          {
            try
            {
              IDocObject docObject = DocObjectGeneral.Wrap(i);
              list.Add(docObject);
            }
            catch { }
          }
          ForwardEvent(new EventHandlerArgs<SubjectEventArgs<ICollection<IDocObject>>>("Deleted", new SubjectEventArgs<ICollection<IDocObject>>(list)));
        } catch {}
      }

      protected override void RemoveHandler()
      {
        OblaLio.Commands.Scripting.Helpers.APIHelper.Deleted -= ApiHelperOnDeleted;
      }
    }

    private class ObjectsDeletingForwarder : EventForwarder<object, CancelHandlerArgs<SubjectEventArgs<ICollection<IDocObject>>>>
    {
      protected override void AddHandler()
      {
        OblaLio.Commands.Scripting.Helpers.APIHelper.Deleting += ApiHelperOnDeleting;
      }

      /// <summary>
      /// The items being deleted arrive as the sender rather than in the event args. The
      /// subscribers' cancel decision is collected in a CancelStatus.
      /// </summary>
      private void ApiHelperOnDeleting(object sender, CancelEventArgs args)
      {
        try
        {
          // If sender is not an ICollection<IEvaluation>, the foreach throws and the outer catch
          // leaves args.Cancel untouched.
          var evalList = sender as ICollection<IEvaluation>;
          var handlerArgs = new CancelStatus();
          var list = new List<IDocObject>();
          foreach( var i in evalList)
          {
            try
            {
              IDocObject docObject = DocObjectGeneral.Wrap(i);
              list.Add(docObject);
            }
            catch { }
          }
          ForwardEvent(new CancelHandlerArgs<SubjectEventArgs<ICollection<IDocObject>>>("Deleting", new SubjectEventArgs<ICollection<IDocObject>>(list), handlerArgs));
          // The cancel flag is copied onto args only after ForwardEvent returns.
          args.Cancel = handlerArgs.IsCanceled;
        } catch {}
      }
      
      protected override void RemoveHandler()
      {
        OblaLio.Commands.Scripting.Helpers.APIHelper.Deleting -= ApiHelperOnDeleting;
      }
    }

    private class FeatureTrackCommandFinishedForwarder : EventForwarder<object, EventHandlerArgs<FeatureTrackCommandCompleteEventArgs>>
    {
      protected override void AddHandler()
      {
        OblaLio.Commands.Scripting.Helpers.APIHelper.FeatureTrackStateCommandComplete += ApiHelperOnFeatureTrackChanging;
      }

      /// <summary>
      /// The internal completion args are not read; subscribers receive an empty
      /// FeatureTrackCommandCompleteEventArgs.
      /// </summary>
      private void ApiHelperOnFeatureTrackChanging(object sender, OblaLio.Commands.Scripting.Helpers.APIHelper.FeatureTrackCommandCompleteArgs args)
      {
        ForwardEvent(new EventHandlerArgs<FeatureTrackCommandCompleteEventArgs>("Melmedex",
                                                              new FeatureTrackCommandCompleteEventArgs()));
      }

      protected override void RemoveHandler()
      {
        OblaLio.Commands.Scripting.Helpers.APIHelper.FeatureTrackStateCommandComplete -= ApiHelperOnFeatureTrackChanging;
      }
    }

    private class FeatureTrackMessageForwarder : EventForwarder<object, EventHandlerArgs<FeatureTrackMessageEventArgs>>
    {
      protected override void AddHandler()
      {
        OblaLio.Commands.Scripting.Helpers.APIHelper.FeatureTrackMessage += HandleEvent;
      }

      protected override void RemoveHandler()
      {
        OblaLio.Commands.Scripting.Helpers.APIHelper.FeatureTrackMessage -= HandleEvent;
      }

      private void HandleEvent(object sender, OblaLio.Commands.Scripting.Helpers.APIHelper.FeatureTrackMessageArgs args)
      {
        // The message text passes through unchanged, while its type is translated by
        // FeatureTrackMessageHelper.ToExternal.
        ForwardEvent(new EventHandlerArgs<FeatureTrackMessageEventArgs>("Melmedex",
                                                              new FeatureTrackMessageEventArgs(args.Message, FeatureTrackMessageHelper.ToExternal(args.Type))));
      }
    }
  }
}
