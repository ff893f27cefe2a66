/*
 * Exposes internal modeling, scripting, document and session features as static methods,
 * properties and events, most of which forward their arguments unchanged to one shared
 * MelmedexMethodsStatic instance reached through the Static property. That instance is created on
 * first use and cached in factory, so every later call reuses it. A few members add logic of their
 * own. The point-set ray-firing overloads build one ray per point. The dimension-value readers
 * save and restore window or group state around the read. The script setters check the group
 * before running the change as a named session command. TestGroup holds a document write lock on
 * the main thread while it sets a dimension. The nested Meshing class forwards mesh-attribute
 * calls, passing each argument's Master object.
 */
namespace OblaLio.Api.V261.Unsupported.Internal
{
  using System;
  using System.Collections.Generic;
  using OblaLio.Api.V261;
  using OblaLio.Api.V261.Geometry;
  using OblaLio.Api.V261.Modeler;
  using OblaLio.Api.V261.Extensibility;
  using OblaLio.SessionCore;
  using OblaLio.Api.V4;
  using OblaLio.Api.V4.Geometry;
  using OblaLio.Api.V4.Modeler;
  using OblaLio.Api.V15;
  using OblaLio.Api.V4.Extensibility;
  using Line = OblaLio.Api.V4.Geometry.Line;
  using Plane = OblaLio.Api.V4.Geometry.Plane;
  using IncubatorOptions = OblaLio.Modeler.IncubatorOptions;
  using InteropServices = System.Runtime.InteropServices;

  /// <summary>
  /// The interface to many internal features.
  /// </summary>
  public class MelmedexMethods
  {
    /// <summary>
    /// Cached instance behind the Static property; it stays null until the first member that uses
    /// Static is called.
    /// </summary>
    static MelmedexMethodsStatic factory;
    public static Body CreatePatchSheet(ICollection<ITrimmedCurve> curves)
    {
      return Static.CreatePatchSheet(curves);
    }
    /// <summary>
    /// Same as the overload above but passes an explicit tolerance through to the patch-sheet
    /// builder.
    /// </summary>
    public static Body CreatePatchSheet(ICollection<ITrimmedCurve> curves, double tol)
    {
      return Static.CreatePatchSheet(curves, tol);
    }
    public static int GetBodyID(Body body)
    {
      return Static.GetBodyID(body);
    }
    public static int GetFaceID(Face face)
    {
      return Static.GetFaceID(face);
    }
    public static IList<KeyValuePair<Topology, Point>> RayFire(Body body, Line ray, double maxDistance)
    {
      return Static.RayFire(body, ray, maxDistance);
    }
    /// <summary>
    /// Builds one ray per input point, all along the same direction, and concatenates every hit
    /// into one flat list. Hits from different points are not separated, so the caller cannot tell
    /// which point a hit came from; use RayFireOrdered for that. An empty point collection yields
    /// an empty list.
    /// </summary>
    public static IList<KeyValuePair<Topology, Point>> RayFire(Body body, Direction direction, ICollection<Point> points, double maxDistance)
    {
      List<KeyValuePair<Topology, Point>> results = new List<KeyValuePair<Topology, Point>>();
      foreach (Point point in points)
      {
        Line ray = Line.Create(point, direction);
        results.AddRange(Static.RayFire(body, ray, maxDistance));
      }
      return results;
    }
    public static IList<IList<KeyValuePair<Topology, Point>>> RayFireOrdered(Body body, Direction direction, ICollection<Point> points, double maxDistance)
    {
      // Uses a default ray radius of twice the linear resolution, no face filter (null) and loose
      // tolerance.
      return Static.RayFireOrdered(body, null, direction, 2 * Accuracy.LinearResolution, points, maxDistance, false);
    }
    public static IList<IList<KeyValuePair<Topology, Point>>> RayFireOrdered(Body body, Direction direction, double rayRadius, ICollection<Point> points, double maxDistance, bool tightTolerance)
    {
      return Static.RayFireOrdered(body, null, direction, rayRadius, points, maxDistance, tightTolerance);
    }
    public static IList<KeyValuePair<Topology, Point>> RayFire(Body body, ICollection<Face> faces, Line ray, double maxDistance)
    {
      return Static.RayFire(body, faces, ray, maxDistance);
    }
    /// <summary>
    /// Same flat concatenation as the point-set overload above, but each ray is limited to the
    /// given faces.
    /// </summary>
    public static IList<KeyValuePair<Topology, Point>> RayFire(Body body, ICollection<Face> faces, Direction direction, ICollection<Point> points, double maxDistance)
    {
      List<KeyValuePair<Topology, Point>> results = new List<KeyValuePair<Topology, Point>>();
      foreach (Point point in points)
      {
        Line ray = Line.Create(point, direction);
        results.AddRange(Static.RayFire(body, faces, ray, maxDistance));
      }
      return results;
    }
    /// <summary>
    /// Like the first RayFireOrdered overload but with a face filter; the ray radius again defaults
    /// to twice the linear resolution.
    /// </summary>
    public static IList<IList<KeyValuePair<Topology, Point>>> RayFireOrdered(Body body, ICollection<Face> topology, Direction direction, ICollection<Point> points, double maxDistance, bool tightTolerance = false)
    {
      return Static.RayFireOrdered(body, topology, direction, 2 * Accuracy.LinearResolution, points, maxDistance, tightTolerance);
    }
    public static IList<IList<KeyValuePair<Topology, Point>>> RayFireOrdered(Body body, ICollection<Face> faces, Direction direction, double rayRadius, ICollection<Point> points, double maxDistance, bool tightTolerance = false)
    {
      return Static.RayFireOrdered(body, faces, direction, rayRadius, points, maxDistance, tightTolerance);
    }
    /// <summary>
    /// Like RayFireOrdered, but each hit also carries an optional surface UV parameter next to the
    /// topology and point.
    /// </summary>
    public static IList<IList<Tuple<Topology, Point, PointUV?>>> RayFireOrderedUV(Body body, ICollection<Face> faces, Direction direction, double rayRadius, ICollection<Point> points, double maxDistance, bool tightTolerance = false)
    {
      return Static.RayFireOrderedUV(body, faces, direction, rayRadius, points, maxDistance, tightTolerance);
    }

