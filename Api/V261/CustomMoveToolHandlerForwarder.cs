/*
 * Adapts an add-in MoveToolHandler to the internal ICustomMoveToolHandler by wrapping the
 * evaluations and converting the transformations out to the handler and its answer back in.
 */
using System.Collections.Generic;
using OblaLio.Api.V261.Geometry;

namespace OblaLio.Api.V261
{
	using OblaLio.Api.V4;
	internal class CustomMoveToolHandlerForwarder : ICustomMoveToolHandler
	{
		private readonly MoveToolHandler handler;

		public CustomMoveToolHandlerForwarder(MoveToolHandler handler)
		{
			OblaLio.Api.V4.Api.KeepAlive(handler, true);
			this.handler = handler;
		}

		public OblaLio.Geometry.Transformations GetOverrideTransformations(ICollection<IEvaluation> evals, OblaLio.Geometry.Transformations transformations)
		{
			return TransformationsHelper.ToInternal(handler.GetOverrideTransformations(DocObjectGeneral.Wrap(evals), TransformationsHelper.ToExternal(transformations)));
		}
	}
}
