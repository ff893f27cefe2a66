namespace OblaLio.Api.V4 {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using OblaLio.Api.V4.Internal;
    using Windows = System.Windows.Forms;

    /// <summary>
    /// Fans one host event out to many add-in handlers, and stays subscribed to the host only while
    /// at least one handler is registered.
    /// </summary>
    internal abstract class EventForwarder<TSubject, TEventArgs>
        where TSubject : class
        where TEventArgs : EventArgs {
        TSubject subject;

        public TSubject Subject {
            get { return this.subject; }
            set { this.subject = value; }
        }

        readonly List<EventHandlerShim<TEventArgs>> shims = new List<EventHandlerShim<TEventArgs>>();

        /// <summary>
        /// Hooks the host event before the first shim is stored, so the forwarder never holds shims
        /// without a live subscription.
        /// </summary>
        public void AddShim(EventHandlerShim<TEventArgs> shim) {
            if (IsEmpty)
                AddHandler();
            shims.Add(shim);
        }

        /// <summary>
        /// A shim that was never added is ignored, so the host handler is not removed twice.
        /// </summary>
        public void RemoveShim(EventHandlerShim<TEventArgs> shim) {
            if (!shims.Remove(shim)) return;

            if (IsEmpty)
                RemoveHandler();
        }

        readonly List<KeyValuePair<object, Action<TEventArgs>>> carriers = new List<KeyValuePair<object, Action<TEventArgs>>>();

        /// <summary>
        /// A shim for the inner arguments of events whose arguments carry their own sender
        /// (<see cref="OblaLio.Api.V15.EventHandlerArgs{TEventArgs}"/>).
        /// </summary>
        public void AddShim<TInner>(EventHandlerShim<TInner> shim) where TInner : EventArgs {
            if (IsEmpty)
                AddHandler();
            carriers.Add(new KeyValuePair<object, Action<TEventArgs>>(shim, args => {
                var carried = (OblaLio.Api.V15.EventHandlerArgs<TInner>)(object)args;
                shim.ForwardEvent(carried.Sender, carried.EventArgs);
            }));
        }

        public void RemoveShim<TInner>(EventHandlerShim<TInner> shim) where TInner : EventArgs {
            int index = carriers.FindIndex(carrier => shim.Equals(carrier.Key));
            if (index < 0) return;
            carriers.RemoveAt(index);
            if (IsEmpty)
                RemoveHandler();
        }

        /// <summary>
        /// A shim of the V15 kind, called with the arguments alone (cancelable events).
        /// </summary>
        public void AddShim(OblaLio.Api.V15.HandlerShim<TEventArgs> shim) {
            if (IsEmpty)
                AddHandler();
            carriers.Add(new KeyValuePair<object, Action<TEventArgs>>(shim, shim.ForwardEvent));
        }

        public void RemoveShim(OblaLio.Api.V15.HandlerShim<TEventArgs> shim) {
            int index = carriers.FindIndex(carrier => shim.Equals(carrier.Key));
            if (index < 0) return;
            carriers.RemoveAt(index);
            if (IsEmpty)
                RemoveHandler();
        }

        protected abstract void AddHandler();
        protected abstract void RemoveHandler();

        public bool IsEmpty {
            get { return shims.Count == 0 && carriers.Count == 0; }
        }

        protected void ForwardEvent(object sender, TEventArgs args) {
            // Iterates a snapshot so a handler that adds or removes shims during dispatch cannot
            // break the loop.
            foreach (EventHandlerShim<TEventArgs> shim in shims.ToArray()) {
                try {
                    shim.ForwardEvent(sender, args);
                }
                catch (Exception ex) {
                    // A failing handler is only traced, so the remaining handlers still receive
                    // the event.
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Forwards arguments that carry their own sender to the shims of their inner arguments.
        /// </summary>
        protected void ForwardEvent(TEventArgs args) {
            foreach (KeyValuePair<object, Action<TEventArgs>> carrier in carriers.ToArray()) {
                try {
                    carrier.Value(args);
                }
                catch (Exception ex) {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                }
            }
        }
    }
}
