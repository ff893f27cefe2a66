using System;

namespace OblaLio.Api.V261.Unsupported
{
	/// <summary>
	/// Event arguments for <see cref="SessionChanged"/>.
	/// </summary>
	[Serializable]
	public class ExtendedSessionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The command name.
		/// </summary>
		public string Name
		{
			get;
			set;
		}
		
		/// <summary>
		/// The type name of the command.
		/// </summary>
		public string CommandTypeName
		{
			get;
			set;
		}
		
		/// <summary>
		/// Whether the command added a step to the undo stack.
		/// </summary>
		public bool UndoStepAdded
		{
			get;
			set;
		}
	}
}
