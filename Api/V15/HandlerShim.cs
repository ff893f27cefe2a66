using System;

namespace OblaLio.Api.V15
{
    /// <summary>
    /// The arguments of a forwarded event together with its sender.
    /// </summary>
    [Serializable]
    internal class EventHandlerArgs<TEventArgs> : EventArgs
        where TEventArgs : EventArgs
    {
        /// <summary>
        /// Arguments of an event raised by <paramref name="sender"/>.
        /// </summary>
        public EventHandlerArgs(object sender, TEventArgs eventArgs)
        {
            Sender = sender;
            EventArgs = eventArgs;
        }

        /// <summary>
        /// Gets the object that raised the event.
        /// </summary>
        public object Sender { get; private set; }

        /// <summary>
        /// Gets the event arguments.
        /// </summary>
        public TEventArgs EventArgs { get; private set; }
    }

    /// <summary>
    /// Passed across remoting by reference so the application can call back into an add-in's
    /// handler.
    /// </summary>
    internal class HandlerShim<TEventArgs> : MarshalByRefObject
        where TEventArgs : EventArgs
    {
        private readonly Delegate handler;

        /// <summary>
        /// A shim for the given handler.
        /// </summary>
        public HandlerShim(Delegate handler)
        {
            this.handler = handler;
        }

        /// <summary>
        /// The handler as it was given.
        /// </summary>
        protected Delegate RawSubject
        {
            get { return handler; }
        }

        /// <summary>
        /// Two shims over the same handler count as one, so a handler can be removed.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as HandlerShim<TEventArgs>;
            return other != null && Equals(handler, other.handler);
        }

        public override int GetHashCode()
        {
            return handler == null ? 0 : handler.GetHashCode();
        }

        /// <summary>
        /// Calls the handler with the arguments alone.
        /// </summary>
        public virtual void ForwardEvent(TEventArgs args)
        {
            handler.DynamicInvoke(args);
        }
    }

    /// <summary>
    /// Handles an event that can be cancelled: setting <see cref="CancelStatus.IsCanceled"/> on
    /// <paramref name="status"/> cancels it, and the handlers after this one are not called.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="args">The event arguments.</param>
    /// <param name="status">The status shared by all handlers of this raising of the event.</param>
    public delegate void CancelHandler<TEventArgs>(object sender, TEventArgs args, CancelStatus status)
        where TEventArgs : EventArgs;

    /// <summary>
    /// Whether an event has been cancelled by one of its handlers; passed by reference, so a
    /// handler in an add-in's process cancels the event for the handlers after it.
    /// </summary>
    public class CancelStatus : MarshalByRefObject
    {
        /// <summary>
        /// Gets or sets whether the event is cancelled.
        /// </summary>
        public bool IsCanceled { get; set; }
    }
}
