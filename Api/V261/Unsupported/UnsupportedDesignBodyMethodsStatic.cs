/*
 * Exposes modeling operations on design bodies, faces, edges and curves: edge offsetting, face and
 * edge simplification, guided sweeps, tessellation queries and settings, nonmanifold edge split
 * and merge, iso-parameter curves, moving bodies between parts, NURBS conversion and shape
 * recognition of logos, bolt holes and helixes. Most public methods put their work in a Task or
 * GetValue that RemoteObject runs with read or write access. Inside, API wrappers are unwrapped to
 * nominal or modeler objects, the modeler or a command does the work, and results are wrapped
 * again. Recognition methods time the modeler call with SwissClock, trace the seconds, then map
 * the found shapes back to design objects.
 */
namespace OblaLio.Api.V261.Unsupported;
using System.Collections.Generic;using System.Diagnostics;using System.Linq;using OblaLio.Api.V261;using OblaLio.Api.V261.Modeler;using OblaLio.Collections;using OblaLio.Commands;using OblaLio.Geometry;using OblaLio.Numeric;using OblaLio.Modeler;using OblaLio.Sketch;using OblaLio.UserInterface;
using ITrimmedCurve = OblaLio.Api.V4.Geometry.ITrimmedCurve;using TrimmedCurve = OblaLio.Api.V4.Geometry.TrimmedCurve;using Accuracy = OblaLio.Geometry.Accuracy;using Direction = OblaLio.Geometry.Direction;using Edge = OblaLio.Api.V4.Modeler.Edge;using Face = OblaLio.Api.V4.Modeler.Face;
using OblaLio.Api.V4;
using FaceTessellation = OblaLio.Api.V4.Modeler.FaceTessellation;
using Transaction = OblaLio.SessionCore.Transaction;
/// <summary>Implements an unsupported collection of methods related to the design body.</summary>
class UnsupportedDesignBodyMethodsStatic : RemoteStatic {
    /// <summary>
    /// Uses natural extension; same as calling the three-argument overload with true.
    /// </summary>
    public bool OffsetEdges(ICollection<DesignEdge> desEdges, double distance) {
      return this.OffsetEdges(desEdges, distance, true);
    }

