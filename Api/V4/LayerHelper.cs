/*
 * Reads and sets the layer of any wrapper that exposes an IHasLayer subject. Setting refuses a
 * null layer, and refuses a layer whose Context differs from the object's, so an object can only
 * be put on a layer from its own context.
 */
using System;
using System.Drawing;
using OblaLio.Geometry;

namespace OblaLio.Api.V4
{
	internal static class LayerHelper
	{
		public static Layer GetLayer(IWrapper_IHasLayer wrapper)
		{
			return Layer.Wrap(wrapper.Subject.Layer);
		}

		public static void SetLayer(IWrapper_IHasLayer wrapper, Layer value)
		{
			Argument.ObjectIsNotNull("value", value);
			OblaLio.ILayer internalLayer = Layer.Unwrap("value", value);
			OblaLio.IHasLayer internalWrapper = wrapper.Subject;

			if (internalLayer.Context != internalWrapper.Context)
				throw new ArgumentException("The layer does belong to the correct document.");

			internalWrapper.Layer = internalLayer;
		}
	}
}
