/*
 * Exercises the static V261 MelmedexMethods facade against live host state, namely the current
 * Session, DocManager, ApplicationContext and its scripting context. Most tests build a
 * DesignModel, wrap its host objects as API types, call the facade, check the unwrapped host
 * result, and close the document at the end. Tests that subscribe to static events or change
 * session-wide switches undo this in finally blocks or reset the value, because every test class
 * shares one process with parallel runs turned off. Calls that stop at the licence refusal are
 * passed to DesignModel.Refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OblaLio.Api.V261;
using OblaLio.Api.V261.Extensibility;
using OblaLio.Api.V261.Unsupported.Internal;
using OblaLio.Api.V4;
using OblaLio.Api.V4.Geometry;
using Xunit;
using AM = OblaLio.Api.V4.Modeler;
using HG = OblaLio.Geometry;
using HM = OblaLio.Modeler;
using HUI = OblaLio.UserInterface;
using APIHelper = OblaLio.Commands.Scripting.Helpers.APIHelper;

namespace OblaLio.Tests
{
    using Document = OblaLio.Api.V4.Document;
    using SubjectEventArgs = OblaLio.Api.V4.SubjectEventArgs<OblaLio.Api.V4.Document>;
    using DeletedArgs = OblaLio.Api.V4.SubjectEventArgs<System.Collections.Generic.ICollection<OblaLio.Api.V4.IDocObject>>;

    /// <summary>
    /// V261 Melmedex methods: the facade's calls that run without the licence gate reach the host stand-in and come back
    /// mapped; the gated ones end at the gate.
    /// </summary>
    public class MelmedexTests
    {
        /// <summary>
        /// Reads the current session's scripting context on each access; tests check its
        /// ActiveEnvironment, recorded scripts, workbench documents and replaced items.
        /// </summary>
        static HUI.ScriptingContext Scripting
        {
            get { return HUI.Session.Current.ScriptingContext; }
        }

        /// <summary>
        /// Counts PostUpdate calls and notes whether IsWrapperPostUpdating reports true while the
        /// callback runs, which shows both the batching and the flag's lifetime.
        /// </summary>
        class PostUpdated : CustomWrapper, ICustomWrapperPostUpdate
        {
            public int Updates;
            public bool WasPostUpdating;

            public void PostUpdate()
            {
                Updates++;
                WasPostUpdating = MelmedexMethods.IsWrapperPostUpdating(this);
            }
        }

        /// <summary>
        /// Does not implement ICustomWrapperPostUpdate, so registering it for post update throws
        /// ArgumentException.
        /// </summary>
        class Plain : CustomWrapper
        {
        }

        [Fact]
        public void RayFireOrderedGivesEachPointsHitsNearestFirst()
        {
            AM.Body body = AM.Body.Wrap(DesignModel.Block(0));
            // All three rays point along +Z. The first starts below the block and crosses faces at
            // z 0 then 1, the second starts inside at z 0.5 and meets only the top, and the third
            // starts at x = y = 5 and misses.
            var points = new[] { Point.Create(0.5, 0.5, -1), Point.Create(0.5, 0.5, 0.5), Point.Create(5, 5, -1) };
            IList<IList<KeyValuePair<AM.Topology, Point>>> hits = MelmedexMethods.RayFireOrdered(body, Direction.DirZ, points, 10);
            Assert.Equal(new[] { 0.0, 1.0 }, hits[0].Select(hit => hit.Value.Z).ToArray());
            Assert.Equal(new[] { 1.0 }, hits[1].Select(hit => hit.Value.Z).ToArray());
            Assert.Empty(hits[2]);
            // Each hit is keyed by the face it lands on.
            Assert.All(hits[0], hit => Assert.IsType<AM.Face>(hit.Key));
        }

        [Fact]
        public void IdsNamesAndTheDocumentRegistryComeFromTheHost()
        {
            HM.ISolidBody block = DesignModel.Block(0);
            AM.Body body = AM.Body.Wrap(block);
            // Body and face IDs are the host Key values.
            Assert.Equal(block.Key.Value, MelmedexMethods.GetBodyID(body));
            HM.IFace face = DesignModel.First(block.Faces);
            Assert.Equal(face.Key.Value, MelmedexMethods.GetFaceID(AM.Face.Wrap(face)));

            var attributes = (HM.IHasAttributes)block;
            // With only PartName set, GetPName returns it; once ProductInstanceName is also set,
            // that value is returned instead.
            attributes.SetAttribute(HM.AttributeType.PartName, "Bracket");
            Assert.Equal("Bracket", MelmedexMethods.GetPName(body));
            attributes.SetAttribute(HM.AttributeType.ProductInstanceName, "Bracket.1");
            Assert.Equal("Bracket.1", MelmedexMethods.GetPName(body));

            var model = new DesignModel();
            Document doc = Document.Wrap(model.Doc);
            Assert.Equal(model.Doc.Id, MelmedexMethods.GetDocumentId(doc));
            // Lookup by document id and by runtime id both unwrap to the same host document, and
            // an unknown Guid gives null.
            Assert.Same(model.Doc, Document.Unwrap("d", MelmedexMethods.GetDocument(MelmedexMethods.GetDocumentId(doc))));
            Assert.Same(model.Doc, Document.Unwrap("d", MelmedexMethods.GetDocument(MelmedexMethods.GetDocumentRuntimeId(doc))));
            Assert.Null(MelmedexMethods.GetDocument(Guid.NewGuid()));
            Assert.Contains(MelmedexMethods.GetAllDocuments(), d => Document.Unwrap("d", d) == model.Doc);
            // GetFromId takes the string form of a definition id; a string that is not an id
            // returns null rather than throwing.
            IDocObject found = MelmedexMethods.GetFromId(model.Body.Definition.Id.ToString());
            Assert.Same(model.Body, DocObjectGeneral.Unwrap("found", found));
            Assert.Null(MelmedexMethods.GetFromId("not an id"));
            OblaLio.DocManager.Instance.CloseDocument(model.Doc);
        }

        [Fact]
        public void ScriptRecordingRecordsOnlyWhileEnabled()
        {
            // An environment must be active for StartScriptRecord to act on; it is cleared again
            // in finally.
            var environment = new HUI.ScriptEnvironment(null);
            Scripting.ActiveEnvironment = environment;
            var generated = new List<string>();
            EventHandler<ScriptGeneratedEventArgs> handler = (sender, e) => generated.Add(e.Script);
            MelmedexMethods.ScriptGenerated += handler;
            try
            {
                // Starting with false turns recording on and metadata use off; EndScriptRecord
                // reverses both flags.
                MelmedexMethods.StartScriptRecord(false);
                Assert.True(environment.RecordEnabled);
                Assert.False(environment.CanUseMetaData);
                // While recording, RecordScript appends a ManualScripter named by its second
                // argument and raises ScriptGenerated with the script text.
                MelmedexMethods.RecordScript("x = 1", "Set x");
                var scripter = (HUI.ManualScripter)Scripting.ScriptRecordManager.Recorded.Last();
                Assert.Equal("Set x", scripter.Name);
                Assert.Equal(new[] { "x = 1" }, generated);

                MelmedexMethods.EndScriptRecord();
                Assert.False(environment.RecordEnabled);
                Assert.True(environment.CanUseMetaData);
                // After recording ends, RecordScript raises nothing, so the list still holds only
                // the first script.
                MelmedexMethods.RecordScript("y = 2", "Set y");
                Assert.Equal(new[] { "x = 1" }, generated);
                Assert.False(MelmedexMethods.IsScriptRunning());
            }
            finally
            {
                // The handler is on a static event, so it is removed here or it would keep
                // collecting in later tests.
                MelmedexMethods.ScriptGenerated -= handler;
                Scripting.ActiveEnvironment = null;
            }
        }

        [Fact]
        public void CommandsRunAfterTheCommandAndPostUpdatesAreBatched()
        {
            bool ran = false;
            var wrapper = new PostUpdated();
            // Between StartCommand and EndCommand, neither the queued action nor the post update
            // runs. Registering the same wrapper twice yields a single PostUpdate once the command
            // ends.
            HUI.Session.Current.StartCommand("Outer");
            MelmedexMethods.RunAfterCommand(() => ran = true);
            MelmedexMethods.RegisterCustomObjectPostUpdate(wrapper);
            MelmedexMethods.RegisterCustomObjectPostUpdate(wrapper);
            Assert.False(ran);
            Assert.Equal(0, wrapper.Updates);
            HUI.Session.Current.EndCommand();
            Assert.True(ran);
            Assert.Equal(1, wrapper.Updates);
            // The post-updating flag is true only during the callback and false again afterwards.
            Assert.True(wrapper.WasPostUpdating);
            Assert.False(MelmedexMethods.IsWrapperPostUpdating(wrapper));
            Assert.Throws<ArgumentException>(() => MelmedexMethods.RegisterCustomObjectPostUpdate(new Plain()));

            // LogUpdateParameterCommand stores the unwrapped host command on the scripting
            // context.
            var command = Command.Wrap(new OblaLio.UICommands.UICommand("Melmedex.Update", "Update"));
            MelmedexMethods.LogUpdateParameterCommand(command);
            Assert.Same(Command.Unwrap("c", command), Scripting.UpdateParameterCommand);
        }

        [Fact]
        public void WorkbenchAttachAndDetachReachTheScriptingContext()
        {
            var model = new DesignModel();
            Document doc = Document.Wrap(model.Doc);
            // Attaching adds the host document to WorkbenchDocuments, and detaching removes it.
            MelmedexMethods.AttachWorkbenchToDocument(doc);
            Assert.Contains(model.Doc, Scripting.WorkbenchDocuments);
            MelmedexMethods.DeAttachWorkbenchToDocument(doc);
            Assert.DoesNotContain(model.Doc, Scripting.WorkbenchDocuments);
            Assert.True(MelmedexMethods.FeatureTrackRunToEnd(doc));

            IList<IDocObject> originals = new List<IDocObject> { DesignBody.Wrap(model.Body) };
            // StartReplace returns an id that EndReplace consumes, which records the originals in
            // ReplacedItems. A second EndReplace with the same id throws.
            Guid id = MelmedexMethods.StartReplace(originals);
            MelmedexMethods.EndReplace(id, new List<IDocObject>());
            Assert.Contains(model.Body, Scripting.ReplacedItems.Last().Key);
            Assert.Throws<ArgumentException>(() => MelmedexMethods.EndReplace(id, new List<IDocObject>()));
            OblaLio.DocManager.Instance.CloseDocument(model.Doc);
        }

        [Fact]
        public void OpeningADocumentSwapsTheSettingsFileAndRestoresIt()
        {
            // The real application settings file is overwritten here and is not deleted
            // afterwards.
            string settings = OblaLio.SessionCore.SessionCore.ApplicationContext.ConfigurationFilePath;
            string config = Path.GetTempFileName();
            string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".def");
            File.WriteAllText(settings, "user settings");
            File.WriteAllText(config, "script settings");
            var model = new DesignModel();
            OblaLio.DocManager.Instance.SetDocumentPath(model.Doc, saved);
            var opened = new List<Document>();
            EventHandler<SubjectEventArgs> handler = (sender, e) => opened.Add(e.Subject);
            MelmedexMethods.ScriptDocumentOpen += handler;
            try
            {
                // After OpenDocument with a script config, the settings file again holds the user
                // content, a .ScriptBackup copy holds it as well, the loaded settings are the
                // user's, and ScriptDocumentOpen fires once for the opened document.
                MelmedexMethods.OpenDocument(saved, config);
                Assert.Equal("user settings", File.ReadAllText(settings));
                Assert.Equal("user settings", File.ReadAllText(settings + ".ScriptBackup"));
                Assert.Equal("user settings", OblaLio.Properties.SettingsAPIHelper.LoadedSettings);
                Assert.Same(model.Doc, Document.Unwrap("d", opened.Single()));
                // A config path that does not exist raises FileNotFoundException.
                Assert.Throws<FileNotFoundException>(() => MelmedexMethods.OpenDocument(saved, config + ".missing"));
                // FileMode.Open with FileShare.None succeeds only if the .lock file exists and no
                // other handle holds it.
                using (File.Open(settings + ".lock", FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            }
            finally
            {
                MelmedexMethods.ScriptDocumentOpen -= handler;
                OblaLio.DocManager.Instance.CloseDocument(model.Doc);
                File.Delete(config);
            }
        }

        [Fact]
        public void MeshingSuppressAttributesFollowEdgesAndTheirEnds()
        {
            var model = new DesignModel();
            OblaLio.INominalEdge hostEdge = DesignModel.First(DesignModel.First(model.Body.Faces).Edges);
            DesignEdge edge = DesignEdge.Wrap(hostEdge);
            // Marking the edge sets the attribute, reads back true, and makes it the single entity
            // the body reports as marked.
            Assert.True(MelmedexMethods.Meshing.SetMeshingSuppressAttribute(edge));
            Assert.True(MelmedexMethods.Meshing.GetMeshingSuppressAttribute(edge));
            IList<IDocObject> marked = MelmedexMethods.Meshing.GetMeshingSuppressAttributedEntities(DesignBody.Wrap(model.Body));
            Assert.Same(hostEdge, DocObjectGeneral.Unwrap("e", marked.Single()));

            // The end point of the edge is marked too. Unmarking the edge then clears both the
            // edge and its end.
            var end = new CurvePoint(DesignModel.First(hostEdge.GetEndPoints()));
            Assert.True(MelmedexMethods.Meshing.SetMeshingSuppressAttribute(end));
            Assert.True(MelmedexMethods.Meshing.UnSetMeshingSuppressAttribute(edge));
            Assert.False(MelmedexMethods.Meshing.GetMeshingSuppressAttribute(edge));
            Assert.False(MelmedexMethods.Meshing.GetMeshingSuppressAttribute(end));
            OblaLio.DocManager.Instance.CloseDocument(model.Doc);
        }

        [Fact]
        public void RenderQualityIsReadFromTheSettingsAndSetPerBody()
        {
            // Quality follows UserSettings.Default.TessellationQuality and is not custom; the
            // setting is put back to 0 afterwards.
            OblaLio.UserSettings.Default.TessellationQuality = 3;
            Assert.Equal(3, MelmedexMethods.RenderQuality.Quality);
            Assert.False(MelmedexMethods.RenderQuality.IsCustom);
            OblaLio.UserSettings.Default.TessellationQuality = 0;

            var model = new DesignModel();
            DesignBody body = DesignBody.Wrap(model.Body);
            // The custom level carries its own tolerances, and the first and third values come
            // back as surface tolerance 0.001 and max edge length 0.5.
            MelmedexMethods.SetRenderQuality(body, new RenderQuality(HG.TessellationInfo.CustomTessellationQuality, new OblaLio.CustomTessQuality(0.001, 0.2, 0.5)));
            RenderQuality custom = MelmedexMethods.GetRenderQuality(body);
            Assert.True(custom.IsCustom);
            Assert.Equal(0.001, custom.CustomSurfaceTolerance);
            Assert.Equal(0.5, custom.CustomMaxEdgeLength);
            // Setting the plain level 2 with no custom values clears the custom tolerance.
            MelmedexMethods.SetRenderQuality(body, new RenderQuality(2, null));
            Assert.Equal(2, MelmedexMethods.GetRenderQuality(body).Quality);
            Assert.Null(MelmedexMethods.GetRenderQuality(body).CustomSurfaceTolerance);
            OblaLio.DocManager.Instance.CloseDocument(model.Doc);
        }

        [Fact]
        public void LightweightBodiesAndModelerCallsAnswerFromTheHost()
        {
            var model = new DesignModel();
            IDesignBody body = DesignBody.Wrap(model.Body);
            Assert.False(MelmedexMethods.IsBodyLightweight(body));
            // ToggleHeavyweight on a body that is not lightweight fails with this exact message.
            Assert.Equal("body was not lightweight", Assert.Throws<ArgumentException>(() => MelmedexMethods.ToggleHeavyweight(body)).Message);
            Assert.True(MelmedexMethods.ConvertToHybrid(body));
            // An empty body map is rejected.
            Assert.Throws<ArgumentException>(() => MelmedexMethods.HybridMultiBodyBoolean(new Dictionary<IDesignBody, bool>(), Point.Origin));
            Assert.Empty(MelmedexMethods.CatiaPartPaths("product.file"));
            Assert.Throws<InvalidOperationException>(() => MelmedexMethods.CreatePatchSheet(new[] { DesignModel.Segment(0, 1) }));

            // Picks the planar face whose frame origin is at z 1 and whose normal points mostly
            // along +Z, that is, the top.
            HM.IFace top = model.Body.Form.Body.Faces.First(f => f.GetSurface<HG.IPlane>() != null && Math.Abs(f.GetSurface<HG.IPlane>().Frame.Origin.Z - 1) < 1e-9 && Math.Abs(f.GetSurface<HG.IPlane>().Frame.DirZ.Z) > 0.5);
            // Offsetting the top loop by 0.25 keeps every curve at z 1. Each start point lies more
            // than 0.74 from the centre (0.5, 0.5) in x or y, which puts it out at the 0.75
            // half-width. One curve per edge gives 4.
            ICollection<ITrimmedCurve> offsets = MelmedexMethods.OffsetLoops(AM.Edge.Wrap(top.Edges.ToList()), 0.25, AM.Face.Wrap(top));
            foreach (HG.ITrimmedCurve curve in offsets.Select(c => TrimmedCurve.Unwrap("c", c)))
            {
                Assert.Equal(1, curve.StartPoint.Z, 9);
                Assert.True(Math.Max(Math.Abs(curve.StartPoint.X - 0.5), Math.Abs(curve.StartPoint.Y - 0.5)) > 0.74);
            }
            Assert.Equal(4, offsets.Count);
            DesignModel.Refused(() => MelmedexMethods.CopyEdge(AM.Face.Wrap(top), AM.Edge.Wrap(top.Edges.ToList()), 0.25));
            // With no tool bodies and no planes, SplitOpenBodies reports false.
            Assert.False(MelmedexMethods.SplitOpenBodies(AM.Body.Wrap(model.Body.Form.Body), new AM.Body[0], new Plane[0], false));
            OblaLio.DocManager.Instance.CloseDocument(model.Doc);
        }

        [Fact]
        public void UiSwitchesReachTheApplication()
        {
            var context = OblaLio.SessionCore.SessionCore.ApplicationContext;
            // The default tab and the drag-drop filter are stored on the ApplicationContext.
            MelmedexMethods.SetDefaultTab("Design");
            MelmedexMethods.EnableDragDropPreSelection("*.def");
            Assert.Equal("Design", context.DefaultTabName);
            Assert.Equal("*.def", context.DragDropFilePreSelection);
            string invariant;
            // "Pull" maps to itself as its invariant name.
            Assert.True(MelmedexMethods.TryGetInvariantCommandName("Pull", out invariant));
            Assert.Equal("Pull", invariant);
            var form = (OblaLio.MainFormRibbon)OblaLio.ApplicationHelper.Instance.IMainForm;
            // Two windows are set as open, and CloseAllScriptWindows brings the count to 0.
            form.OpenScriptWindows = 2;
            MelmedexMethods.CloseAllScriptWindows();
            Assert.Equal(0, form.OpenScriptWindows);
            Assert.False(MelmedexMethods.IsProgressTrackerEnabled);
            // The tracker is enabled only while the created ProgressTracker is undisposed.
            using (ProgressTrackerNew.Create(2, 0))
                Assert.True(MelmedexMethods.IsProgressTrackerEnabled);
            Assert.False(MelmedexMethods.IsProgressTrackerEnabled);
        }

        [Fact]
        public void ParameterGroupsKeepTheirScriptsAndDimensionReadsAreGated()
        {
            var model = new DesignModel();
            var named = (OblaLio.NamedSelection)OblaLio.NamedSelection.Create(model.Main, "Width", new OblaLio.IEvaluation[] { model.Main });
            Group group = Group.Wrap(named);
            // The named selection has no tool proxy yet, so setting a script fails. After a
            // ScriptToolProxy is assigned, both scripts are stored on it, and a whitespace-only
            // measure script is rejected.
            Assert.Equal("Group was not a parameter", Assert.Throws<ArgumentException>(() => MelmedexMethods.SetAdvancedParameterModifyScript(group, "w = 1")).Message);
            var proxy = new OblaLio.ScriptToolProxy();
            named.ToolProxy = proxy;
            MelmedexMethods.SetAdvancedParameterModifyScript(group, "w = 1");
            MelmedexMethods.SetAdvancedParameterMeasureScript(group, "w");
            Assert.Equal("w = 1", proxy.ModifyScript);
            Assert.Equal("w", proxy.MeasureScript);
            Assert.Equal("invalid measure script", Assert.Throws<ArgumentException>(() => MelmedexMethods.SetAdvancedParameterMeasureScript(group, " ")).Message);

            double value;
            DimensionType type;
            // The gated dimension read still leaves UseDummyWindowOverride false afterwards.
            DesignModel.Refused(() => MelmedexMethods.TryGetDimensionValueWithDummyWindow(group, out value, out type));
            Assert.False(group.UseDummyWindowOverride);
            // This is a static switch, so it is set back to false after the round trip.
            MelmedexMethods.EnableStrideImport = true;
            Assert.True(MelmedexMethods.EnableStrideImport);
            MelmedexMethods.EnableStrideImport = false;
            HM.ObjectId state = model.Main.Definition.UpdateState;
            // The total update state carries the version index and value of the main part
            // definition's UpdateState.
            Assert.Equal(new UpdateState(state.VersionIndex, state.Value), MelmedexMethods.GetTotalUpdateState(DocObjectGeneral.Wrap(model.Main)).UpdateState);
            byte[] table = null;
            Assert.Throws<NotSupportedException>(() => MelmedexMethods.AssociativeImport(OblaLio.Api.V4.Part.Wrap(model.Main), "model.step", ref table));
            OblaLio.DocManager.Instance.CloseDocument(model.Doc);
        }

        [Fact]
        public void TryConvertApiKeepsAWrapperOfTheAskedTypeAndRefusesOthers()
        {
            AM.Body body = AM.Body.Wrap(DesignModel.Block(0));
            AM.Body same;
            // A wrapper already of the asked type is returned as the same instance; asking for a
            // face from a body reports false.
            Assert.True(MelmedexMethods.TryConvertAPI(body, out same));
            Assert.Same(body, same);
            AM.Face face;
            Assert.False(MelmedexMethods.TryConvertAPI(body, out face));
        }

        [Fact]
        public void WarpingAndNewDocumentUnitsEndAtTheLicenceGate()
        {
            var model = new DesignModel();
            IDictionary<AM.Face, AM.Face> map;
            // All three calls are passed to Refused together.
            DesignModel.Refused(
                () => MelmedexMethods.WarpBodyByMeshNew(DesignBody.Wrap(model.Body), null, out map),
                () => MelmedexMethods.Meshing.WarpBodyByMeshNew(DesignBody.Wrap(model.Body), null, null, out map),
                () => MelmedexMethods.GetNewDocumentUnitsSystem());
            OblaLio.DocManager.Instance.CloseDocument(model.Doc);
        }

        [Fact]
        public void TheEventsForwardFromTheHost()
        {
            var seen = new List<string>();
            // Each handler appends a label, so the final assertion checks both which events fired
            // and their order.
            EventHandler<FeatureTrackMessageEventArgs> message = (s, e) => seen.Add(e.Message + ":" + e.Type);
            EventHandler<FeatureTrackCommandCompleteEventArgs> complete = (s, e) => seen.Add("complete");
            EventHandler<SelectedGroupChangedEventArgs> groups = (s, e) => seen.Add("groups");
            EventHandler<DeletedArgs> deleted = (s, e) => seen.Add("deleted " + e.Subject.Count);
            bool cancel = true;
            // The handler cancels the delete whenever cancel is true. The first Delete therefore
            // returns false and raises no completion, and only the second reports "deleted 1".
            OblaLio.Api.V15.CancelHandler<DeletedArgs> allow = (s, e, status) => status.IsCanceled = cancel;
            MelmedexMethods.FeatureTrackMessage += message;
            MelmedexMethods.FeatureTrackCommandComplete += complete;
            MelmedexMethods.SelectedGroupChanged += groups;
            MelmedexMethods.ObjectsDeleteComplete += deleted;
            MelmedexMethods.AllowDelete += allow;
            var model = new DesignModel();
            try
            {
                APIHelper.OnFeatureTrackMessage("stale", APIHelper.FeatureTrackMessageType.Warning);
                APIHelper.OnFeatureTrackCommandComplete();
                OblaLio.SessionCore.SessionCore.ApplicationContext.OnSelectedGroupChanged(new List<IEvaluation>());
                var doomed = new List<IEvaluation> { model.Datum };
                Assert.False(APIHelper.Delete(doomed));
                cancel = false;
                Assert.True(APIHelper.Delete(doomed));
                Assert.Equal(new[] { "stale:Warning", "complete", "groups", "deleted 1" }, seen);
            }
            finally
            {
                // All five events are static, so each handler is removed here.
                MelmedexMethods.FeatureTrackMessage -= message;
                MelmedexMethods.FeatureTrackCommandComplete -= complete;
                MelmedexMethods.SelectedGroupChanged -= groups;
                MelmedexMethods.ObjectsDeleteComplete -= deleted;
                MelmedexMethods.AllowDelete -= allow;
                OblaLio.DocManager.Instance.CloseDocument(model.Doc);
            }
        }
    }
}