    /// <summary>
    /// RayFire faces at a given point
    /// </summary>
    /// <returns>
    /// Outputs a list of face evaluation results in the same order as the input faces.
    /// </returns>
    public static IList<FaceEvaluation> RayFireFaces(Body body, IList<Face> faces, Point point, RayFireOptions options)
    {
      return Static.RayFireFaces(body, faces, point, options);
    }

    /// <summary>
    /// RayFire a set of faces at a set of points
    /// </summary>
    /// <returns>
    /// Outputs a list of face evaluation results in the same order as the input faces,
    /// for each point requested.
    /// </returns>
    public static IList<IList<FaceEvaluation>> RayFireFaces(Body body, IList<Face> faces, IList<Point> points, RayFireOptions options)
    {
      return Static.RayFireFaces(body, faces, points, options);
    }
    public static IDocObject GetFromId(string id)
    {
      return Static.GetFromId(id);
    }
    /// <summary>
    /// This version of the call restores the active tool after the call.
    /// </summary>
    public static bool TryGetDimensionValue(Group group, out double value, out DimensionType dimensionType)
    {
      // Captures the tool before the query, because reading a dimension value can change the
      // active tool. With no active window the tool is null and nothing is restored afterwards.
      Tool originalTool = Window.ActiveWindow?.ActiveTool;
      // The out values come straight from the group, so they hold whatever the group produced even
      // when the result is false.
      bool result = group.TryGetDimensionValue(out value, out dimensionType);
      // Restores the tool even when the read failed, so the window ends with the tool it started
      // with.
      if (originalTool != null)
      {
        Window.ActiveWindow.SetTool(originalTool);
      }
      return result;
    }
    public static void SetAdvancedParameterModifyScript(IGroup group, string modifyScript)
    {
      // The checks run in order from the null group down to script validity, and each failure
      // throws ArgumentException before anything is changed.
      if (group == null)
        throw new ArgumentException("group was null");
      var selection = Group.Unwrap("group", group as Group) as INamedSelection;
      if (selection is null)
        throw new ArgumentException("bad group");
      if (selection.ToolProxy == null)
        throw new ArgumentException("Group was not a parameter");
      IToolProxy toolProxy = selection.ToolProxy;
      // Only script-backed tool proxies have a modify script; any other kind of parameter is
      // rejected here.
      var advanced = toolProxy as IScriptToolProxy;
      if (advanced is null)
        throw new ArgumentException("Group was not an advanced parameter");
      // Validation happens before the command runs, so an invalid script never reaches the
      // session's command machinery.
      if (!advanced.IsValidNewModifyScript(modifyScript))
        throw new ArgumentException("invalid modify script");
      // The change runs inside a named session command rather than being applied directly. A false
      // result from the command is also reported as an invalid script.
      if (!((ISessionCore)OblaLio.UserInterface.Session.Current).ExecuteCommand("SetAdvancedParameterModifyScript",
        () => { advanced.SetModifyScript(modifyScript); }))
        throw new ArgumentException("invalid modify script");
    }
    /// <summary>
    /// Mirrors SetAdvancedParameterModifyScript step for step, but validates and sets the measure
    /// script instead.
    /// </summary>
    public static void SetAdvancedParameterMeasureScript(IGroup group, string measureScript)
    {
      if (group == null)
        throw new ArgumentException("group was null");
      var selection = Group.Unwrap("group", group as Group) as INamedSelection;
      if (selection is null)
        throw new ArgumentException("bad group");
      if (selection.ToolProxy == null)
        throw new ArgumentException("Group was not a parameter");
      IToolProxy toolProxy = selection.ToolProxy;
      var advanced = toolProxy as IScriptToolProxy;
      if (advanced is null)
        throw new ArgumentException("Group was not an advanced parameter");
      if (!advanced.IsValidNewMeasureScript(measureScript))
        throw new ArgumentException("invalid measure script");
      if (!((ISessionCore)OblaLio.UserInterface.Session.Current).ExecuteCommand("SetAdvancedParameterMeasureScript",
        () => { advanced.SetMeasureScript(measureScript); }))
        throw new ArgumentException("invalid measure script");
    }
    /// <summary>
    /// Tries to set a dimension while the main thread holds a document write traversal lock, and
    /// reports whether the new value was applied. It returns false when the value cannot be read,
    /// when it already equals the request, or when the set throws LockRecursionException.
    /// </summary>
    public static bool TestGroup(Group group, double value)
    {
      if (group.TryGetDimensionValue(out double num, out DimensionType _))
      {
        // Equal within the length accuracy means the set would change nothing, so there is nothing
        // to test.
        if (Accuracy.EqualLengths(num, value))
          return false;
        // These two flags are local variables captured by the lambdas below and shared between the
        // calling thread, the main thread and the release thread.
        bool mainThreadLocked = false;
        bool threadReleaseSignal = false;
        // Queues work on the main thread that takes a write traversal lock and keeps it, pumping
        // Windows messages every 10 ms so the UI stays responsive, until the release signal is
        // raised.
        InvokeHelper.ExecuteOnMainThread(() =>
        {
          using (OblaLio.Document.TraversalLock.Create(LockType.Write))
          {
            mainThreadLocked = true;
            while (!threadReleaseSignal)
            {
              System.Threading.Thread.Sleep(10);
              System.Windows.Forms.Application.DoEvents();
            }
          }
          mainThreadLocked = false;
        });
        // Waits, polling every 100 ms, until the main thread reports that it holds the lock. Only
        // then is the dimension set attempted, so the attempt always meets the held lock.
        while (!mainThreadLocked)
          System.Threading.Thread.Sleep(100);
        // Raises the release signal about one second after it starts. This bounds how long the
        // main thread holds the lock, and so how long the set below can be blocked.
        var thread = new System.Threading.Thread(() =>
        {
          System.Threading.Thread.Sleep(1000);
          threadReleaseSignal = true;
        });
        thread.Start();
        try
        {
          // This runs while the main thread holds the write lock; the outcome depends on how the
          // set copes with that lock.
          group.SetDimensionValue(value);
        }
        catch (System.Threading.LockRecursionException)
        {
          return false;
        }
        // Rereads the value and reports success only if it now matches the request within the
        // length accuracy.
        return group.TryGetDimensionValue(out num, out DimensionType _) && Accuracy.EqualLengths(num, value);
      }
      return false;
    }
    /// <summary>
    /// Temporarily uses a dummy window to get the value of a group.
    /// This avoids any possible deadlock problems with the API thread doing a scene traversal while
    /// holding a lock that is needed to create a window if one is needed.
    /// </summary>
    public static bool TryGetDimensionValueWithDummyWindow(Group group, out double value, out DimensionType dimensionType)
    {
      // Saves the caller's override so the original setting survives this call, including when the
      // call is nested inside another that already set it.
      bool oldValue = group.UseDummyWindowOverride;
      try
      {
        group.UseDummyWindowOverride = true;
        return group.TryGetDimensionValue(out value, out dimensionType);
      }
      finally
      {
        // The finally block restores the saved override even when the read throws.
        group.UseDummyWindowOverride = oldValue;
      }
    }
    public static string GetPName(Topology item)
    {
      return Static.GetPName(item);
    }
    public static bool IsBodyContained(DesignBody desBodyA, DesignBody desBodyB)
    {
      return Static.IsBodyContained(desBodyA, desBodyB);
    }
    /// <summary>
    /// Same containment test as above, taking the interface types.
    /// </summary>
    public static bool IsBodyContained(IDesignBody desBodyA, IDesignBody desBodyB)
    {
      return Static.IsBodyContained(desBodyA, desBodyB);
    }
    public static void RepairBodyVerticesInXYPlane(DesignBody desBodyA, Matrix transform, double cutoffTol)
    {
      Static.RepairBodyVerticesInXYPlane(desBodyA, transform, cutoffTol);
    }
    public static void SetSystemName(string systemName)
    {
      Static.SetSystemName(systemName);
    }
    public static void SetDefaultTab(string commandName)
    {
      Static.SetDefaultTab(commandName);
    }
    /// <summary>
    /// All of the scripting windows will be closed.
    /// </summary>
    public static void CloseAllScriptWindows()
    {
      Static.CloseAllScriptWindows();
    }
    /// <summary>
    /// Checks whether a script is running.
    /// </summary>
    public static bool IsScriptRunning()
    {
      return Static.IsScriptRunning();
    }
    public static bool TryGetInvariantCommandName(string commandName, out string invariantCommandName)
    {
      return Static.TryGetInvariantCommandName(commandName, out invariantCommandName);
    }
    /// <summary>
    /// Backed by an incubator option keyed by the string "Enable Stride"; the getter and the setter
    /// must use the same key to stay in step.
    /// </summary>
    public static bool EnableStrideImport
    {
      get => IncubatorOptions.IsEnabled("Enable Stride");
      set => IncubatorOptions.SetOption("Enable Stride", value);
    }
    public static bool IsBodyLightweight(IDesignBody body)
    {
      return Static.IsBodyLightweight(body);
    }
    [System.Obsolete]
    public static bool LabelLightweightFaces(IDesignBody body)
    {
      return Static.LabelLightweightFaces(body);
    }
    [System.Obsolete]
    public static bool LabelLightweightEdges(IDesignFace face)
    {
      return Static.LabelLightweightEdges(face);
    }
    public static bool ToggleHeavyweight(IDesignBody body)
    {
      return Static.ToggleHeavyweight(body);
    }
    /// <summary>
    /// Same toggle as ToggleHeavyweight, but also hands back the conversion map produced by the
    /// change.
    /// </summary>
    public static bool ToggleHeavyweight2(IDesignBody body, out HeavyWeightConvertMap map)
    {
      return Static.ToggleHeavyweight(body, out map);
    }
    public static ICollection<Body> ToggleHeavyweight(Body body)
    {
      return Static.ToggleHeavyweight(body);
    }
    /// <summary>
    /// Body-level variant; returns the resulting bodies along with the conversion map.
    /// </summary>
    public static ICollection<Body> ToggleHeavyweight2(Body body, out HeavyWeightConvertMap map)
    {
      return Static.ToggleHeavyweight(body, out map);
    }

