/*
 * Wraps an event handler so each forwarded event runs inside a command started with the sending
 * Command's text, and EndCommand runs even when the handler throws.
 */
using System;

namespace OblaLio.Api.V4
{
  class CommandExecutingEventHandlerShim : EventHandlerShim<EventArgs>
  {
    public CommandExecutingEventHandlerShim(EventHandler<EventArgs> handler) : base(handler)
    {
    }

    public override void ForwardEvent(object sender, EventArgs args)
    {
      CommandSingleCall command = new CommandSingleCall();
      command.StartCommand(((Command)sender).Text);
      try
      {
        base.ForwardEvent(sender, args);
      }
      finally
      {
        command.EndCommand();
      }
    }
  }
}
