// Stand-in for the CAD application (host): starts work on a background thread.
using System;
using System.Threading;

namespace OblaLio
{
    public static class ThreadHelper
    {
        public static void StartBackgroundThread(ThreadStart start)
        {
            if (start == null) throw new ArgumentNullException("start");
            var thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
