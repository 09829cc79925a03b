/*
 * Reads a rectangle of an OpenGL color buffer into a System.Drawing bitmap. It selects the buffer,
 * reads BGRA bytes into a managed array and can force every alpha byte to opaque. It then copies
 * the rows in reverse order into the locked bitmap, so the result is stored top-down.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GLSharp
{
    /// <summary>
    /// OpenGL のカラーバッファーの内容を画像として取り込むメソッドを提供します。
    /// </summary>
    public static class Capture
    {
        /// <summary>
        /// 指定したバッファーの矩形を、上下の向きを正した 32 ビット ARGB の Bitmap として読み込みます。
        /// </summary>
        /// <param name="readBuffer">読み込むカラーバッファーを指定します。</param>
        /// <param name="x">左下隅の X 座標を指定します。</param>
        /// <param name="y">左下隅の Y 座標を指定します。</param>
        /// <param name="width">幅を指定します。</param>
        /// <param name="height">高さを指定します。</param>
        /// <param name="disableAlpha">true のときはアルファ値を捨てて不透明な画像にします。</param>
        public static Bitmap CaptureBufferAsBitmapRGBA(GL.ReadBufferMode readBuffer, int x, int y, int width, int height, bool disableAlpha)
        {
            // Each pixel takes four bytes and rows have no padding, so the array holds
            // width*height*4 bytes; for example, 640x480 gives 1,228,800.
            int stride = width * 4;
            byte[] pixels = new byte[stride * height];
            GL.gl.ReadBuffer(readBuffer);
            GL.gl.ReadPixels(x, y, width, height, GL.PixelFormat.BGRA, GL.PixelType.UNSIGNED_BYTE, pixels);
            if (disableAlpha)
            {
                // In each 4-byte BGRA pixel the alpha byte is at index 3, so stepping by 4 from 3
                // visits only alpha bytes.
                for (int i = 3; i < pixels.Length; i += 4)
                {
                    pixels[i] = 255;
                }
            }

            // OpenGL の行は下から上へ並んでいます。
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int row = 0; row < height; row++)
            {
                // Bitmap row 0 takes the last buffer row. With height 4, row 0 copies from offset
                // 3*stride. The destination offset uses the locked data's Stride.
                Marshal.Copy(pixels, (height - 1 - row) * stride, data.Scan0 + row * data.Stride, stride);
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }
}
