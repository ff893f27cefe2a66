// Stand-in for the CAD application (host): while held, keeps other threads from walking or changing the document tables.
using System;
using System.Threading;

namespace OblaLio
{
    public sealed class TraversalLock : IDisposable
    {
        private static readonly object tables = new object();
        private bool held;

        public TraversalLock()
        {
            Monitor.Enter(tables);
            this.held = true;
        }

        public void Dispose()
        {
            if (!this.held) return;
            this.held = false;
            Monitor.Exit(tables);
        }
    }
}
