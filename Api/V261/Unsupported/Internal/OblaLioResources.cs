/*
 * Registers images and resource dictionaries in the WPF application's resources. Image Add refuses
 * a key that already exists, then converts the GDI+ bitmap to a WPF BitmapSource through an
 * HBITMAP.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace OblaLio.Api.V261.Unsupported.Internal
{
	public static class OblaLioResources
	{
		public static void Add(string imageKey, Image image)
		{
			var resources = System.Windows.Application.Current.Resources;
			if (resources.Contains(imageKey))
			{
				throw new System.ArgumentException("Image key already exists and cannot be overridden from API.");
			}
			// The cast means the Image passed in must be a Bitmap, otherwise an
			// InvalidCastException is thrown.
			resources[imageKey] = ((Bitmap)image).ToImageSource();
		}

		public static void Add(ResourceDictionary resourceDictionary)
		{
			System.Windows.Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
		}
	}

	internal static class BitmapExtensions
	{
		[DllImport("gdi32.dll")]
		internal static extern bool DeleteObject(System.IntPtr hObject);

		public static BitmapSource ToImageSource(this Bitmap bitmap)
		{
			System.IntPtr bitmapHandle = bitmap.GetHbitmap();
			try
			{
				return Imaging.CreateBitmapSourceFromHBitmap(
					   bitmapHandle,
					   System.IntPtr.Zero,
					   Int32Rect.Empty,
					   BitmapSizeOptions.FromEmptyOptions());
			}
			finally
			{
				// GetHbitmap allocates a GDI object that the caller owns; deleting it in finally
				// frees it whether or not the conversion succeeds.
				DeleteObject(bitmapHandle);
			}
		}
	}
}
