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
			TDocObject selectedObject2 = DocObjectGeneral.Wrap(selectedObject) as TDocObject;
			ICollection<SelectionResult> selectionResults = handler.CreateSelectionResults(selectedObject2);
			bool flag =  selectionResults == null;
			ICollection<SelectionResultInternal> result;
			if (flag)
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
			List<TDocObject> selectedObjects2 = DocObjectGeneral.Wrap(selectedObjects).OfType<TDocObject>().ToList<TDocObject>();
			return this.handler.GetToolbarLayout(selectedObjects2);
		}

		public bool ActivateToolOnSelection(OblaLio.IEvaluation eval)
		{
			TDocObject selectedObject = DocObjectGeneral.Wrap(eval) as TDocObject;
			return this.handler.ActivateToolOnSelection(selectedObject);
		}

		public OblaLio.UserInterface.IAddInTool GetToolOnFullEdit(IEvaluation eval)
		{
			TDocObject selectedObject = DocObjectGeneral.Wrap(eval) as TDocObject;
			Tool tool  = this.handler.GetToolOnFullEdit(selectedObject);
			bool flag2 = tool != null;
			if (flag2)
			{
				tool.Initialize(Window.ActiveWindow);
			}
			bool flag3 = tool == null;
			OblaLio.UserInterface.IAddInTool result;
			if (flag3)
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
