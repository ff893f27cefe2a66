/*
 * Single lease sponsor shared by every RemoteObjectHolder registration; each renewal extends a
 * lease by that lease's own initial lease time, so held remote objects stay alive until
 * unregistered.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting;

namespace OblaLio.Api.V4
{
    class Sponsor : MarshalByRefObject, ISponsor
    {
        private Sponsor()
        { }

        public static Sponsor Instance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return Singleton<Sponsor>.Instance; }
        }

        public override object InitializeLifetimeService()
        {
            // prevents the object from expiring
            return null;
        }

        public TimeSpan Renewal(ILease lease)
        {
            return lease.InitialLeaseTime;
        }
    }
}
