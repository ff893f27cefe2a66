/*
 * Delivers an event to a cancellable handler, passing its sender, arguments and a CancelStatus,
 * and skips the handler once that status reports cancellation.
 */
using System;

namespace OblaLio.Api.V15
{
    [Serializable]
    class CancelHandlerArgs<TEventArgs> : EventHandlerArgs<TEventArgs>
        where TEventArgs : EventArgs
    {
        /// <summary>
        /// Status is assigned only here.
        /// </summary>
        public CancelHandlerArgs(object sender, TEventArgs eventArgs, CancelStatus status) : base(sender, eventArgs) { Status = status; }
        public CancelStatus Status { get; private set; }
    }
    class CancelHandlerShim<TEventArgs> : HandlerShim<CancelHandlerArgs<TEventArgs>>
        where TEventArgs : EventArgs
    {
        public CancelHandlerShim(CancelHandler<TEventArgs> handler) : base(handler) { }

        CancelHandler<TEventArgs> Handler { get { return (CancelHandler<TEventArgs>)RawSubject; } }

        public override void ForwardEvent(CancelHandlerArgs<TEventArgs> shimArgs)
        {
            // The handler gets the same status value that was checked.
            CancelStatus status = shimArgs.Status;
            if (!status.IsCanceled)
                Handler(shimArgs.Sender, shimArgs.EventArgs, status);
        }
    }
}
