// Stand-in for the CAD application (host): script environments (the feature-track one among them), the replay blocks they keep, the recorder's buffer and generator manager, and the script text of the active selection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using OblaLio.Commands.Script;

namespace OblaLio.UserInterface
{
    public interface IScriptEnvironmentBase
    {
        Guid Id { get; }
        string FilePath { get; }
        int ApiVersion { get; }
        bool RecordEnabled { get; set; }
        void SetApi(int apiVersion);
        ScriptOutcome RunCommand(string script);
    }

    public interface IFeatureTrackEnvironment : IScriptEnvironmentBase
    {
        FeatureTrackManager FeatureTrackManager { get; }
    }

    // What running a script gave. No script engine runs here: an empty script does nothing, any
    // other ends in an error that says so.
    public class ScriptOutcome
    {
        public ScriptOutcome(string error)
        {
            Error = error;
        }

        public string Error { get; private set; }

        public bool HasError
        {
            get { return Error != null; }
        }
    }

    // The recorded blocks of a feature-track environment, and the objects to select in place of
    // the recorded ones (by moniker text) when they replay.
    public class FeatureTrackManager
    {
        public byte[] Blocks { get; set; }

        public IDictionary<string, IEvaluation> SelectionSwap { get; set; }
    }

    public partial class ScriptEnvironment : IFeatureTrackEnvironment
    {
        readonly FeatureTrackManager featureTrackManager = new FeatureTrackManager();

        public ScriptEnvironment(string filePath)
        {
            Id = Guid.NewGuid();
            FilePath = filePath;
        }

        public Guid Id { get; private set; }

        public string FilePath { get; private set; }

        public int ApiVersion { get; private set; }

        public bool RecordEnabled { get; set; }

        public FeatureTrackManager FeatureTrackManager
        {
            get { return featureTrackManager; }
        }

        public void SetApi(int apiVersion)
        {
            ApiVersion = apiVersion;
        }

        public ScriptOutcome RunCommand(string script)
        {
            if (string.IsNullOrWhiteSpace(script))
                return new ScriptOutcome(null);
            return new ScriptOutcome("No script engine runs in this stand-in.");
        }
    }

    public partial class ScriptingContext
    {
        readonly Dictionary<Guid, IScriptEnvironmentBase> environments = new Dictionary<Guid, IScriptEnvironmentBase>();
        IFeatureTrackEnvironment featureTrackEnvironment;
        ScriptFileManager scriptFileManager;

        public ScriptFileManager ScriptFileManager
        {
            get { return scriptFileManager ?? (scriptFileManager = new ScriptFileManager(this)); }
        }

        // Made when first asked for, until it is closed.
        public IFeatureTrackEnvironment FeatureTrackEnvironment
        {
            get
            {
                if (featureTrackEnvironment == null)
                {
                    featureTrackEnvironment = new ScriptEnvironment(null);
                    environments.Add(featureTrackEnvironment.Id, featureTrackEnvironment);
                }
                return featureTrackEnvironment;
            }
        }

        public IScriptEnvironmentBase GetEnvironment(Guid id)
        {
            IScriptEnvironmentBase environment;
            return environments.TryGetValue(id, out environment) ? environment : null;
        }

        public void CloseEnvironment(IScriptEnvironmentBase environment)
        {
            if (environment == null)
                throw new ArgumentNullException("environment");
            environments.Remove(environment.Id);
            if (ReferenceEquals(environment, featureTrackEnvironment))
                featureTrackEnvironment = null;
        }
    }

    public partial class ScriptFileManager
    {
        readonly ScriptingContext context;

        internal ScriptFileManager(ScriptingContext context)
        {
            this.context = context;
        }

        // The blocks go to the feature-track environment, which keeps a copy and the swap.
        public void LoadReplay(byte[] blocks, Dictionary<string, IEvaluation> selectionSwap)
        {
            if (blocks == null)
                throw new ArgumentNullException("blocks");
            FeatureTrackManager manager = context.FeatureTrackEnvironment.FeatureTrackManager;
            manager.Blocks = (byte[])blocks.Clone();
            manager.SelectionSwap = selectionSwap;
        }

        // Writes the manager's blocks; the two switches change nothing here.
        public void SaveReplay(Stream stream, FeatureTrackManager manager, bool first, bool second)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (manager == null)
                throw new ArgumentNullException("manager");
            if (manager.Blocks != null)
                stream.Write(manager.Blocks, 0, manager.Blocks.Length);
        }
    }

    // A script set by hand, with the name and image of its feature-track entry.
    public class ManualScripter : IScripter
    {
        public string Script { get; set; }

        public string Name { get; set; }

        public bool OverwriteName { get; set; }

        public string FeatureTrackImage { get; set; }
    }

    public interface IScriptGeneratorManager
    {
        ScriptSelection GenerateSelection(ICollection<IEvaluation> items, int apiVersion, bool first, bool second);
        string GenerateCodeForParameter(object parameter, OblaLio.ScriptValueType? type, int apiVersion, object context);
    }

    // Selections in the recorder's mode; parameters as script literals (lengths in metres).
    public class ScriptGeneratorManager : IScriptGeneratorManager
    {
        readonly ScriptRecordManager recordManager;

        internal ScriptGeneratorManager(ScriptRecordManager recordManager)
        {
            this.recordManager = recordManager;
        }

        public ScriptSelection GenerateSelection(ICollection<IEvaluation> items, int apiVersion, bool first, bool second)
        {
            return new ScriptSelection(items, recordManager.SelectionMode);
        }

        public string GenerateCodeForParameter(object parameter, OblaLio.ScriptValueType? type, int apiVersion, object context)
        {
            if (parameter == null)
                return "None";
            if (parameter is bool)
                return (bool)parameter ? "True" : "False";
            string text = parameter as string;
            if (text != null)
                return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            if (parameter is double)
                return ((double)parameter).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(parameter, CultureInfo.InvariantCulture);
        }
    }

    public partial class ScriptRecordManager
    {
        ScriptGeneratorManager generatorManager;

        public IScriptGeneratorManager GeneratorManger
        {
            get { return generatorManager ?? (generatorManager = new ScriptGeneratorManager(this)); }
        }

        public IScripter BufferScripter { get; set; }

        public string GetSelectionObject()
        {
            return ActiveSelection(SelectionMode);
        }

        public string GetSelectionIndex()
        {
            return ActiveSelection(ScriptSelectionMode.ById);
        }

        public string GetSelectionId()
        {
            return ActiveSelection(ScriptSelectionMode.ById);
        }

        static string ActiveSelection(ScriptSelectionMode mode)
        {
            IInteractionWindow window = InteractionWindow.ActiveWindow;
            ICollection<IEvaluation> selection = window == null ? new IEvaluation[0] : window.RootContext.Selection;
            return new ScriptSelection(selection, mode).GenerateSelection(false);
        }
    }
}
