// Stand-in for the CAD application (host): its runtime environment, undo manager, sounds, translator options, status list, switches and published script parameters, as the API's application switches call them.
using System;
using System.Collections.Generic;
using OblaLio.TranslatorUtilities;

namespace OblaLio.ApiHelpers
{
    public enum RuntimeEnvironment
    {
        OblaLio,
        Sync,
        Harness
    }

    public static class RuntimeHelper
    {
        public static RuntimeEnvironment Current { get; set; }
    }
}

namespace OblaLio.UserInterface
{
    public sealed class UndoManagerBase
    {
        public static UndoManagerBase Instance { get; } = new UndoManagerBase();

        public bool IsRolling { get; set; }
    }
}

namespace OblaLio.AddInLibrary
{
    public static class Sounds
    {
        public static bool SoundEnabled { get; set; }
    }
}

namespace OblaLio.Translator
{
    public enum ImportTypes
    {
    }

    // Keeps the import type set for each file type.
    public sealed class TranslatorOptions
    {
        readonly Dictionary<FileTypes, ImportTypes> importTypes = new Dictionary<FileTypes, ImportTypes>();

        public static TranslatorOptions Instance { get; } = new TranslatorOptions();

        public void SetImportTypeForFileType(FileTypes fileType, ImportTypes importType)
        {
            importTypes[fileType] = importType;
        }
    }
}

namespace OblaLio
{
    // A message reported to the status bar and its kind.
    public class StatusInfo
    {
        public StatusInfo(string message, Enum type)
        {
            Message = message;
            Type = type;
        }

        public string Message { get; private set; }

        public Enum Type { get; private set; }
    }

    public partial class OblaLioApplication
    {
        readonly List<StatusInfo> statusInformation = new List<StatusInfo>();

        public ICollection<StatusInfo> StatusInformation
        {
            get { return statusInformation.ToArray(); }
        }

        public void ClearStatus()
        {
            statusInformation.Clear();
        }

        public string OverrideOpenFilterString { get; set; }

        public int OverrideOpenFilterIndex { get; set; }
    }

    public sealed partial class UserSettings
    {
        public bool SettingsReset { get; set; }

        public bool NotSetPullToolOn3DMode { get; set; }
    }
}

namespace OblaLio.UICommands
{
    public sealed partial class UICommandManager
    {
        public bool DebugSuspendIdleProcessing { get; set; }

        public void ExecuteUICommand(string name)
        {
            UICommand command = GetUICommand(name);
            if (command == null)
                throw new ArgumentException("No command has the name " + name + ".", "name");
            command.OnExecuteFromTheApi();
        }
    }
}

namespace OblaLio.UserInterface
{
    public interface IScriptGroup
    {
        string Name { get; }
    }

    // A group published as a script parameter: setting its value gives the script groups to run again.
    public interface INamedScriptParameter
    {
        IEnumerable<IScriptGroup> SetPendingValue(double value);
    }

    public interface IPublishedScriptManager
    {
        bool RunPublishedScriptsMainThread(IEnumerable<IScriptGroup> scriptGroups);
    }

    public partial class ScriptingContext
    {
        public ScriptGroupManager ScriptGroupManager { get; } = new ScriptGroupManager();
    }

    // Holds the script groups; there is no script engine here, so a run succeeds when it holds every group it is given.
    public class ScriptGroupManager : IPublishedScriptManager
    {
        readonly List<IScriptGroup> scriptGroups = new List<IScriptGroup>();

        public ICollection<IScriptGroup> GetScriptGroups()
        {
            return scriptGroups.ToArray();
        }

        public bool RunPublishedScriptsMainThread(IEnumerable<IScriptGroup> groups)
        {
            foreach (IScriptGroup group in groups)
            {
                if (!scriptGroups.Contains(group))
                    return false;
            }
            return true;
        }
    }

    public sealed partial class Session
    {
        bool interrupted;

        public static bool ShowDebugOptions { get; set; }

        // Runs the action as one command; it fails if the session is interrupted meanwhile.
        public bool ExecuteCommand(string commandName, Action action)
        {
            interrupted = false;
            StartCommand(commandName);
            bool succeeded = false;
            try
            {
                action();
                succeeded = !interrupted;
            }
            finally
            {
                EndCommand(succeeded);
            }
            return succeeded;
        }

        public void Interrupt()
        {
            interrupted = true;
        }
    }
}

namespace OblaLio.Modeler
{
    public partial interface IModeler
    {
        void SignalAbort();
    }
}
