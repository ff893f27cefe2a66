/*
 * A serializable pair of a label and the document objects it names, made only through Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V4;

namespace OblaLio.Api.V261
{
	[Serializable]
	public class SelectionResult
	{
		private readonly string label;

		private readonly IDocObject[] items;       

		public string Label
		{
			get
			{
				return this.label;
			}
		}       

		public ICollection<IDocObject> Items
		{
			get
			{
				// Callers get a read-only view, so the stored array cannot be changed through
				// Items.
				return OblaLio.Collections.CollectionHelper.AsReadOnly<IDocObject>(this.items);
			}
		}       

		public static SelectionResult Create(string label, ICollection<IDocObject> items)
		{
			// Only items are checked here, so the label may be null.
			Argument.ObjectIsNotNull("items", items);
			return new SelectionResult(label, OblaLio.Collections.CollectionHelper.ToArray<IDocObject>(items));
		}

		private SelectionResult(string label, IDocObject[] items)
		{
			this.label = label;
			this.items = items;
		}
	}
}
