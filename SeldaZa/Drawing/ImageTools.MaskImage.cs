/*
 * Produces a new bitmap that takes its colour from one image and its alpha from a second, by
 * locking all three bitmaps over the input's full size and copying bytes through raw pointers row
 * by row.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace SeldaZa.Drawing
{
    public static partial class ImageTools
    {
        public static Bitmap MaskImage(Bitmap input, Bitmap mask)
        {
            Bitmap bitmap = new Bitmap(input.Width, input.Height, PixelFormat.Format32bppPArgb);
            Rectangle rect = new Rectangle(0, 0, input.Width, input.Height);
            // The rectangle uses the input's size, so the mask must be at least that large or
            // LockBits rejects it.
            BitmapData maskData = mask.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData inputData = input.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData outputData = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for(int i = 0; i < rect.Height; i++)
            {
                unsafe
                {
                    for(int j = 0; j < rect.Width; j++)
                    {
                        byte *maskRow = (byte *) maskData.Scan0.ToPointer();
                        maskRow += i * maskData.Stride;
                        byte *inputRow = (byte *) inputData.Scan0.ToPointer();
                        inputRow += i * inputData.Stride;
                        byte *outputRow = (byte *) outputData.Scan0.ToPointer();
                        outputRow += i * outputData.Stride;
                        outputRow[(j << 2)] = inputRow[(j << 2)];
                        outputRow[(j << 2) + 1] = inputRow[(j << 2) + 1];
                        outputRow[(j << 2) + 2] = inputRow[(j << 2) + 2];
                        // Alpha comes from the mask's first byte per pixel, which is blue in
                        // Format32bppArgb's in-memory B, G, R, A order; for j = 3 that is offset
                        // 12.
                        outputRow[(j << 2) + 3] = maskRow[(j << 2)];
                    }
                }
            }
            mask.UnlockBits(maskData);
            input.UnlockBits(inputData);
            bitmap.UnlockBits(outputData);
            return bitmap;
        }
    }
}
