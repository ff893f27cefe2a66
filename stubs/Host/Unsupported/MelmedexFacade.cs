// Stand-in for the CAD application (host): what the V261 Melmedex facade reaches - the tool active in a window,
// a parameter group's script tool proxy, commands run from an action, work posted to the main thread, the
// document-table lock and the named incubator options.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OblaLio.UserInterface
{
    public partial interface IInteractionWindow
    {
        // The add-in tool that gets the window's mouse events; null while the application's own tool is active.
        IAddInTool ActiveTool { get; }
        void SetTool(IAddInTool tool);
    }

    public partial class GraphicsWindow
    {
        public IAddInTool ActiveTool { get; private set; }

        // A tool works in the window it was made for; null gives the window back to the application's own tool.
        public void SetTool(IAddInTool tool)
        {
            if (tool != null && !ReferenceEquals(tool.Window, this))
                throw new ArgumentException("The tool belongs to another window.", "tool");
            ActiveTool = tool;
        }
    }

    public sealed partial class Session : OblaLio.SessionCore.ISessionCore
    {
    }
}

namespace OblaLio.SessionCore
{
    public interface ISessionCore
    {
        bool ExecuteCommand(string commandName, Action action);
    }
}

namespace OblaLio
{
    // What drives a parameter group's value.
    public interface IToolProxy
    {
    }

    // A parameter driven by scripts: the modify script sets its value, the measure script reads it.
    public interface IScriptToolProxy : IToolProxy
    {
        bool IsValidNewModifyScript(string script);
        bool IsValidNewMeasureScript(string script);
        void SetModifyScript(string script);
        void SetMeasureScript(string script);
    }

    // Keeps the two scripts it is given. A script is text to run, so blank text is not a valid one.
    public class ScriptToolProxy : IScriptToolProxy
    {
        public string ModifyScript { get; private set; }
        public string MeasureScript { get; private set; }

        public bool IsValidNewModifyScript(string script)
        {
            return !string.IsNullOrWhiteSpace(script);
        }

        public bool IsValidNewMeasureScript(string script)
        {
            return !string.IsNullOrWhiteSpace(script);
        }

        public void SetModifyScript(string script)
        {
            ModifyScript = script;
        }

        public void SetMeasureScript(string script)
        {
            MeasureScript = script;
        }
    }

    public partial interface INamedSelection
    {
        // Set for a group that is a parameter; null for a plain group.
        IToolProxy ToolProxy { get; }
    }

    public partial class NamedSelection
    {
        public IToolProxy ToolProxy { get; set; }
    }

    public static class InvokeHelper
    {
        // Posts the action to the main thread and returns without waiting for it. With no message loop (the main
        // form has no window handle here), a thread of its own stands in for the main thread.
        public static void ExecuteOnMainThread(Action action)
        {
            if (action == null) throw new ArgumentNullException("action");
            Form mainForm = ApplicationHelper.MainForm;
            if (mainForm.IsHandleCreated)
                mainForm.BeginInvoke(action);
            else
                ThreadHelper.StartBackgroundThread(new System.Threading.ThreadStart(action));
        }
    }

    public enum LockType
    {
        Write
    }

    public partial class Document
    {
        // The lock on the document tables (OblaLio.TraversalLock): while held, other threads can neither walk
        // nor change them.
        public static class TraversalLock
        {
            public static IDisposable Create(LockType type)
            {
                return new global::OblaLio.TraversalLock();
            }
        }
    }
}

namespace OblaLio.Modeler
{
    public static partial class IncubatorOptions
    {
        static readonly Dictionary<string, bool> options = new Dictionary<string, bool>();

        // An option never set is off.
        public static bool IsEnabled(string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            lock (options)
            {
                bool value;
                return options.TryGetValue(name, out value) && value;
            }
        }

        public static void SetOption(string name, bool value)
        {
            if (name == null) throw new ArgumentNullException("name");
            lock (options)
                options[name] = value;
        }
    }
}
