// Stand-in for the CAD application (host): plain event-argument types and the context-menu manager that the API calls.
using System;
using System.Windows.Forms;

namespace OblaLio
{
    public delegate void Task();

    public class SubjectEventArgs<T> : EventArgs
    {
        readonly T subject;

        public SubjectEventArgs(T subject)
        {
            this.subject = subject;
        }

        public T Subject
        {
            get { return subject; }
        }
    }

    [Serializable]
    public class CommandCommittedEventArgs : EventArgs
    {
        readonly string name;
        readonly bool succeeded;
        readonly bool undoStepAdded;

        public CommandCommittedEventArgs(string name, bool succeeded, bool undoStepAdded)
        {
            this.name = name;
            this.succeeded = succeeded;
            this.undoStepAdded = undoStepAdded;
        }

        public string Name
        {
            get { return name; }
        }

        public bool Succeeded
        {
            get { return succeeded; }
        }

        public string CommandTypeName { get; set; }

        public bool UndoStepAdded
        {
            get { return undoStepAdded; }
        }
    }

    public enum MenuId
    {
        GraphicsWindow,
        Redline,
        Layer,
        Selection,
        StructureTree,
        Groups,
        Document
    }

    public class MenuInfo
    {
        readonly MenuId id;
        readonly ContextMenuStrip contextMenu;

        public MenuInfo(MenuId id, ContextMenuStrip contextMenu)
        {
            this.id = id;
            this.contextMenu = contextMenu;
        }

        public MenuId Id
        {
            get { return id; }
        }

        public ContextMenuStrip ContextMenu
        {
            get { return contextMenu; }
        }
    }

    public class MenuEventArgs : EventArgs
    {
        readonly MenuInfo menuInfo;
        readonly object target;

        public MenuEventArgs(MenuInfo menuInfo, object target)
        {
            this.menuInfo = menuInfo;
            this.target = target;
        }

        public MenuInfo MenuInfo
        {
            get { return menuInfo; }
        }

        public object Target
        {
            get { return target; }
        }
    }

    public sealed class MenuManager
    {
        static readonly MenuManager instance = new MenuManager();

        MenuManager()
        {
        }

        public static MenuManager Instance
        {
            get { return instance; }
        }

        public event EventHandler<MenuEventArgs> ContextMenuInitialized;

        public void InitializeContextMenu(MenuId id, ContextMenuStrip menu, object target)
        {
            EventHandler<MenuEventArgs> handler = ContextMenuInitialized;
            if (handler != null)
                handler(this, new MenuEventArgs(new MenuInfo(id, menu), target));
        }
    }
}
