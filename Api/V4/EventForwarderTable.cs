/*
 * Keeps one event forwarder per subject, so that many handler shims on the same subject share a
 * single forwarder. The dictionary exists only while some forwarder holds shims. AddShim creates
 * the dictionary and the subject's forwarder on demand. RemoveShim drops a forwarder once it is
 * empty, then drops the dictionary when no forwarders remain.
 */
using System;
using System.Collections.Generic;

using OblaLio;
using OblaLio.Geometry;

namespace OblaLio.Api.V4
{
    #region Event forwarder
    internal class EventForwarderTable<
        TSubject,
        TEventArgs,
        TEventForwarder>
        where TSubject : class
        where TEventArgs : EventArgs
        where TEventForwarder : EventForwarder<TSubject, TEventArgs>, new()
    {
        Dictionary<TSubject, TEventForwarder> subjectToForwarder = null;

        public void AddShim(TSubject subject, EventHandlerShim<TEventArgs> shim)
        {
            if (subjectToForwarder == null)
                subjectToForwarder = new Dictionary<TSubject, TEventForwarder>();
            
            TEventForwarder forwarder;
            if (!subjectToForwarder.TryGetValue(subject, out forwarder))
            {
                // A new forwarder gets its Subject before its first shim is added.
                subjectToForwarder[subject] = forwarder = new TEventForwarder();
                forwarder.Subject = subject;
            }
            forwarder.AddShim(shim);
        }

        public void RemoveShim(TSubject subject, EventHandlerShim<TEventArgs> shim)
        {
            TEventForwarder forwarder;
            // Removing for an unknown subject, or before any add, changes nothing.
            if (subjectToForwarder != null && subjectToForwarder.TryGetValue(subject, out forwarder))
            {
                forwarder.RemoveShim(shim);
                if (forwarder.IsEmpty)
                    subjectToForwarder.Remove(subject);
            }
            if (subjectToForwarder != null && subjectToForwarder.Count == 0)
                subjectToForwarder = null;
        }
    }
    #endregion
}
