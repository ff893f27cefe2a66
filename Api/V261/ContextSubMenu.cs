/*
 * Records a submenu as an ordered list of command names, in which a null entry marks a separator.
 * AddGroup appends a group's names followed by one separator. Items hands internal code the same
 * list, not a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V4;

namespace OblaLio.Api.V261
{
	[Serializable]
	public class ContextSubMenu
	{
		private readonly List<string> commandNames;

		internal ICollection<string> Items
		{
			get
			{
				return this.commandNames;
			}
		}

		public static ContextSubMenu Create()
		{
			return new ContextSubMenu();
		}

		public static ContextSubMenu Create(params Command[] commands)
		{
			return new ContextSubMenu(commands);
		}

		public void AddGroup(ICollection<Command> commands)
		{
			this.commandNames.AddRange(commands.Select((Command command) => command.Name));
			// An empty group still appends one separator.
			this.commandNames.Add(null);
		}

		public void AddItem(Command command)
		{
			this.commandNames.Add(command.Name);
		}

		public void AddSeparator()
		{
			this.commandNames.Add(null);
		}

		private ContextSubMenu()
		{
			this.commandNames = new List<string>();
		}

		private ContextSubMenu(IEnumerable<Command> commands)
		{
			this.commandNames = (from command in commands
								 select command.Name).ToList<string>();
		}
	}
}
