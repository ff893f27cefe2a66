/*
 * Static script commands that switch 3D sketch mode in the active interaction window through
 * AdvSketchToggle3DModeCommandInitializer, wrapping Execute's outcome in a CommandResult, or
 * returning a failed result when no window is active.
 */
using OblaLio.Commands;
using OblaLio.UserInterface;
using CommandResult = OblaLio.Api.V19.Scripting.Commands.CommandResults.CommandResult;

namespace OblaLio.Api.V19.Scripting.Commands
{
	public class Sketch3D
	{
		private Sketch3D()
		{
		}

		public static CommandResult Toggle3DSketchMode()
		{
			if (InteractionWindow.ActiveWindow == null)
				return new CommandResult(false);
			// Passes null where Set3DSketchMode passes its explicit value.
			return new CommandResult(new AdvSketchToggle3DModeCommandInitializer(InteractionWindow.ActiveWindow, null).Execute());
		}

		/// <param name="value">Set the toggle value: on (True), off (False).</param>
		public static CommandResult Set3DSketchMode(bool value)
		{
			if (InteractionWindow.ActiveWindow == null)
				return new CommandResult(false);
			return new CommandResult(new AdvSketchToggle3DModeCommandInitializer(InteractionWindow.ActiveWindow, value).Execute());
		}
	}
}
