// Stand-in for the CAD application (host): the application's main form, created on first use.
using System.Windows.Forms;

namespace OblaLio
{
    public class ApplicationHelper
    {
        static readonly ApplicationHelper instance = new ApplicationHelper();

        public static ApplicationHelper Instance
        {
            get { return instance; }
        }

        public IMainForm IMainForm { get; } = new MainFormRibbon();

        private static readonly object gate = new object();
        private static Form mainForm;

        // No window handle is created, so InvokeRequired is false and work meant for the main
        // thread runs on the calling thread.
        public static Form MainForm
        {
            get
            {
                lock (gate)
                {
                    if (mainForm == null || mainForm.IsDisposed) mainForm = new Form();
                    return mainForm;
                }
            }
        }
    }
}
