using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Collections.Generic;
using OblaLio.Api.V4;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// An object that can hold references to remote objects and release them on disposal.
    /// Only works from within the main client thread.
    /// </summary>
    public class RemoteObjectHolder : Disposable
    {
        /// <summary>
        /// Releases all holdings when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The try/finally runs base.Dispose even if releasing a lease throws.
            try
            {
                if (disposing)
                {
                    Clear();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Holds at most one entry per lease, guarded by locking the list itself.
        /// </summary>
        private readonly List<ILease> leases = new List<ILease>();

        private static ILease GetLease(MarshalByRefObject obj)
        {
            ILease ILease = (ILease)RemotingServices.GetLifetimeService(obj);
            return ILease;
        }

        /// <summary>
        /// Adds a remote object to the holder.
        /// </summary>
        /// <param name="obj">The remote object to add.</param>
        public void Add(RemoteObject obj)
        {
            Argument.ObjectIsNotNull("obj", obj);
            CheckDisposed();
            ILease ILease = GetLease(obj);
            lock (leases)
            {
                // A second Add of the same object finds its lease already held and does not
                // register the sponsor again.
                if (!leases.Contains(ILease))
                {
                    ILease.Register(Sponsor.Instance);
                    leases.Add(ILease);
                }
            }
        }

        /// <summary>
        /// Removes a remote object from the holder. The object must have previously been added.
        /// </summary>
        /// <param name="obj">The remote object to remove.</param>
        /// <returns><see langword="true"/> if the object was in the holder.</returns>
        public bool Remove(RemoteObject obj)
        {
            Argument.ObjectIsNotNull("obj", obj);
            CheckDisposed();
            ILease ILease = GetLease(obj);
            lock (leases)
            {
                // The sponsor is unregistered only if the lease was held. Removing an object that
                // was never added returns false and changes nothing.
                if (leases.Remove(ILease))
                {
                    ILease.Unregister(Sponsor.Instance);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// This method clears all holdings.
        /// </summary>
        public void Clear()
        {
            // Unregisters every lease before emptying the list. There is no CheckDisposed here, so
            // Dispose can call Clear.
            lock (leases)
            {
                foreach (ILease ILease in leases)
                {
                    ILease.Unregister(Sponsor.Instance);
                }
                leases.Clear();
            }
        }
    }
}