    public static bool ConvertToHybrid(IDesignBody body)
    {
      return Static.ConvertToHybrid(body);
    }
    public static bool HybridMultiBodyBoolean(Dictionary<IDesignBody, bool> bodies, Point seed)
    {
      return Static.HybridMultiBodyBoolean(bodies, seed);
    }
    public static bool TryUpgradeLegacyGroup(IGroup group)
    {
      return Static.TryUpgradeLegacyGroup(group);
    }
    /// <summary>
    /// The Guid returned here is the id that EndReplace expects for the same replacement.
    /// </summary>
    public static Guid StartReplace(IList<IDocObject> items)
    {
      return Static.StartReplace(items);
    }
    /// <summary>
    /// Takes the id returned by StartReplace together with the items for that replacement.
    /// </summary>
    public static void EndReplace(Guid id, IList<IDocObject> items)
    {
      Static.EndReplace(id, items);
    }
    /// <summary>
    /// Used to allow file drag and drop preselection based on a filter.
    /// </summary>
    public static void EnableDragDropPreSelection(string filter)
    {
      // Forwards under a different name: the file drag-and-drop preselection setter on the shared
      // instance.
      Static.EnableFileDragDropPresSelection(filter);
    }
    public static MetricUnits GetNewDocumentMetricUnits()
    {
      return Static.GetNewDocumentMetricUnits();
    }
    /// <summary>
    /// This and the other unit setters take the Units object to update together with the new
    /// default value.
    /// </summary>
    public static void SetNewDocumentMetricUnits(Units units, MetricUnits metricUnits)
    {
      Static.SetNewDocumentMetricUnits(units, metricUnits);
    }
    public static ImperialUnits GetNewDocumentImperialUnits()
    {
      return Static.GetNewDocumentImperialUnits();
    }
    public static void SetNewDocumentImperialUnits(Units units, ImperialUnits imperialUnits)
    {
      Static.SetNewDocumentImperialUnits(units, imperialUnits);
    }
    public static UnitsSystemType GetNewDocumentUnitsSystem()
    {
      return Static.GetNewDocumentUnitsSystem();
    }
    public static void SetNewDocumentUnitsSystem(Units units, UnitsSystemType unitsSystem)
    {
      Static.SetNewDocumentUnitsSystem(units, unitsSystem);
    }
    public static bool DoesFileRequiresPartManagerImportDueToSpecialChars(string path)
    {
      return Static.DoesFileRequiresPartManagerImportDueToSpecialChars(path);
    }
    public static TotalUpdateState GetTotalUpdateState(IDocObject docObject)
    {
      return Static.GetTotalUpdateState(docObject);
    }
    /// <summary>
    /// Global render quality; GetRenderQuality and SetRenderQuality below read and write it per
    /// design body.
    /// </summary>
    public static RenderQuality RenderQuality => Static.RenderQuality;
    public static RenderQuality GetRenderQuality(DesignBody desBody)
    {
      return Static.GetRenderQuality(desBody);
    }
    public static void SetRenderQuality(DesignBody desBody, RenderQuality renderQuality)
    {
      Static.SetRenderQuality(desBody, renderQuality);
    }
    public static bool IsFrenetFriendly(Edge edge)
    {
      return Static.IsFrenetFriendly(edge);
    }
    public static void StartScriptRecord(bool withMetadata)
    {
      Static.StartScriptRecord(withMetadata);
    }
    public static void EndScriptRecord()
    {
      Static.EndScriptRecord();
    }
    /// <summary>
    /// Passes a new empty forceId list and discards the heuristically resolved objects. The table
    /// is passed by ref, so any array set by the import comes back to the caller.
    /// </summary>
    public static IPart AssociativeImport(
      IPart part,
      string fileName,
      ref byte[] table)
    {
      IList<IDocObject> unresolvedHeuristics;
      return Static.AssociativeImport(part, fileName, ref table, new List<IDocObject>(), out unresolvedHeuristics);
    }
    /// <summary>
    /// Same as the overload above, but forwards ignoreUnmodified as well.
    /// </summary>
    public static IPart AssociativeImport(
      IPart part,
      string fileName,
      bool ignoreUnmodified,
      ref byte[] table)
    {
      IList<IDocObject> unresolvedHeuristics;
      return Static.AssociativeImport(part, fileName, ignoreUnmodified, ref table, new List<IDocObject>(), out unresolvedHeuristics);
    }
    /// <summary>
    /// Full form that lets the caller force ids and receive the objects resolved by heuristics.
    /// </summary>
    public static IPart AssociativeImport(
      IPart part,
      string fileName,
      ref byte[] table,
      IList<IDocObject> forceId,
      out IList<IDocObject> heuristicResolved)
    {
      return Static.AssociativeImport(part, fileName, ref table, forceId, out heuristicResolved);
    }
    /// <summary>
    /// Full form with ignoreUnmodified; every other AssociativeImport overload fills in defaults
    /// and reduces to this call or the one above.
    /// </summary>
    public static IPart AssociativeImport(
      IPart part,
      string fileName,
      bool ignoreUnmodified,
      ref byte[] table,
      IList<IDocObject> forceId,
      out IList<IDocObject> heuristicResolved)
    {
      return Static.AssociativeImport(part, fileName, ignoreUnmodified, ref table, forceId, out heuristicResolved);
    }
    public static void RecordScript(string script, string comment)
    {
      Static.RecordScript(script, comment);
    }
    /// <summary>
    /// Maps to the shared instance's ScriptFileOpened event. Add and remove each build a new shim
    /// around the handler rather than reusing the one that was added.
    /// </summary>
    public static event EventHandler<SubjectEventArgs<Document>> ScriptDocumentOpen
    {
      add { Static.Add_ScriptFileOpened(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
      remove { Static.Remove_ScriptFileOpened(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
    }
    public static event EventHandler<SelectedGroupChangedEventArgs> SelectedGroupChanged
    {
      add { Static.Add_SelectedGroupChanged(new EventHandlerShim<SelectedGroupChangedEventArgs>(value)); }
      remove { Static.Remove_SelectedGroupChanged(new EventHandlerShim<SelectedGroupChangedEventArgs>(value)); }
    }
    public static event EventHandler<ScriptGeneratedEventArgs> ScriptGenerated
    {
      add { Static.Add_ScriptGenerated(new EventHandlerShim<ScriptGeneratedEventArgs>(value)); }
      remove { Static.Remove_ScriptGenerated(new EventHandlerShim<ScriptGeneratedEventArgs>(value)); }
    }
    public static event EventHandler<FeatureTrackMessageEventArgs> FeatureTrackMessage
    {
      add { Static.Add_FeatureTrackMessage(new EventHandlerShim<FeatureTrackMessageEventArgs>(value)); }
      remove { Static.Remove_FeatureTrackMessage(new EventHandlerShim<FeatureTrackMessageEventArgs>(value)); }
    }
    public static event EventHandler<FeatureTrackCommandCompleteEventArgs> FeatureTrackCommandComplete
    {
      add { Static.Add_FeatureTrackCommandComplete(new EventHandlerShim<FeatureTrackCommandCompleteEventArgs>(value)); }
      remove { Static.Remove_FeatureTrackCommandComplete(new EventHandlerShim<FeatureTrackCommandCompleteEventArgs>(value)); }
    }
    /// <summary>
    /// Maps to the shared instance's ObjectsDeleted event, raised with the collection of deleted
    /// objects.
    /// </summary>
    public static event EventHandler<SubjectEventArgs<ICollection<IDocObject>>> ObjectsDeleteComplete
    {
      add { Static.Add_ObjectsDeleted(new EventHandlerShim<SubjectEventArgs<ICollection<IDocObject>>>(value)); }
      remove { Static.Remove_ObjectsDeleted(new EventHandlerShim<SubjectEventArgs<ICollection<IDocObject>>>(value)); }
    }
    /// <summary>
    /// Maps to the ObjectsDeleting event through a cancel-handler shim, so subscribers are
    /// consulted before objects are deleted.
    /// </summary>
    public static event CancelHandler<SubjectEventArgs<ICollection<IDocObject>>> AllowDelete
    {
      add { Static.Add_ObjectsDeleting(new CancelHandlerShim<SubjectEventArgs<ICollection<IDocObject>>>(value)); }
      remove { Static.Remove_ObjectsDeleting(new CancelHandlerShim<SubjectEventArgs<ICollection<IDocObject>>>(value)); }
    }
    public static void AddReplacement<T>(Document document, Moniker<T> original, Moniker<T> replacement)
      where T : class, IDocObject
    {
      Static.AddReplacement<T>(document, original, replacement);
    }
    public static bool TryConvertAPI<T>(object obj, out T value)
    {
      return Static.TryConvertAPI<T>(obj, out value);
    }
    public static ICollection<Document> GetAllDocuments()
    {
      return Static.GetAllDocuments();
    }
    public static Guid GetDocumentId(Document doc)
    {
      return Static.GetDocumentId(doc);
    }
    public static int GetDocumentRuntimeId(Document doc)
    {
      return Static.GetDocumentRuntimeId(doc);
    }
    /// <summary>
    /// Looks a document up by its persistent Guid; the next overload uses the integer runtime id
    /// from GetDocumentRuntimeId instead.
    /// </summary>
    public static Document GetDocument(Guid id)
    {
      return Static.GetDocument(id);
    }
    public static Document GetDocument(int runtimeKey)
    {
      return Static.GetDocument(runtimeKey);
    }
    public static ICollection<ITrimmedCurve> OffsetLoops(ICollection<Edge> edges, double distance, Face face)
    {
      return Static.OffsetLoops(edges, distance, face);
    }
    public static ICollection<ITrimmedCurve> CopyEdge(Face face, ICollection<Edge> edges, double distance)
    {
      return Static.CopyEdge(face, edges, distance);
    }
    public static void OpenDocument(string filePath, string configFilePath)
    {
      Static.OpenDocument(filePath, configFilePath);
    }
    public static void ExportDocument(
      string filePath,
      string configFilePath)
    {
      Static.ExportDocument(filePath, configFilePath);
    }
    public static void InsertDocument(string filePath, string configFilePath)
    {
      Static.InsertDocument(filePath, configFilePath);
    }
    public static bool SplitOpenBodies(
      Body targetBody,
      ICollection<Body> toolBodies,
      ICollection<Plane> toolPlanes,
      bool extendIntersections)
    {
      return Static.SplitOpenBodies(targetBody, toolBodies, toolPlanes, extendIntersections);
    }
    public static void RegisterCustomObjectPostUpdate(CustomWrapper wrapper)
    {
      Static.RegisterCustomObjectPostUpdate(wrapper);
    }
    public static bool IsWrapperPostUpdating(ICustomWrapperPostUpdate wrapper)
    {
      return Static.IsCustomObjectPostUpdating(wrapper);
    }
    public static void AttachWorkbenchToDocument(Document doc)
    {
      Static.AttachWorkbenchToDocument(doc);
    }
    public static void DeAttachWorkbenchToDocument(Document doc)
    {
      Static.DeAttachWorkbenchToDocument(doc);
    }
    public static bool FeatureTrackRunToEnd(Document doc)
    {
      return Static.FeatureTrackRunToEnd(doc);
    }
    public static void RunAfterCommand(Action action)
    {
      Static.RunAfterCommand(action);
    }
    public static void LogUpdateParameterCommand(Command command)
    {
      Static.LogUpdateParameterCommand(command);
    }
    public static IList<string> CatiaPartPaths(string productPath)
    {
      return Static.CatiaPartPaths(productPath);
    }
    /// <summary>
    /// The defaults, negateDeformation false and fitTol -1, are passed through unchanged to the
    /// shared instance.
    /// </summary>
    public static IList<IDesignBody> WarpBodyByMeshNew(
      IDesignBody originalCAD, IDesignMesh originalMesh,
      IDesignMesh deformedMesh, out IDictionary<Face, Face> faceMapOut,
      bool negateDeformation = false, double fitTol = -1)
    {
      return Static.WarpBodyByMeshNew(originalCAD, originalMesh, deformedMesh, out faceMapOut, negateDeformation, fitTol);
    }
    /// <summary>
    /// Overload without a deformed mesh; the remaining arguments are forwarded as given.
    /// </summary>
    public static IList<IDesignBody> WarpBodyByMeshNew(
      IDesignBody originalCAD, IDesignMesh originalMesh,
      out IDictionary<Face, Face> faceMapOut,
      bool negateDeformation = false, double fitTol = -1)
    {
      return Static.WarpBodyByMeshNew(originalCAD, originalMesh, out faceMapOut, negateDeformation, fitTol);
    }
    /// <summary>
    /// Returns one inner list per input point, in the order the points are enumerated. Unlike
    /// RayFireOrderedUV above, it has no ray radius or tolerance and fires an exact line per point
    /// through RayFireUV.
    /// </summary>
    public static IList<IList<Tuple<Topology, Point, PointUV?>>> RayFireOrderedUV(Body body, ICollection<Face> faces, Direction direction, ICollection<Point> points, double maxDistance)
    {
      List<IList<Tuple<Topology, Point, PointUV?>>> results = new List<IList<Tuple<Topology, Point, PointUV?>>>();
      foreach (Point point in points)
      {
        var ray = Line.Create(point, direction);
        var res = Static.RayFireUV(body, faces, ray, maxDistance);
        results.Add(res);
      }
      return results;
    }

    /// <summary>
    /// The only member that bypasses the shared instance; it creates the non-manifold design body
    /// directly.
    /// </summary>
    public static DesignBody CreateNonManifoldDesignBody(Part parent, string name, Body body) => DesignBody.CreateNonManifold(parent, name, body);

    /// <summary>
    /// Groups the mesh-warping and meshing-suppress-attribute calls. Each passes the argument's
    /// Master to the shared instance, so a null argument throws NullReferenceException before
    /// anything is forwarded.
    /// </summary>
    public class Meshing
    {

      /// <summary>
      /// Duplicates the outer class's WarpBodyByMeshNew, forwarding to the same call on the shared
      /// instance.
      /// </summary>
      public static IList<IDesignBody> WarpBodyByMeshNew(
        IDesignBody originalCAD, IDesignMesh originalMesh,
        IDesignMesh deformedMesh, out IDictionary<Face, Face> faceMapOut,
        bool negateDeformation = false, double fitTol = -1)
      {
        return Static.WarpBodyByMeshNew(originalCAD, originalMesh, deformedMesh, out faceMapOut, negateDeformation, fitTol);
      }
      public static IList<IDesignBody> WarpBodyByMeshNew(
        IDesignBody originalCAD, IDesignMesh originalMesh,
        out IDictionary<Face, Face> faceMapOut,
        bool negateDeformation = false, double fitTol = -1)
      {
        return Static.WarpBodyByMeshNew(originalCAD, originalMesh, out faceMapOut, negateDeformation, fitTol);
      }

      public static bool UnSetMeshingSuppressAttribute(IDocObject parentObject, bool allchildren)
      {
        return Static.UnSetMeshingSuppressAttribute(parentObject.Master, allchildren);
      }
      /// <summary>
      /// Without the flag, the attribute is cleared from all children as well (true is passed).
      /// </summary>
      public static bool UnSetMeshingSuppressAttribute(IDocObject parentObject)
      {
        return Static.UnSetMeshingSuppressAttribute(parentObject.Master, true);
      }
      public static bool SetMeshingSuppressAttribute(IDesignEdge desEdge)
      {
        return Static.SetMeshingSuppressAttribute(desEdge.Master);
      }
      public static bool GetMeshingSuppressAttribute(IDesignEdge desEdge)
      {
        return Static.GetMeshingSuppressAttribute(desEdge.Master);
      }
      public static bool SetMeshingSuppressAttribute(ICurvePoint vertexPoint)
      {
        return Static.SetMeshingSuppressAttribute(vertexPoint.Master);
      }
      public static bool GetMeshingSuppressAttribute(ICurvePoint vertexPoint)
      {
        return Static.GetMeshingSuppressAttribute(vertexPoint.Master);
      }
      /// <summary>
      /// Defaults includeChildren to true, the same as the overload below called with true.
      /// </summary>
      public static IList<IDocObject> GetMeshingSuppressAttributedEntities(IDocObject parentObject)
      {
        return Static.GetMeshingSuppressAttributedEntities(parentObject.Master, true);
      }

      public static IList<IDocObject> GetMeshingSuppressAttributedEntities(IDocObject parentObject, bool includeChildren)
      {
        return Static.GetMeshingSuppressAttributedEntities(parentObject.Master, includeChildren);
      }
    }

    public static bool IsProgressTrackerEnabled => Static.IsProgressTrackerEnabled;

    public static AddInBase GetAddInInstance(string typeName)
    {
      return Static.GetAddInInstance(typeName);
    }

    /// <summary>
    /// Creates the shared instance through SingleCall on the first access and caches it in factory;
    /// every later access returns the cached instance.
    /// </summary>
    private static MelmedexMethodsStatic Static
    {
      get
      {
        return factory ?? (factory = SingleCall.Create<MelmedexMethodsStatic>());
      }
    }
  }
}
