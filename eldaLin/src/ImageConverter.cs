using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace _eldaLin
{
    /// <summary>
    /// Converts System.Drawing.Bitmap to System.Windows.Media.Imaging.BitmapSource
    /// </summary>
    [ValueConversion(typeof(Bitmap), typeof(BitmapSource))]
    public class ImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            BitmapSource bitmapSource = null;
            Bitmap bitmap = (Bitmap)value;

            // GetHbitmap makes a GDI copy the caller owns, so it is deleted in finally even when
            // conversion fails.
            IntPtr bmpPt = bitmap.GetHbitmap();
            try
            {
                bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                     bmpPt,
                     IntPtr.Zero,
                     Int32Rect.Empty,
                     BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Win32Exception)
            {
                // A failed conversion yields null rather than an exception to the binding.
                bitmapSource = null;
            }
            finally
            {
                NativeMethods.DeleteObject(bmpPt);
            }

            return bitmapSource;
        }


        /// <summary>
        /// Encodes to BMP in memory; the Bitmap returned is a copy of the one read from the stream,
        /// so it stays usable after the stream is closed.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            BitmapSource bitmapSource = (BitmapSource)value;

            Bitmap bitmap;
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapSource));
                enc.Save(outStream);
                using (Bitmap streamed = new System.Drawing.Bitmap(outStream))
                    bitmap = new System.Drawing.Bitmap(streamed);
            }

            return bitmap;
        }

        #endregion

    }

}