    /// <summary>
    /// Runs under write access inside a Transaction that is committed only after
    /// ApplyOffsetIndependently returns. Any exception inside the try becomes
    /// Error.OperationFailed, so the method returns true on success and otherwise throws. It does
    /// not return false.
    /// </summary>
    public bool OffsetEdges(ICollection<DesignEdge> desEdges, double distance, bool naturalExtension) {
      bool ok = false;
      RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() => {
        var nomEdges = DesignEdge.Unwrap(nameof(desEdges), desEdges);
        using (var tracker = new Transaction()) {
          ICollection<INominalEdge> newEdges = new List<INominalEdge>();
          try {
            // For a lone circular rim edge on a cone, the distance may be shortened so the offset
            // stops just short of the apex. For example, with the apex 5 away and a requested
            // distance of 6, the offset uses 4.9999.
            if (TryToClipConeDistance(nomEdges, distance, out double clippedDistance)) {
              distance = clippedDistance;
            }
            // The new edges reported through newEdges are not used after this call.
            OffsetEdgesCommand.ApplyOffsetIndependently(nomEdges, distance, naturalExtension, out newEdges);
            ok = true;
            tracker.Commit();
          } catch {
          throw Error.OperationFailed;
        }
        }
      }
      ));
      return ok;
    }

    /// <summary>
    /// Uses natural extensions; same as calling the three-argument overload with true.
    /// </summary>
    public bool OffsetEdges(ICollection<Edge> edges, double distance) {
      return this.OffsetEdges(edges, distance, true);
    }

    public bool OffsetEdges(ICollection<Edge> edges, double distance, bool naturalExtensions) {
    bool ok = false;
    RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() => {
    // Each edge is filed under the first face in its face list. The body comes from the first
    // edge's face only, so the call needs at least one edge, and every edge is treated as part of
    // that body.
    var modelerEdges = Edge.Unwrap(nameof(edges), edges);
    // group edges by their body and face
    ISolidBody body = null;
    var edgesByFaces = new MultiValueDictionary<IFace, IEdge>();
    foreach (var modelerEdge in modelerEdges) {
      var face = CollectionHelper.GetFirstMember(modelerEdge.Faces);
      if (body == null) {
        body = face.Body as ISolidBody;
      }

      edgesByFaces.Add(face, modelerEdge);
    }

      // A body without a nominal body is temporary, so no tracker is opened for it. A using
      // statement on a null resource is allowed in C# and disposes nothing.
      using (var tracker = (body.GetNominalBody() != null ? new BufferedTrackerBlock() : null) ) { // no need for tracker if temp body

      try {
        // The result is whatever DoOffsetEdges reports. The tracker is committed only when that
        // result is true, and exceptions become Error.OperationFailed.
        ok = OffsetEdgesCommand.DoOffsetEdges(body, DesignBodyType.Solid, edgesByFaces, distance, naturalExtensions, null, null);
        if (ok && tracker != null)
          ((ITracker)tracker).Commit();
      } catch {
          throw Error.OperationFailed;
        }
      }
    }
    ));
      return ok;
    }

    public IList<DesignFace> SimplifyFaces(ICollection<DesignFace> faces) {
      IList<DesignFace> modifFaces = new List<DesignFace>();
      RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() => {
      // The parent body is taken from the first face, so an empty collection makes First throw.
      // All faces are treated as belonging to that body.
      var nomFaces = DesignFace.Unwrap(nameof(faces), faces);
      var nomBody = nomFaces.First().Parent; 

      using (var tracker = (nomBody != null ? new BufferedTrackerBlock() : null) ) { // no need for tracker if temp body

      // Each face returned by the simplifier is wrapped and added to the result while the tracker
      // block is still open.
      foreach (var nomNewFace in FaceSimplifyHelper.Simplify(nomFaces, false)) {
        modifFaces.Add(DesignFace.Wrap(nomNewFace));
        }
      }
      }
      ));
        return modifFaces;
    }

    public IList<DesignEdge> SimplifyEdges(ICollection<DesignEdge> edges, double tolerance) {
      IList<DesignEdge> modifEdges = new List<DesignEdge>();
      RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() => {
        // The modeler edges are gathered so the modeler simplifies them all together in one call.
        var nomEdges = DesignEdge.Unwrap("Edges", edges);
        var modelerEdges = new List<IEdge>();
        foreach (var nomEdge in nomEdges) {
          modelerEdges.Add(nomEdge.ModelerEdge);
        }
        var nomBody = nomEdges.First().Parent;

        ICollection<IEdge> newEdges = new List<IEdge>();

        using (var tracker = (nomBody != null ? new BufferedTrackerBlock() : null) ) { // no need for tracker if temp body

          // newEdges is passed by ref for the modeler to fill. Results are wrapped only when the
          // modeler reports success and the edges belong to a nominal body. A temporary body
          // therefore returns an empty list even after simplifying.
          if (DefaultModeler.Modeler.SimplifyEdges(modelerEdges, ref newEdges, tolerance)) {
            if (nomBody != null) {
              foreach (var modifEdge in newEdges) {
                // Each new modeler edge is mapped back to its design edge through the body's Form.
                modifEdges.Add(DesignEdge.Wrap(nomBody.Form.GetDesignEdge(modifEdge)));
              }
            }
          }
        }
      }
      ));
      return modifEdges;
    }

    /// <summary>
    /// Unlike the overload that returns a modeler body, this one builds a SweepFacesCommand against
    /// the active window's context and runs it through the session. The first nominal body in the
    /// command's results is returned.
    /// </summary>
    public DesignBody SweepWithGuide(IList<DesignCurve> profile, DesignCurve path, DesignCurve guide, bool tightTolerance = false) {
      var profiles = new List<ISketchCurve>();
      foreach (var designCurve in profile) {
        var modelerpath = DesignCurve.Unwrap("designCurve", designCurve);
        profiles.Add(modelerpath);
      }

      var pathCurve = DesignCurve.Unwrap("designCurve", path);
      var guideCurve = DesignCurve.Unwrap("designCurve", guide);
      var results = new PullResults();
      // Requires an active interaction window, because the command context is built from it.
      var context = InteractionWindow.ActiveWindow.GetActiveContext<IRootContext>();
      var PullOptions = new GeometryCommandOptions();
      var faces = new Set<INominalFace>();
      var capFaces = new Set<IEvaluation>();
      // The whole length of the single path curve is passed as the sweep extent.
      var pathLength = pathCurve.TrimmedCurve.Length;
      var fitTol = Accuracy.FitTolerance;
      if (tightTolerance) {
        // A tight tolerance replaces the default fit tolerance with ten times the length accuracy.
        fitTol = 10 * Accuracy.LengthAccuracy;
      }
      var command = new SweepFacesCommand(CommandContextFactory.Create(context), faces, profiles, capFaces, new[] { pathCurve }, pathLength, null, ExtrudeType.Add, true, fitTol, PullOptions, results, true, guideCurve);
      SessionCore.SessionCore.Current.ExecuteCommand(command);
      return DesignBody.Wrap(results.FirstNominalBody);
    }

    /// <summary>
    /// Sweeps the trimmed-curve profile along one path and one guide directly in the modeler,
    /// without a command or session undo step. The result is a wrapped modeler body, and any
    /// exception becomes Error.OperationFailed.
    /// </summary>
    public OblaLio.Api.V4.Modeler.Body SweepWithGuide(IList<ITrimmedCurve> profile, ITrimmedCurve path, ITrimmedCurve guide, bool tightTolerance, out SweepOutcome opInfo) {
      OblaLio.Api.V4.Modeler.Body outputBody = null;
      opInfo = null;
      OblaLio.Modeler.SweepOutcome outcome = null;

      RemoteObject.Execute(
        RemoteObject.Access.Write,
        RemoteObject.UseThread.Any,
        new Task(() => {
          var sketchprofile = TrimmedCurve.Unwrap(nameof(profile), profile);

          var pathCurve = TrimmedCurve.Unwrap(nameof(path), path);
          var pathLength = pathCurve.Length;

          var guideCurve = TrimmedCurve.Unwrap(nameof(guide), guide);

          var fitTol = Accuracy.FitTolerance;
          if (tightTolerance) {
            fitTol = 10 * Accuracy.LengthAccuracy;
          }

          try {
            var sweepOptions = new OblaLio.Modeler.SweepOptions();
            sweepOptions.FitTolerance = fitTol;

            // outcome is passed by ref and captured by the lambda, so it can still be read after
            // Execute returns.
            var pullOut = SweepFacesCommand.Sweep(sketchprofile, new List<OblaLio.Geometry.ITrimmedCurve>() { pathCurve }, pathLength, sweepOptions, new List<OblaLio.Geometry.ITrimmedCurve>() { guideCurve }, ref outcome);
            outputBody = OblaLio.Api.V4.Modeler.Body.Wrap(pullOut);
          } catch {
            throw Error.OperationFailed;
          }
        }));

      // opInfo stays null when the sweep produced no outcome.
      if (outcome != null) {
        opInfo = SweepOutcome.Wrap(outcome);
      }
      return outputBody;
    }

    /// <summary>
    /// Returns true only when all of these hold: exactly one edge, a positive distance, an edge
    /// with one face, circle geometry on that edge, a cone on that face, and an outward normal at
    /// the edge midpoint that points at the cone apex. Any failed check returns false with
    /// clippedDistance left at 0.
    /// </summary>
    bool TryToClipConeDistance(ICollection<INominalEdge> nomEdges, double distance, out double clippedDistance) {
      clippedDistance = 0;

      if (nomEdges.Count != 1)
      {
        return false;
      }
      if (!Accuracy.LengthIsPositive(distance))
      {
        return false;
      }

      INominalEdge nomEdge = nomEdges.First();
      if (nomEdge.Faces.Count != 1)
      {
        return false;
      }

      if (!nomEdge.ModelerEdge.IsGeometry<ICircle>())
      {
        return false;
      }

      INominalFace nomFace = nomEdge.Faces.First();
      ICone cone = nomFace.ModelerFace.GetGeometry<ICone>();
      if (cone == null)
      {
        return false;
      }

      // The midpoint and the outward normal are both evaluated at proportion 0.5 of the edge.
      Point3D edgeCenter = nomEdge.ModelerEdge.EvalProportion(0.5).Point;
      Direction normal = EdgeHelper.OutwardNormal(nomFace.ModelerFace, nomEdge.ModelerEdge, 0.5);
      Direction edgeToApexDirection = (cone.Apex - edgeCenter).Direction;

      // Clipping applies only when the offset would move the edge toward the apex. Offsets away
      // from it are left unchanged.
      if (!normal.IsSameAs(edgeToApexDirection))
      {
        return false;
      }

      double apexDistance = (edgeCenter - cone.Apex).Magnitude;

      const double clipDistance = 0.0001;
      // With the apex 2.0 away, a distance of 1.9 gives 1.9001 < 2.0, so nothing is clipped. A
      // distance of 3 is clipped to 1.9999, keeping the result 0.0001 short of the apex.
      if (distance + clipDistance < apexDistance)
      {
        return false;
      }

      clippedDistance = apexDistance - clipDistance;
      return true;
    }
    
    /// <summary>
    /// Get the facet mesh of the provided face returning a wrapped object.
    /// </summary>
    /// <param name="desFace">Face for which to retrieve the tesselation.</param>
    /// <returns>Facet mesh of the provided face.</returns>
    public FaceTessellation GetTessellation(DesignFace desFace) {
      return RemoteObject.Result(
        RemoteObject.Access.Read,
        RemoteObject.UseThread.Any,
        new GetValue<FaceTessellation>(() => {
          // The face's tessellation uses the display tessellation settings of its parent body.
          // Only this one face is faceted. If the rendering has no entry for the face, the method
          // returns null.
          var face = DesignFace.Unwrap(nameof(desFace), desFace);
          var surfaceTessellationInfo = GraphicsSceneContext.GetBodyDisplayTessellationInfo(face.Parent);
          return face.ModelerFace.Body.GetFacetRendering(new[] { face.ModelerFace }, surfaceTessellationInfo).FaceRendering.TryGetValue(face.ModelerFace, out var faceRendering) ? new FaceTessellation(faceRendering) : null;
        })
      );
    }

    public TessellationOptions GetTessellationOptions(DesignBody body) {
      // The body is unwrapped before the read task runs, so a bad argument fails on the calling
      // thread.
      var nomBody = DesignBody.Unwrap("desBody", body);
      return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new GetValue<TessellationOptions>
      (() => {
        var modelerTessellation = GraphicsSceneContext.GetBodyDisplayTessellationInfo(nomBody);
        // With custom quality, the stored settings are returned as they are, except that the angle
        // deviation is converted from degrees to radians.
        if (modelerTessellation.TessellationQuality == TessellationInfo.CustomTessellationQuality) {
          return new TessellationOptions(modelerTessellation.SurfaceDeviation, modelerTessellation.SurfaceAngleDeviationDegrees.ToRadians(), modelerTessellation.CurveDeviation, modelerTessellation.AspectRatio, modelerTessellation.MaximumEdgeLength, modelerTessellation.Watertight);
        }

        // Otherwise the parameters are derived from the bounding-box diameter in the body's own
        // coordinates (identity matrix) and from the default modeler type.
        // GetTessellationParameters then fills the same info object that is read back.
        var bbox = nomBody.GetBoundingBox(OblaLio.Geometry.Matrix.Identity);
        modelerTessellation.BodyDiameter = bbox.Diameter;
        TessellationInfo.GetTessellationParameters(modelerTessellation, DefaultModeler.Type, bbox.Diameter);
        return new TessellationOptions(modelerTessellation.SurfaceDeviation, modelerTessellation.SurfaceAngleDeviationDegrees.ToRadians(), modelerTessellation.CurveDeviation, modelerTessellation.AspectRatio, modelerTessellation.MaximumEdgeLength, modelerTessellation.Watertight);
      }));
    }

    public void SetTessellationQuality(DesignBody body, TessellationOptions options) {
      var nomBody = DesignBody.Unwrap("desBody", body);
      var nomBodies = new List<INominalBody>() { nomBody };
      RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() => {
        // Switches the body to custom quality and sets only the surface, angle and maximum edge
        // length tolerances from the options. The angle is passed as given in the options, which
        // GetTessellationOptions reports in radians.
        var modelerTessellation = new SetBodyTessellationQualityInfo() {
          Quality = TessellationInfo.CustomTessellationQuality,
          SurfaceTol = options.SurfaceDeviation,
          NormalTol = options.AngleDeviation,
          MaxEdgeLength = options.MaximumEdgeLength
        };

        GraphicsSceneContext.SetBodyTessellationQuality(nomBodies, modelerTessellation);
      }));
    }

    public void SetTessellationQuality(DesignBody body, int level) {
        var nomBody = DesignBody.Unwrap("desBody", body);
        var nomBodies = new List<INominalBody>() { nomBody };
        RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() => {
          // Sets a preset quality level directly, with no custom tolerances.
          var modelerTessellation = new SetBodyTessellationQualityInfo() {
            Quality = level,
          };

          GraphicsSceneContext.SetBodyTessellationQuality(nomBodies, modelerTessellation);
        }));
    }

    public bool UnstitchNonmanifoldEdge(DesignEdge desEdge) {
      return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new GetValue<bool>
      (() => {
        // Runs under write access, and a BodyTracker on the edge's parent body records the split.
        // Only whether the split happened is returned, and the new edge is discarded.
        var nomEdge = DesignEdge.Unwrap(nameof(desEdge), desEdge);
        var modelerEdge = nomEdge.ModelerEdge;
        var tracker = new BodyTracker(nomEdge.Parent);
        return modelerEdge.NonmanifoldSplit(tracker, out _);
      }));
    }

    public Edge UnstitchNonmanifoldEdge(Edge edge, Tracker tracker) {
      return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new GetValue<Edge>
      (() => {
        var modelerEdge = Edge.Unwrap(nameof(edge), edge);
        // A null tracker is passed to the modeler as null. The newly split-off edge is wrapped, or
        // null is returned when no split happened.
        var modelerTracker = tracker is null ? null : tracker.InternalTracker;
        return modelerEdge.NonmanifoldSplit(modelerTracker, out var newModelerEdge) ? Edge.Wrap(newModelerEdge) : null;
      }));
    }

    public bool TryMergeEdge(Edge edge, Tracker tracker)
    {
      return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new GetValue<bool>
        (() => {
          var modelerEdge = Edge.Unwrap(nameof(edge), edge);
          var modelerTracker = tracker is null ? null : tracker.InternalTracker;
          // Returns the modeler's merge result for this edge, with the flag argument set to true.
          return modelerEdge.TryMergeEdge(modelerTracker, true);
        }));
    }
    
    public ICollection<ITrimmedCurve> GetUVCurves(DesignFace desFace, bool u, double param) {
      return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new GetValue<ICollection<ITrimmedCurve>>
        (() => {
          var nomFace = DesignFace.Unwrap(nameof(desFace), desFace);
          var modelerFace = nomFace.ModelerFace;
          // A u of true extracts curves at the given U parameter; false uses V.
          var uv = u ? UorV.U : UorV.V;
          if (!modelerFace.ExtractIsoParamCurve(uv, param, out var modelerCurves)) {
            // Failure to extract returns the shared empty collection rather than null.
            return EmptyCollection<ITrimmedCurve>.Default;
          }

          return TrimmedCurve.Wrap(modelerCurves);
        }));
    }
    
    public void MoveToNewPart(IPart part, IDesignBody desBody) {
      RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() => {
      var desInstance = PartGeneral.Unwrap(nameof(part), part);
      var nomBody = DesignBodyGeneral.Unwrap(nameof(desBody), desBody);
      // The body moves into the given part instance, with the command's flag set to false. The
      // command runs through the session inside the write task.
      var command = new MoveOrCopyObjectCommand(ArrayHelper.Array(nomBody), desInstance, false);
      SessionCore.SessionCore.Current.ExecuteCommand(command);
      }
      ));
    }

    public void MoveToNewPart(IPart part, ICollection<IDesignBody> desBodies) {
      RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() => {
      var desInstance = PartGeneral.Unwrap(nameof(part), part);
      var nomBodies = DesignBodyGeneral.Unwrap(nameof(desBodies), desBodies);
      // The bodies are cast to IEvaluation because the command takes an evaluation array.
      var command = new MoveOrCopyObjectCommand(nomBodies.Cast<IEvaluation>().ToArray(), desInstance, false);
      SessionCore.SessionCore.Current.ExecuteCommand(command);
      }
      ));
    }

    public ChangeStateToken GetChangeState(DesignBody desBody) {
        // Takes a token from the body definition's current change state without going through
        // RemoteObject, so callers can compare it later.
        var nomBody = DesignBody.Unwrap(nameof(desBody), desBody);
        var state = nomBody.Definition.ChangeState;
        return new ChangeStateToken(state);
    }

    /// <summary>
    /// Forces the body display to facet every face, then hands back its per-face data. Any
    /// exception, or a missing body, display or face data, yields false with tessInfo null.
    /// </summary>
    private static bool TryGetDesignBodyTessellation(DesignBody desBody, out Dictionary<IFace, IFaceInfo> tessInfo) {
      tessInfo = null;
      try {
        var nomBody = DesignBody.Unwrap(nameof(desBody), desBody);
        if (nomBody != null) {
          var bodyDisplay = GraphicsSceneContext.GetBodyDisplay(nomBody);
          if (bodyDisplay != null) {
            // ensure that it's all facets.
            bodyDisplay.EnsureBodyFaceting();
            tessInfo = bodyDisplay.PerFaceInfo;
            if (tessInfo != null) {
              return true;
            }
          }
        }
      }
      catch {
      }
      return false;
    }

    private static bool TryGetDesignFacesTessellation(ICollection<DesignFace> faces, out Dictionary<IFace, IFaceInfo> tessInfo) {
      tessInfo = null;
      try {
        // The body comes from the first face only, and the full per-face data is filtered down to
        // the faces given. It returns true even when none of them match, leaving an empty
        // dictionary.
        var nomBody = DesignFace.Unwrap("face", faces.GetFirstMember()).Parent;
        if (nomBody != null) {
          var bodyDisplay = GraphicsSceneContext.GetBodyDisplay(nomBody);
          if (bodyDisplay != null) {
            // ensure that it's all facets.
            bodyDisplay.EnsureBodyFaceting();
            var tessInfoFull = bodyDisplay.PerFaceInfo;
            if (tessInfoFull != null) {
              var modFaces = new FastIndexList<IFace>();
              tessInfo = new Dictionary<IFace, IFaceInfo>();
              foreach (var desFace in faces) {
                modFaces.Add(DesignFace.Unwrap("face", desFace).ModelerFace);
              }

              foreach (var kvp in tessInfoFull) {
                if (modFaces.Contains(kvp.Key)) {
                  tessInfo[kvp.Key] = kvp.Value;
                }
              }

              return true;
            }
          }
        }
      }
      catch {
      }
      return false;
    }

    internal List<List<DesignFace>> FindLogos(DesignBody desBody, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError) {
      double ticksStartTime = SwissClock.SecondsTick;
      List<List<Face>> faceListsBefore = null;
      // Recognition runs on the display tessellation when it can be obtained. Otherwise it falls
      // back to the body's exact shape.
      if (TryGetDesignBodyTessellation(desBody, out var tessInfo)) {
        faceListsBefore = BodyMethods.Recognition.FindLogos(tessInfo, minHeight, maxHeight, maxFilletRadioAsSharp, fitError);
      }
      else {
        faceListsBefore = BodyMethods.Recognition.FindLogos(desBody.Shape, minHeight, maxHeight, maxFilletRadioAsSharp, fitError);
      }
      double ticksEndTime = SwissClock.SecondsTick;
      Trace.WriteLine(string.Format("FindLogo elapsed time : {0} sec (Design Body)", ticksEndTime - ticksStartTime));

      double processStartTime = SwissClock.SecondsTick;
      var faceListsAfter = ProcessLogoResults(desBody, faceListsBefore);
      Trace.WriteLine(string.Format("ProcessLogoResults elapsed time : {0} sec", SwissClock.SecondsTick - processStartTime));

      return faceListsAfter;
    }

    /// <summary>
    /// Maps each recognized face to its design face and drops those without one. Group order is
    /// kept, and a group whose faces all drop out stays as an empty list.
    /// </summary>
    List<List<DesignFace>> ProcessLogoResults(DesignBody desBody, List<List<Face>> faceLists) {
      var faceListsAfter = new FastIndexList<List<DesignFace>>();
      foreach (var fl in faceLists) {
        var faceList = new List<DesignFace>();
        foreach (var f in fl) {
          var desFace = desBody.GetDesignFace(f);
          if (desFace != null) {
            faceList.Add(desFace);
          }
        }

        faceListsAfter.Add(faceList);
      }

      return faceListsAfter;
    }

    internal List<List<DesignFace>> FindLogos(ICollection<DesignFace> seedFaces, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError) {
      double ticksStartTime = SwissClock.SecondsTick;
      List<List<Face>> faceLists = null;
      // The seed faces' tessellation is used when available. Otherwise their exact shapes are
      // collected and passed in.
      if (TryGetDesignFacesTessellation(seedFaces, out var tessInfo)) {
        faceLists = BodyMethods.Recognition.FindLogos(tessInfo, minHeight, maxHeight, maxFilletRadioAsSharp, fitError);
      }
      else {
        var bodyFaceList = new FastIndexList<Face>();
        foreach (var face in seedFaces) {
          bodyFaceList.Add(face.Shape);
        }
        faceLists = BodyMethods.Recognition.FindLogos(bodyFaceList, minHeight, maxHeight, maxFilletRadioAsSharp, fitError);
      }

      double ticksEndTime = SwissClock.SecondsTick;
      Trace.WriteLine(string.Format("FindLogo elapsed time : {0} sec", ticksEndTime - ticksStartTime));

      // The first seed face's parent body supplies the candidate faces, so at least one seed face
      // is needed.
      var bodyFaces = seedFaces.GetFirstMember().Parent.Faces.ToArray<DesignFace>();
      var faceListsFinal = new List<List<DesignFace>>();

      foreach (var fl in faceLists) {
        var faceList = new List<DesignFace>();

        foreach (var properFace in fl) {
          // Searches all body faces for the one whose Shape equals the recognized face. A matched
          // slot is set to null, so each design face lands in at most one group, and the search
          // stops at the first match.
          for (var i = 0; i < bodyFaces.Length; i++) {
            DesignFace face = bodyFaces[i];
            if (face != null && face.Shape == properFace) {
              faceList.Add(face);
              bodyFaces[i] = null;
              break;
            }
          }
        }

        faceListsFinal.Add(faceList);
      }

      return faceListsFinal;
    }

    public List<List<DesignFace>> FindBoltHoles(DesignBody body, double maxRadiusCutoff, double fitError) {
      double ticksStartTime = SwissClock.SecondsTick;
      // Bolt hole recognition runs on the body's exact shape, not on tessellation.
      var faceLists = BodyMethods.Recognition.FindBoltHoles(body.Shape, maxRadiusCutoff, fitError);
      double ticksEndTime = SwissClock.SecondsTick;
      Trace.WriteLine(string.Format("FindBoltHoles elapsed time : {0} sec", ticksEndTime - ticksStartTime));

      var faceListsFinal = new List<List<DesignFace>>();
      var bodyFaces = body.Faces.ToArray<DesignFace>();

      foreach (var fl in faceLists) {
        var faceList = new List<DesignFace>();
        foreach (var properFace in fl) {
          // Recognized faces are mapped back by Shape equality. Each matched body face slot is
          // nulled, so a design face is taken at most once across all groups.
          for (var i = 0; i < bodyFaces.Length; i++) {
            DesignFace face = bodyFaces[i];
            if (face != null && face.Shape == properFace) {
              faceList.Add(face);
              bodyFaces[i] = null;
            }
          }
        }

        faceListsFinal.Add(faceList);
      }

      return faceListsFinal;
    }

    public List<Pair<ITrimmedCurve, ICollection<DesignEdge>>> FindHelixes(ICollection<DesignEdge> inTheseEdges, double minRadius, double maxRadius, double fitRadiusError) {
      double ticksStartTime = SwissClock.SecondsTick;

      // The design edges' shapes are passed to recognition. Each result pairs a fitted helix curve
      // with the edges it covers.
      var edges = new List<Edge>();
      foreach (var edge in inTheseEdges) {
        edges.Add(edge.Shape);
      }
      var atoms = BodyMethods.Recognition.FindHelixes(edges, minRadius, maxRadius, fitRadiusError);

      double ticksEndTime = SwissClock.SecondsTick;
      Trace.WriteLine(string.Format("FindHelixes elapsed time : {0} sec", ticksEndTime - ticksStartTime));

      var ret = new List<Pair<ITrimmedCurve, ICollection<DesignEdge>>>();
      // Candidate edges come from the parent body of the first input edge, so at least one edge is
      // needed.
      var bodyEdges = inTheseEdges.GetFirstMember().Parent.Edges.ToArray();

      foreach (var p in atoms) {
        var inProperCollection = p.Second;
        var inDesignCollection = new List<DesignEdge>();

        foreach (var properEdge in inProperCollection) {
          for (var i = 0; i < bodyEdges.Length; i++) {
            DesignEdge edge = bodyEdges[i];
            // A matched body edge slot is nulled, so each design edge is assigned to at most one
            // helix.
            if (edge != null && edge.Shape == properEdge) {
              inDesignCollection.Add(edge);
              bodyEdges[i] = null;
            }
          }
        }
        ret.Add(new Pair<ITrimmedCurve, ICollection<DesignEdge>>(p.First, inDesignCollection));
      }
      return ret;
    }

    public bool IsVisible(DesignBody body, Window inWindow) {
      var nomBody = DesignBody.Unwrap("desBody", body);
      var window = Window.Unwrap("inwindow", inWindow);
      // Visibility is judged against the window's visual overrides.
      return nomBody.IsVisible(window.VisualOverrides);
    }
    
    public bool ConvertToNurbs(DesignBody body) {
      var done = false;
      var nomBody = DesignBody.Unwrap("designBody", body);
      var temp = nomBody.Form.Body;
      // A null result from ConvertToSpline returns false and leaves the body unchanged.
      var newTemp = temp.ConvertToSpline();
      if (newTemp != null) {
        // The tracker is started before any changes are reported and stopped once all of them have
        // been reported, so it captures the full replacement.
        var tracker = new BodyReplacementModificationAndCreationTracker(nomBody);
        tracker.Start(DefaultModeler.Modeler);

        IList<IFace> oldFaces = temp.Faces.ToList();
        IList<IFace> newFaces = newTemp.Faces.ToList();

        IList<IEdge> oldEdges = temp.Edges.ToList();
        IList<IEdge> newEdges = newTemp.Edges.ToList();

        temp.Dispose();

        // Old and new faces are paired by index, which relies on the converted body keeping the
        // same face count and order. Each old face is reported as split into its counterpart and
        // then deleted.
        for (var i = 0; i < oldFaces.Count; i++) {
          var newList = new List<IFace> { newFaces[i] };
          tracker.OnSplitFace(oldFaces[i], newList);
          tracker.OnDeleteFace(oldFaces[i]);
        }

        // Edges are paired by index in the same way as faces.
        for (var i = 0; i < oldEdges.Count; i++) {
          var newList = new List<IEdge> { newEdges[i] };
          tracker.OnSplitEdge(oldEdges[i], newList);
          tracker.OnDeleteEdge(oldEdges[i]);
        }

        // The body replacement is reported last, after all face and edge mappings.
        tracker.OnReplaceBody(temp, newTemp);

        tracker.Stop(DefaultModeler.Modeler);
        done = true;
      }
      return done;
    }
}
