using System;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Passed across remoting by reference so the host can call back into the add-in's handler.
    /// </summary>
    internal class EventHandlerShim<TEventArgs> : MarshalByRefObject, IEquatable<EventHandlerShim<TEventArgs>>
        where TEventArgs : EventArgs
    {
        private readonly EventHandler<TEventArgs> handler;

        public EventHandlerShim(EventHandler<TEventArgs> handler)
        {
            this.handler = handler;
        }

        public virtual void ForwardEvent(object sender, TEventArgs args)
        {
            // Throws when the wrapped delegate is null.
            handler(sender, args);
        }

        public override object InitializeLifetimeService()
        {
            // Returning null gives an infinite remoting lease, so the shim is not collected while
            // subscribed.
            return null;
        }

        public static bool operator ==(EventHandlerShim<TEventArgs> a, EventHandlerShim<TEventArgs> b)
        {
            bool nullA = ReferenceEquals(a, null);
            bool nullB = ReferenceEquals(b, null);
            if (nullA && nullB)
                return true;
            if (nullA || nullB)
                return false;
            return a.IsSameSubjectAs(b);
        }

        private bool IsSameSubjectAs(EventHandlerShim<TEventArgs> other)
        {
            // Delegate equality compares target and method, so two shims over the same handler
            // count as one for removal.
            return handler == other.handler;
        }

        public static bool operator !=(EventHandlerShim<TEventArgs> a, EventHandlerShim<TEventArgs> b)
        {
            return !(a == b);
        }

        public bool Equals(EventHandlerShim<TEventArgs> other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return this == (obj as EventHandlerShim<TEventArgs>);
        }

        public override int GetHashCode()
        {
            // Matches equality by hashing the wrapped delegate; a null handler throws here.
            return handler.GetHashCode();
        }
    }
}
