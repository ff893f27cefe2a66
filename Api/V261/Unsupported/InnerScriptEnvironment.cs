/*
 * Wraps a script environment of the session's scripting context for the API layer. It exposes the
 * environment's file path, API version, recording switch and selection mode. It forwards
 * selection-script generation, record buffering and replay loading and saving to the context's
 * record and file managers. The wrapper keeps only the environment's id and resolves the live
 * environment through the current session whenever Subject is read. Several members skip the
 * wrapped environment and reach the current session's scripting context directly, so they act on
 * that context whichever environment this wrapper names. Wrap obtains instances through the base
 * class's CreateWrapper, and the nested Creator builds them from an environment object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using OblaLio.Api.V261.Unsupported;
using OblaLio.Collections;

namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4;
    using ScriptValueType = OblaLio.Api.V19.ScriptValueType;

    internal class InnerScriptEnvironment : Base
    {
        internal InnerScriptEnvironment(OblaLio.UserInterface.IScriptEnvironmentBase subject)
            : base(subject)
        {
            _id = subject.Id;
        }

        /// <summary>
        /// Only the id is stored, not the environment reference, so each access to RawSubject looks
        /// the environment up again.
        /// </summary>
        Guid _id;

        /// <summary>
        /// Evaluated on every read through Session.Current, so it follows whichever session is
        /// current at call time.
        /// </summary>
        OblaLio.UserInterface.IScriptEnvironmentBase RawSubject => OblaLio.UserInterface.Session.Current.ScriptingContext
                .GetEnvironment(_id);

        OblaLio.UserInterface.IScriptEnvironmentBase Subject => Unwrap("this", this);

        public static InnerScriptEnvironment Wrap(OblaLio.UserInterface.IScriptEnvironmentBase subject)
        {
            return (InnerScriptEnvironment)CreateWrapper(subject);
        }

        internal static ICollection<InnerScriptEnvironment> Wrap(ICollection<OblaLio.UserInterface.IScriptEnvironmentBase> subjects)
        {
            return subjects.ToArray(Wrap);
        }

        internal static IList<InnerScriptEnvironment> Wrap(IList<OblaLio.UserInterface.IScriptEnvironmentBase> subjects)
        {
            return subjects.ToArray(Wrap);
        }

        public static OblaLio.UserInterface.IScriptEnvironmentBase Unwrap(string argName,
            InnerScriptEnvironment wrapper)
        {
            // A null wrapper maps to null; otherwise the environment is fetched afresh by the
            // stored id.
            return wrapper == null ? null : wrapper.RawSubject;
        }

        public static ICollection<OblaLio.UserInterface.IScriptEnvironmentBase> Unwrap(string argName, ICollection<InnerScriptEnvironment> wrappers)
        {
            return wrappers.ToArray(wrapper => Unwrap(argName, wrapper));
        }

        public static IList<OblaLio.UserInterface.IScriptEnvironmentBase> Unwrap(string argName, IList<InnerScriptEnvironment> wrappers)
        {
            return wrappers.ToArray(wrapper => Unwrap(argName, wrapper));
        }

        public string Path => Subject.FilePath;

        public int ApiVersion
        {
            get { return Subject.ApiVersion; }
            // The setter goes through SetApi rather than assigning a property on the environment.
            set { Subject.SetApi(value); }
        }

        public ScriptSelectionType CurrentSelectionType
        {
            get
            {
                // A missing session, scripting context or record manager makes the getter fall
                // back to SmartVariable instead of throwing; the setter has no such guard and
                // needs all three to exist.
                var recordManager = OblaLio.UserInterface.Session.Current?.ScriptingContext?.ScriptRecordManager;
                if (recordManager == null)
                    return ScriptSelectionType.SmartVariable;
                return SelectionModeConverter.ToExternal(recordManager.SelectionMode);
            }
            set { OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.SelectionMode = SelectionModeConverter.ToInternal(value); }
        }

        public bool RecordEnabled
        {
            get { return Subject.RecordEnabled; }
            set { Subject.RecordEnabled = value; }
        }

        public string GenerateSelection(ICollection<IDocObject> docObjects, ScriptSelectionType type)
        {
            List<OblaLio.IEvaluation> docObjs = DocObjectGeneral.Unwrap("objects", docObjects).ToList();
            switch (type)
            {
                case ScriptSelectionType.SmartVariable:
                    // Passes the environment's own ApiVersion so the generated selection code
                    // targets the API version this environment uses.
                    return OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.GeneratorManger
                        .GenerateSelection(docObjs, ApiVersion, false, false).GenerateSelection(false);
                case ScriptSelectionType.Index:
                    {
                        var scr = new OblaLio.Commands.InsertSelectionScripter(OblaLio.UserInterface.ScriptSelectionMode.ById, docObjs, false);
                        OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.GenerateScript(scr, 0, false);
                        return scr.Script;
                    }
                case ScriptSelectionType.Id:
                    {
                        var scr = new OblaLio.Commands.InsertSelectionScripter(OblaLio.UserInterface.ScriptSelectionMode.ById, docObjs, false);
                        OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.GenerateScript(scr, 0, false);
                        return scr.Script;
                    }
                default:
                    // Any value outside the three known selection types is rejected here rather
                    // than producing an empty script.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        public string GenerateSelectionFromActiveSelection(ScriptSelectionType type)
        {
            switch (type)
            {
                case ScriptSelectionType.SmartVariable:
                    return OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.GetSelectionObject();
                case ScriptSelectionType.Index:
                    return OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.GetSelectionIndex();
                case ScriptSelectionType.Id:
                    return OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.GetSelectionId();
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        public string GenerateCodeForParameter(object parameter, ScriptValueType? type)
        {
            OblaLio.UserInterface.IScriptGeneratorManager scg = OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.GeneratorManger;
            // A null type stays null; otherwise the external value type is mapped to its internal
            // counterpart before generation.
            return scg.GenerateCodeForParameter(parameter, type == null ? (OblaLio.ScriptValueType?)null : ScriptValueTypeConverter.GetInternal(type.Value), ApiVersion, null);
        }

        public void SetRecordBuffer(string script)
        {
            // The new manual scripter becomes the record manager's buffer scripter, taking the
            // place of whatever was buffered before.
            OblaLio.UserInterface.ManualScripter scripter = new OblaLio.UserInterface.ManualScripter();
            scripter.Script = script;
            OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.BufferScripter = scripter;
        }

        public void SetRecordBuffer(string script, string featureTrackText, string featureTrackImage)
        {
            // Same as the single-argument overload, but also sets the feature-track image and
            // name, with OverwriteName switched on.
            OblaLio.UserInterface.ManualScripter scripter = new OblaLio.UserInterface.ManualScripter();
            scripter.Script = script;
            scripter.FeatureTrackImage = featureTrackImage;
            scripter.Name = featureTrackText;
            scripter.OverwriteName = true;
            OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptRecordManager.BufferScripter = scripter;
        }

        public void LoadBlocks(byte[] blocks)
        {
            // Passes null for the swap map, unlike the overload below, which supplies replacement
            // selections.
            OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptFileManager.LoadReplay(blocks, null);
        }

        public void LoadBlocks(byte[] blocks, Dictionary<Moniker<IDocObject>, IDocObject> selectionSwap)
        {
            // Moniker keys are turned into strings because LoadReplay takes a string-keyed map.
            // Two monikers with the same string form collapse to one entry, and the later value
            // wins.
            Dictionary<string, OblaLio.IEvaluation> swap = new Dictionary<string, OblaLio.IEvaluation>();

            foreach (System.Collections.Generic.KeyValuePair<Moniker<IDocObject>, IDocObject> item in selectionSwap)
                swap[Moniker<IDocObject>.Unwrap("moniker", item.Key).ToString()] = DocObjectGeneral.Unwrap("value", item.Value);

            OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptFileManager.LoadReplay(blocks, swap);
        }

        public bool RunCommand(string script)
        {
            var outcome = Subject.RunCommand(script);
            // Returns true both when the outcome reports an error and when RunCommand returns no
            // outcome at all. It returns false only for a non-null outcome whose HasError is
            // false.
            return outcome?.HasError ?? true;
        }

        public void Close()
        {
            // Closes the context's current feature-track environment, looked up at call time, not
            // the environment found through this wrapper's id.
            OblaLio.UserInterface.Session.Current.ScriptingContext.CloseEnvironment(OblaLio.UserInterface.Session.Current.ScriptingContext.FeatureTrackEnvironment);
        }

        public byte[] SaveBlocks(bool close)
        {
            var env = Subject as OblaLio.UserInterface.IFeatureTrackEnvironment;
            // Only feature-track environments carry a feature-track manager; any other kind of
            // environment yields null instead of bytes.
            if (env == null)
                return null;
            var manager = env.FeatureTrackManager;
            using (MemoryStream stream = new MemoryStream())
            {
                // The replay is written to the stream before the optional close, so the saved
                // bytes reflect the environment while it is still open.
                OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptFileManager.SaveReplay(stream, manager, false, false);
                if (close)
                    OblaLio.UserInterface.Session.Current.ScriptingContext.CloseEnvironment(OblaLio.UserInterface.Session.Current.ScriptingContext.FeatureTrackEnvironment);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The Extension attribute ties this creator to the environment interface. CreateWrapper
        /// casts its subject, so any object of another type throws InvalidCastException.
        /// </summary>
        [Extension(typeof(OblaLio.UserInterface.IScriptEnvironmentBase))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                return new InnerScriptEnvironment((OblaLio.UserInterface.IScriptEnvironmentBase)subject);
            }
        }
    }
}
