/*
 * Converts System.Drawing images into WPF imaging types, either a BitmapSource or a ready-made
 * Image control. The Image overload copies its input into a Bitmap and hands it to the Bitmap
 * overload. The Bitmap overload and ToImage follow the same steps: get a GDI HBITMAP from the
 * bitmap, build a BitmapSource from it, then delete the handle. A Win32Exception during conversion
 * gives a null result instead of an exception.
 */
using System;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

namespace _cyvaTor
{
    internal static class ImageConvertor
    {
        /// <summary>
        /// Converts the given Image to a BitmapSource
        /// </summary>
        /// <param name="source">The Image to be converted to a BitmapSource</param>
        /// <returns>The converted BitmapSource</returns>
        public static BitmapSource ToBitmapSource(this System.Drawing.Image source)
        {
            // The copy lets any Image use the Bitmap path; it is disposed right after conversion.
            Bitmap bitmap = new Bitmap(source);

            BitmapSource returnSource = ToBitmapSource(bitmap);

            bitmap.Dispose();

            bitmap = null;

            return returnSource;
        }

        /// <summary>
        /// Converts the given Bitmap to a BitmapSource
        /// </summary>
        /// <param name="source">The Bitmap to be converted to a BitmapSource</param>
        /// <returns>The converted BitmapSource</returns>
        public static BitmapSource ToBitmapSource(this System.Drawing.Bitmap source)
        {
            BitmapSource bitmapSource = null;
            // GetHbitmap creates a new GDI handle that the finally block frees with DeleteObject,
            // whether conversion succeeds or throws.
            IntPtr ip = source.GetHbitmap();

            try
            {
                bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                       ip, IntPtr.Zero, Int32Rect.Empty,
                       BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Win32Exception)
            {
                // Callers get null here and must check for it.
                bitmapSource = null;
            }
            finally
            {
                NativeMethods.DeleteObject(ip);
            }

            return bitmapSource;
        }

        public static System.Windows.Controls.Image ToImage(this System.Drawing.Bitmap source)
        {
            BitmapSource bitmapSource = null;
            IntPtr ip = source.GetHbitmap();

            try
            {
                bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                       ip, IntPtr.Zero, Int32Rect.Empty,
                       BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Win32Exception)
            {
                bitmapSource = null;
            }
            finally
            {
                NativeMethods.DeleteObject(ip);
            }

            // The control is returned even when conversion failed, with a null Source.
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = bitmapSource;

            return img;
        }
    }
}
