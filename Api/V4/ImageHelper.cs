/*
 * Converts an image to PNG data held in a MemoryStream and back, passing null through in both
 * directions.
 */
using System;
using IComponent = OblaLio.Api.V4.IComponent;
using IDocObject = OblaLio.Api.V4.IDocObject;
using ITransformInstance = OblaLio.ITransformInstance;
using ITransformOcc = OblaLio.ITransformOcc;
using NamedSelection = OblaLio.NamedSelection;
using Matrix = OblaLio.Api.V4.Geometry.Matrix;
using Object = System.Object;
using Point = OblaLio.Api.V4.Geometry.Point;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace OblaLio.Api.V4
{
	internal static class ImageHelper
	{

		public static MemoryStream ToStream(Image image)
		{
			if (image == null)
				return null;
			MemoryStream stream = new MemoryStream();
			// After Save the stream position is at its end, so a caller reading the bytes with
			// Read must seek back first.
			image.Save(stream, ImageFormat.Png);
			return stream;
		}

		public static Image FromStream(MemoryStream stream)
		{
			if (stream != null)
				return Image.FromStream(stream);
			return null;
		}
	}
}
