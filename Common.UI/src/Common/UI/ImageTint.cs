/*
 * Tints a bitmap by reading the pixels of a writable bitmap made from the source, scaling two
 * bytes of each four-byte pixel, and writing them back into that same bitmap, which is then
 * returned.
 */
namespace Common.UI
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public static class ImageTint
    {
        public static ImageSource ToReddish(ImageSource source)
        {
            WriteableBitmap bitmap = ConditionSettingsClientScope.FreeDatabase((BitmapSource)source);
            int height = MenuClientScope.FreeDatabase(bitmap);
            int width = WindowProviderClientScope.FreeDatabase(bitmap);
            PixelFormat format = ViewInvokerClientScope.FreeDatabase(bitmap);
            // Row length in bytes, rounding bits up to a whole byte: a width of 10 at 32 bits
            // gives (320 + 7) / 8 = 40.
            int stride = ((width * LineStreamClientScope.FreeDatabase(ref format)) + 7) / 8;
            byte[] array = new byte[height * stride];
            MethodTreeClientScope.FreeDatabase(bitmap, array, stride, 0);
            // Steps four bytes per pixel; if the byte at offset 2 is 200 it becomes 278, which is
            // clamped to 255, and if byte 0 is 200 it becomes 54.
            for (int i = 0; i < array.Length; i += 4)
            {
                double red = 1.39 * array[i + 2];
                if (red > 255.0)
                {
                    red = 255.0;
                }
                double blue = 0.27 * array[i];
                if (blue > 255.0)
                {
                    blue = 255.0;
                }
                array[i] = (byte)blue;
                array[i + 2] = (byte)red;
            }
            ClientQueueClientScope.FreeDatabase(bitmap, new Int32Rect(0, 0, width, height), array, stride, 0);
            return bitmap;
        }
    }
}
