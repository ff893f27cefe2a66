/*
 * Adapts an add-in SelectionHandler to the internal ICustomSelectionHandler. Each call wraps the
 * incoming evaluations as doc objects, narrows them to TDocObject and passes them to the handler,
 * then converts the handler's answer back to internal types.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OblaLio.Api.V261
{
	using OblaLio.Api.V4;
	internal class CustomSelectionForwarder<TDocObject> : ICustomSelectionHandler where TDocObject : class, OblaLio.Api.V4.IDocObject
	{
		private readonly SelectionHandler<TDocObject> handler;

		public CustomSelectionForwarder(SelectionHandler<TDocObject> handler)
		{
			OblaLio.Api.V4.Api.KeepAlive(handler, true);
			this.handler = handler;
		}

		public bool HandlesType(OblaLio.IEvaluation eval)
		{
			IDocObject docObject = DocObjectGeneral.Wrap(eval);
			return this.handler.Type.IsInstanceOfType(docObject);
		}

		public ICollection<SelectionResultInternal> CreateSelectionResults(IEvaluation selectedObject)
		{
			// The cast yields null for an object that is not a TDocObject, and the handler
			// receives that null; a null answer from the handler becomes an empty collection.
			TDocObject selectedDocObject = DocObjectGeneral.Wrap(selectedObject) as TDocObject;
			ICollection<SelectionResult> selectionResults = handler.CreateSelectionResults(selectedDocObject);
			ICollection<SelectionResultInternal> result;
			if (selectionResults == null)
			{
				result = OblaLio.Collections.EmptyCollection<SelectionResultInternal>.Default;
			}
			else
			{
				result = selectionResults.Select(selectionResult => selectionResult.ToInternal()).ToList<SelectionResultInternal>();
			}
			return result;
		}

		public string GetToolbarLayout(ICollection<IEvaluation> selectedObjects, out RibbonVersion ribbonVersion)
		{
			ribbonVersion = RibbonVersion.Current;
			// Selected objects of other types are dropped before the handler sees the list.
			List<TDocObject> selectedDocObjects = DocObjectGeneral.Wrap(selectedObjects).OfType<TDocObject>().ToList<TDocObject>();
			return this.handler.GetToolbarLayout(selectedDocObjects);
		}

		public bool ActivateToolOnSelection(OblaLio.IEvaluation eval)
		{
			TDocObject selectedObject = DocObjectGeneral.Wrap(eval) as TDocObject;
			return this.handler.ActivateToolOnSelection(selectedObject);
		}

		public OblaLio.UserInterface.IAddInTool GetToolOnFullEdit(IEvaluation eval)
		{
			TDocObject selectedObject = DocObjectGeneral.Wrap(eval) as TDocObject;
			// The tool is initialized against the active window before its interaction tool is
			// taken; null comes back when the handler gives no tool or the tool has no inner tool.
			Tool tool  = this.handler.GetToolOnFullEdit(selectedObject);
			if (tool != null)
			{
				tool.Initialize(Window.ActiveWindow);
			}
			OblaLio.UserInterface.IAddInTool result;
			if (tool == null)
			{
				result = null;
			}
			else
			{
				result = tool.InnerTool?.InteractionTool;
			}
			return result;
        }
	}
}
