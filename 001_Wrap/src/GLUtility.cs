/*
 * Wraps OpenGL texture objects, display lists, fixed-function lights and object transforms for use
 * from .NET. Texture2D turns a Bitmap, an image file or a raw byte array into tightly packed
 * bytes. It uploads them as a single power-of-two level or with GLU-built mipmaps, and can read
 * them back into a Bitmap or a new texture. Texture2D and DisplayList record the device and
 * rendering context current at construction and need one to exist, else they throw. When they read
 * back or delete their GL objects, they make the recorded context current and then restore the
 * caller's. Light sends each property change straight into GL state, and Position holds
 * translations, rotations and scale that can be applied to the current GL matrix or to vertices,
 * including the texture matrix set up by Texture2D.Bind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using WGL;
using GL;
using GLU;

namespace GLSharp
{
    /// <summary>テクスチャ（テクスチャオブジェクトを含む）を表すクラス</summary>
    public class Texture2D : IDisposable, ICloneable
    {
        /// <summary>
        /// Display label: the file name without extension when loaded from a file, otherwise the
        /// name passed in; Clone hands it on to the copy.
        /// </summary>
        public string name = "no name";

        #region public プロパティ
        /// <summary>イメージファイルのパス</summary>
        public string ImageFilePath { get { return imageFilePath; } }
        /// <summary>テクスチャオブジェクトのハンドル</summary>
        public uint ID { get { return id[0]; } }
        public Tex2DTarget Target { get { return this.target; } }
        /// <summary>
        /// Always 0, since nothing assigns it; uploads, readback and Clone all work on this mip
        /// level.
        /// </summary>
        public int Level { get { return level; } }
        /// <summary>channel数</summary>
        public int Components { get { return components; } }
        public int Width { get { return width; } }
        public int Height { get { return height; } }
        public int Border { get { return border; } }
        public TexPixelFormat Format { get { return format; } }
        public PixelType Type { get { return pixelType; } }
        /// <summary>テクスチャオブジェクトを作成成功した場合、true</summary>
        public bool TextureGened { get { return this.genTexture; } }
        /// <summary>MIPMAPを作成成功していたら、true</summary>
        public bool MipmapGened { get { return this.mipmapGened; } }

        /// <summary>
        /// Read only by Bind, so a change takes effect the next time the texture is bound.
        /// </summary>
        public bool TexGenEnabled
        {
            get { return texGenEnabled; }
            set { texGenEnabled = value; }
        }
        /// <summary>
        /// Generation mode that Bind applies to the S and T coordinates while TexGenEnabled is
        /// true.
        /// </summary>
        public TexGenMode TexGenMode
        {
            get { return texGenMode; }
            set { texGenMode = value; }
        }
        #endregion

        #region 内部で使用している変数
        /// <summary>
        /// A one-element array because GenTextures and DeleteTextures fill and read an array of
        /// names; ID exposes element 0.
        /// </summary>
        private uint[] id = new uint[1]; // テクスチャオブジェクトのハンドル
        private readonly Tex2DTarget target = Tex2DTarget.TEXTURE_2D;
        private string imageFilePath = null;
        private int level = 0;
        /// <summary>
        /// Bytes per pixel of the uploaded data: stays 4 for RGBA bitmaps, becomes 3 when a bitmap
        /// is uploaded as RGB, and comes from the caller for raw byte arrays. Clone sizes its
        /// readback buffer with it.
        /// </summary>
        private int components = 4;
        /// <summary>
        /// Set from the source image, then overwritten with the size actually uploaded after
        /// power-of-two scaling or mipmap building, so ToBitmap and Clone read back the stored
        /// size.
        /// </summary>
        private int width = 0;
        private int height = 0;
        private int border = 0;
        private TexPixelFormat format = TexPixelFormat.RGBA;
        private PixelType pixelType = PixelType.UNSIGNED_BYTE;
        private bool genTexture = false;
        private bool mipmapGened = false;
        /// <summary>
        /// Set by Dispose; Bind throws once it is true, which also stops SubImage, ToBitmap and
        /// Clone because each of them calls Bind.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Device and rendering context current at creation; ToBitmap, Clone and Dispose make them
        /// current so their GL calls reach the context that owns this texture name.
        /// </summary>
        public readonly IntPtr hDC = IntPtr.Zero;
        public readonly IntPtr hRC = IntPtr.Zero;
        /// <summary>
        /// When true, Bind applies textureMatrix to the texture matrix after resetting it to
        /// identity.
        /// </summary>
        public bool textureMatrixEnabled = false;
        public Position textureMatrix = new Position();
        private bool texGenEnabled = false;
        private TexGenMode texGenMode = TexGenMode.OBJECT_LINEAR;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// The file check comes first, so a missing file surfaces as FileNotFoundException rather
        /// than as the wrapped creation error below.
        /// </summary>
        public Texture2D(string textureImageFilePath, bool buildMipmaps)
        {
            if (!File.Exists(textureImageFilePath))
                throw new FileNotFoundException(
                   "ファイルが見つかりません。", textureImageFilePath);

            hDC = wgl.GetCurrentDC();
            hRC = wgl.GetCurrentContext();
            // No texture object can be generated without a current rendering context, so creation
            // stops here before any GL call.
            if (hRC == IntPtr.Zero)
                throw new Exception(
                   "現在のレンダリングコンテキストが無効です。");

            Bitmap texture = null;
            try
            {
                imageFilePath = textureImageFilePath;
                name = Path.GetFileNameWithoutExtension(textureImageFilePath);
                // This constructor owns the Bitmap and disposes it on both the success and the
                // failure path. Any failure, including a GL or GLU error, is rethrown wrapped,
                // with the original as the inner exception.
                texture = new Bitmap(textureImageFilePath);
                GLGenTexture(texture, buildMipmaps);
                texture.Dispose();
            }
            catch (Exception ex)
            {
                if (texture != null)
                {
                    texture.Dispose();
                }
                throw new Exception(
                    "テクスチャの作成に失敗しました。", ex);
            }

        }

        /// <summary>
        /// Uploads a caller-owned Bitmap as RGBA. The bitmap is not disposed here, and the
        /// conversion flips it and flips it back, so it ends up as it was.
        /// </summary>
        public Texture2D(Bitmap texture, string name, bool buildMipmaps)
        {
            hDC = wgl.GetCurrentDC();
            hRC = wgl.GetCurrentContext();
            if (hRC == IntPtr.Zero)
                throw new Exception(
                   "現在のレンダリングコンテキストが無効です。");

            this.name = name;
            GLGenTexture(texture, buildMipmaps);
        }

        /// <summary>
        /// Same as the previous constructor but with a chosen format; only RGB takes the
        /// alpha-stripping path, and any other format receives the 4-byte RGBA data unchanged.
        /// </summary>
        public Texture2D(Bitmap texture, TexPixelFormat format, string name, bool buildMipmaps)
        {
            hDC = wgl.GetCurrentDC();
            hRC = wgl.GetCurrentContext();
            if (hRC == IntPtr.Zero)
                throw new Exception(
                   "現在のレンダリングコンテキストが無効です。");

            this.name = name;
            this.format = format;
            GLGenTexture(texture, buildMipmaps);
        }

        /// <summary>
        /// Uploads the bytes as given: no channel swap or row flip is done, so rows reach GL in the
        /// order they are stored and each pixel must have components bytes in the given format.
        /// </summary>
        public Texture2D(byte[] texture, int components, int width, int height, int border,
            TexPixelFormat format, string name, bool buildMipmaps)
        {
            hDC = wgl.GetCurrentDC();
            hRC = wgl.GetCurrentContext();
            if (hRC == IntPtr.Zero)
                throw new Exception(
                   "現在のレンダリングコンテキストが無効です。");

            this.name = name;
            this.components = components;
            this.width = width;
            this.height = height;
            this.border = border;
            this.format = format;

            GLGenTexture(texture, components, width, height, border, format, buildMipmaps);
        }
        #endregion

        /// <summary>
        /// Records the bitmap size before conversion because the RGB branch sizes its buffer from
        /// the width and height fields.
        /// </summary>
        private void GLGenTexture(Bitmap bmp, bool buildMipmap)
        {
            width = bmp.Width;
            height = bmp.Height;
            byte[] texImageByteArray = ConvertBitmapToByteArrayRGBA(bmp);
            if (format == TexPixelFormat.RGB)
            {
                // RGB のテクスチャにはアルファ値を除いて 3 バイトずつ渡す
                components = 3;
                // Example for a 2x1 image: R0 G0 B0 A0 R1 G1 B1 A1 becomes R0 G0 B0 R1 G1 B1,
                // since pixel i copies 3 bytes from offset i*4 to offset i*3.
                byte[] rgb = new byte[width * height * 3];
                for (int i = 0; i < width * height; i++)
                {
                    Array.Copy(texImageByteArray, i * 4, rgb, i * 3, 3);
                }
                texImageByteArray = rgb;
            }
            GLGenTexture(texImageByteArray, components, width, height, border, format, buildMipmap);
        }

		/// <summary>
		/// Shared upload path: generates and binds a texture name, uploads either through GLU
		/// mipmap building or as one level scaled down to powers of two, then sets the filters and
		/// marks genTexture.
		/// </summary>
		private void GLGenTexture(byte[] imageByteArray, int components, int width, int height, 
			int border, TexPixelFormat format, bool buildMipmaps)
        {
            this.width = width;
            this.height = height;

            // テクスチャオブジェクトの作成とバインド
            gl.GenTextures(1, id);
            // Binding makes the new name the TEXTURE_2D target for the upload and parameter calls
            // below; as a side effect Bind also resets texgen and the texture matrix.
            Bind();

            // テクスチャデータの設定
            gl.PixelStore(PixelStoreType.UNPACK_ALIGNMENT, 1);
            // Alignment 1 above tells GL that rows are tightly packed; without it a 3-byte RGB row
            // whose length is not a multiple of 4 would be read with assumed padding.
            if (buildMipmaps)
            {
                // BuildMipMaps reads the width, height, components and format fields, not the
                // parameters, so those fields must already hold the values for this data.
                BuildMipMaps(imageByteArray);
            }
            else
            {
                // Scales the bytes down to powers of two when needed and updates the width and
                // height fields, so the size passed to TexImage2D matches the scaled buffer.
                CheckSizeAndScale(ref imageByteArray, this.format, ref this.width, ref this.height,
                    this.components, this.pixelType);
                gl.TexImage2D(target, level, components, this.width, this.height, border, format, pixelType, imageByteArray);
            }

            // テクスチャパラメータのセット
            if (buildMipmaps)
            {
                // NEAREST_MIPMAP_LINEAR takes the nearest texel in each of the two closest mip
                // levels and blends between them when minifying.
                gl.TexParameter(TexTarget.TEXTURE_2D, TexParamName.TEXTURE_MIN_FILTER, TexMinFilter.NEAREST_MIPMAP_LINEAR);
                gl.TexParameter(TexTarget.TEXTURE_2D, TexParamName.TEXTURE_MAG_FILTER, TexMinFilter.LINEAR);
            }
            else
            {
                // A mipmap minification filter would leave a texture that has only level 0
                // incomplete, so plain LINEAR is used here.
                gl.TexParameter(TexTarget.TEXTURE_2D, TexParamName.TEXTURE_MIN_FILTER, TexMinFilter.LINEAR);
                gl.TexParameter(TexTarget.TEXTURE_2D, TexParamName.TEXTURE_MAG_FILTER, TexMinFilter.LINEAR);
            }

            genTexture = true;
        }

        /// <summary>テクスチャをバインドします。</summary>
        public void Bind()
        {
            if (this.disposed)
                throw new Exception("このテクスチャオブジェクトは、すでにDispose()メソッドによって破棄されています。");
            // Each call also overwrites GL state beyond the binding: the texgen enables and the
            // texture matrix are reset every time.
            gl.BindTexture(target, id[0]);
            if (texGenEnabled)
            {
                gl.Enable(EnableCapability.TEXTURE_GEN_S);
                gl.Enable(EnableCapability.TEXTURE_GEN_T);
                // Only S and T are generated; Q and R are switched off so just those two
                // coordinates come from texgen.
                gl.Disable(EnableCapability.TEXTURE_GEN_Q);
                gl.Disable(EnableCapability.TEXTURE_GEN_R);

                gl.TexGen(TexCoordName.S, TexGenParameter.TEXTURE_GEN_MODE, texGenMode);
                gl.TexGen(TexCoordName.T, TexGenParameter.TEXTURE_GEN_MODE, texGenMode);
            }
            else
            {
                gl.Disable(EnableCapability.TEXTURE_GEN_S);
                gl.Disable(EnableCapability.TEXTURE_GEN_T);
                gl.Disable(EnableCapability.TEXTURE_GEN_Q);
                gl.Disable(EnableCapability.TEXTURE_GEN_R);
            }

            // テクスチャモードからモデルビューにモードを戻します
            gl.MatrixMode(MatrixMode.TEXTURE);
            // Identity first, so the texture matrix never accumulates across binds; textureMatrix
            // is applied on top only when enabled.
            gl.LoadIdentity();
            if (textureMatrixEnabled)
                this.textureMatrix.ApplyPosition();
            // The matrix mode is left at MODELVIEW whatever mode was in effect before the call.
            gl.MatrixMode(MatrixMode.MODELVIEW);
        }

        /// <summary>
        /// Replaces a region of mip level 0 with bitmap pixels. The bitmap is converted to
        /// bottom-up RGBA as in a full upload, and the width and height arguments describe the
        /// region GL reads from that array.
        /// </summary>
        public void SubImage(Bitmap image, int xOffset, int yOffset, int width, int height)
        {
            byte[] imageArray = ConvertBitmapToByteArrayRGBA(image);
            Bind();
            gl.TexSubImage2D(target, 0, xOffset, yOffset, width, height, TexPixelFormat.RGBA, PixelType.UNSIGNED_BYTE, imageArray);
        }

        /// <summary>
        /// The bytes are passed unchanged, so they must already match format, with one unsigned
        /// byte per channel, in the row order GL expects.
        /// </summary>
        public void SubImage(byte[] image, int xOffset, int yOffset, int width, int height, TexPixelFormat format)
        {
            Bind();
            gl.TexSubImage2D(target, 0, xOffset, yOffset, width, height, format, PixelType.UNSIGNED_BYTE, image);
        }

        /// <summary>
        /// Builds every mip level through GLU from the field values. A nonzero GLU return becomes
        /// an exception carrying the GLU error text and leaves mipmapGened false.
        /// </summary>
        private void BuildMipMaps(byte[] texImageByteArray)
        {
            int err = glu.Build2DMipmaps(Tex2DTarget.TEXTURE_2D, components, width, height,
                format, pixelType, texImageByteArray);
            if (err != 0)
                throw new Exception(glu.GetGLUError().ToString());
            // GLU は 2 の累乗の大きさに拡大縮小するので、できたテクスチャの大きさを読む
            int[] size = new int[1];
            gl.GetTexLevelParameter(GetTexLevelTarget.TEXTURE_2D, 0, GetTextureParameter.TEXTURE_WIDTH, size);
            width = size[0];
            gl.GetTexLevelParameter(GetTexLevelTarget.TEXTURE_2D, 0, GetTextureParameter.TEXTURE_HEIGHT, size);
            height = size[0];
            // Clone passes this flag on, so a copy of a mipmapped texture is rebuilt with mipmaps
            // too.
            mipmapGened = true;
        }

        /// <summary>
        /// Scales each non-power-of-two dimension down to the next lower power of two and leaves
        /// power-of-two dimensions alone. Example: for 300x256, log2 300 is about 8.23 with
        /// fraction 0.23, so the width becomes 2^8 = 256. log2 256 is exactly 8 with fraction 0, so
        /// the height stays, and GLU resamples into a new 256x256 buffer.
        /// </summary>
        private static void CheckSizeAndScale(ref byte[] texture, TexPixelFormat format, ref int width, ref int height, 
            int components, PixelType pixelType)
        {
            float fWidth = (float)Math.Log(width, 2);
            float fHeight = (float)Math.Log(height, 2);
            float fmWidth = fWidth - (int)fWidth;
            float fmHeight = fHeight - (int)fHeight;
            int newWidth = width;
            int newHeight = height;
            if (fmWidth > 0f || fmHeight > 0f)
            {
                if (fmWidth > 0f)
                    newWidth = (int)Math.Pow(2, (int)fWidth);
                if (fmHeight > 0f)
                    newHeight = (int)Math.Pow(2, (int)fHeight);

                // Sized for the target dimensions at components bytes per pixel; the ref
                // parameters change only after ScaleImage has filled it.
                byte[] newTexture = new byte[newWidth * newHeight * components];
                glu.ScaleImage(format, width, height, pixelType, texture, newWidth, newHeight, pixelType, newTexture);

                width = newWidth;
                height = newHeight;
                texture = newTexture;
            }
        }

		/// <summary>
		/// Returns RGBA bytes, four per pixel with no row padding, bottom row first. Rotate180FlipX
		/// amounts to a vertical flip, so the first row copied is the bitmap's bottom row, which GL
		/// takes as the first texture row. The second flip restores the caller's bitmap.
		/// </summary>
		public static byte[] ConvertBitmapToByteArrayRGBA(Bitmap bmp)
		{
			int width = bmp.Width;
			int height = bmp.Height;
			byte[] imageByteArray = new byte[width * height * 4];
			bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
			// Locking as 32bppArgb converts any source pixel format; at 4 bytes per pixel the
			// stride equals width*4, so the whole block can be copied in one call.
			BitmapData bmpdata = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly,
				System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			Marshal.Copy(bmpdata.Scan0, imageByteArray, 0, imageByteArray.Length); 
			bmp.UnlockBits(bmpdata);
			bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
			// 32bppArgb pixels lie in memory as B, G, R, A, so swapping bytes 0 and 2 of each
			// pixel gives R, G, B, A.
			SwapRedAndBlue(imageByteArray, 4);
			return imageByteArray;
		}

		/// <summary>画素ごとに赤と青を入れ替えます（BGR(A) と RGB(A) の変換）。</summary>
		private static void SwapRedAndBlue(byte[] pixels, int pixelBytes)
		{
			// Steps one pixel at a time, so the array length has to be a multiple of pixelBytes (4
			// for RGBA, 3 for RGB). Example with 3: B G R B G R becomes R G B R G B.
			for (int i = 0; i < pixels.Length; i += pixelBytes)
			{
				byte blue = pixels[i];
				pixels[i] = pixels[i + 2];
				pixels[i + 2] = blue;
			}
		}

        /// <summary>
        /// Reads level 0 back from the owning context into a new top-down Bitmap, 32bppArgb for
        /// RGBA or 24bppRgb for RGB; any other format throws before a GL call is made.
        /// </summary>
        public Bitmap ToBitmap()
        {
            if (format != TexPixelFormat.RGBA && format != TexPixelFormat.RGB)
                throw new Exception("テクスチャのFormatプロパティがRGBAまたはRGBではありません");

            IntPtr currentDC = wgl.GetCurrentDC();
            IntPtr currentRC = wgl.GetCurrentContext();
						
            // The texture's own context is made current only for the readback; the caller's
            // context is restored as soon as the pixels are in memory.
            wgl.MakeCurrent(hDC, hRC);
			
            // 画像データを取得する。RGBA は 4 バイト、RGB は 3 バイトずつ返る
            int pixelBytes = (format == TexPixelFormat.RGBA) ? 4 : 3;
            byte[] imageByteArray = new byte[width * height * pixelBytes];
            // Pack alignment 1 makes GetTexImage write rows without padding, matching the
            // width*height*pixelBytes buffer.
            gl.PixelStore(PixelStoreType.PACK_ALIGNMENT, 1);
            Bind();
            gl.GetTexImage(target, level, format, pixelType, imageByteArray);

            wgl.MakeCurrent(currentDC, currentRC);

            // Bitmapに変換する
            // データにはBGRでデータが入っている
            SwapRedAndBlue(imageByteArray, pixelBytes);

            // The swap above turned GL's R, G, B(, A) bytes into the B, G, R(, A) order used by
            // the locked Bitmap memory.
            Bitmap bmp = new Bitmap(width, height);
            BitmapData bmpdata = null;
            if (format == TexPixelFormat.RGBA)
            {
                bmpdata = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly,
                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }
            else if (format == TexPixelFormat.RGB)
            {
                bmpdata = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly,
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            }
            // ビットマップの行は 4 バイト境界に揃えられているので 1 行ずつ写す
            for (int y = 0; y < height; y++)
            {
                // Example: an RGB texture 5 pixels wide has 15-byte source rows but a 16-byte
                // Stride, so row y is read at y*15 and written at Scan0 plus y*16.
                Marshal.Copy(imageByteArray, y * width * pixelBytes, IntPtr.Add(bmpdata.Scan0, y * bmpdata.Stride), width * pixelBytes);
            }
            bmp.UnlockBits(bmpdata);
            // The vertical flip turns GL's bottom-up rows into the top-down order of a Bitmap.
            bmp.RotateFlip(RotateFlipType.Rotate180FlipX);

            return bmp;
        }

        /// <summary>テクスチャをビットマップのファイルとして保存します。</summary>
        public void SaveAsImageFile(string filePath, ImageFormat format)
        {
            // The temporary Bitmap is disposed after saving; format here is the image file format,
            // not the texture format.
            using (Bitmap bmp = ToBitmap())
            {
                bmp.Save(filePath, format);
            }
        }

        #region IDisposable, ICloneable メンバ

        /// <summary>
        /// Makes the owning context current to delete the texture name, then restores the caller's
        /// context. Any failure is swallowed, but the finally block still sets disposed, so later
        /// Bind calls throw.
        /// </summary>
        public virtual void Dispose()
        {
            if (id != null)
            {
                try
                {
                    IntPtr currentDC = wgl.GetCurrentDC();
                    IntPtr currentRC = wgl.GetCurrentContext();

                    wgl.MakeCurrent(hDC, hRC);
                    gl.DeleteTextures(1, id);
                    wgl.MakeCurrent(currentDC, currentRC);
                }
                catch
                {
                }
                finally
                {
                    this.disposed = true;
                }
            }
        }

        /// <summary>テクスチャから別のテクスチャを複製します。テクスチャオブジェクトの情報も同時に複製されます。</summary>
        public object Clone()
        {
            // Reads the pixels from the owning context and restores the caller's context before
            // building the copy. The new Texture2D therefore records and lives in whatever context
            // is current at the call, and throws if there is none.
            IntPtr currentDC = wgl.GetCurrentDC();
            IntPtr currentRC = wgl.GetCurrentContext();

            wgl.MakeCurrent(hDC, hRC);

            // Sized at components bytes per pixel for the stored width and height, which are the
            // sizes after any power-of-two scaling.
            byte[] imageByteArray = new byte[width * height * components];
            Bind();
            gl.GetTexImage(target, level, format, pixelType, imageByteArray);

            wgl.MakeCurrent(currentDC, currentRC);

            // The raw-bytes constructor uploads the data without flipping, so rows go back in the
            // same order GL returned them; mipmaps are rebuilt when the original had them.
            return new Texture2D(imageByteArray, this.components, width, height, border, format, name, mipmapGened);
        }

        #endregion
    }

    /// <summary>
    /// Holds one display list name together with the context it was created in. CallList, NewList
    /// and EndList work in the current context. ReGenList and Dispose make the recorded context
    /// current for deletion and then restore the caller's.
    /// </summary>
    public class DisplayList : IDisposable
    {
        private uint displayListNumber;
        public string name;
        public readonly IntPtr hRC;
        public readonly IntPtr hDC;
        private bool disposed;

        public uint DisplayListNumber { get { return this.displayListNumber; } }

        /// <summary>
        /// Wraps a list number made elsewhere; no GL call is made, but a current context is still
        /// required and recorded.
        /// </summary>
        public DisplayList(uint displayListNumber, string name)
        {
            hDC = wgl.GetCurrentDC();
            hRC = wgl.GetCurrentContext();
            if (hRC == IntPtr.Zero)
                throw new Exception("レンダリングコンテキストが有効ではありません。");

            this.displayListNumber = displayListNumber;
            this.name = name;
        }

        /// <summary>
        /// Compiles the model's drawing into a new list at once, in the current context.
        /// </summary>
        public DisplayList(IXLEZA.Model model)
        {
            hDC = wgl.GetCurrentDC();
            hRC = wgl.GetCurrentContext();
            if (hRC == IntPtr.Zero)
                throw new Exception("レンダリングコンテキストが有効ではありません。");

            this.displayListNumber = GenList(model);
            this.name = model.Name;
        }

        /// <summary>
        /// Reserves an empty list name; record into it with NewList and EndList.
        /// </summary>
        public DisplayList(string name)
        {
            hDC = wgl.GetCurrentDC();
            hRC = wgl.GetCurrentContext();
            if (hRC == IntPtr.Zero)
                throw new Exception("レンダリングコンテキストが有効ではありません。");

            this.displayListNumber = gl.GenLists(1);
            this.name = name;
        }

        /// <summary>
        /// COMPILE mode records the GL calls made by model.Draw without executing them, so nothing
        /// is drawn while the list is built.
        /// </summary>
        private static uint GenList(IXLEZA.Model model)
        {
            uint displayListNumber = gl.GenLists(1);
            gl.NewList(displayListNumber, ListMode.COMPILE);
            model.Draw();
            gl.EndList();

            return displayListNumber;
        }

        /// <summary>
        /// Records into this list in the current context without switching to the recorded one, so
        /// the right context must be current and EndList must close the recording.
        /// </summary>
        public void NewList(ListMode mode)
        {
            gl.NewList(this.displayListNumber, mode);
        }

        public void EndList()
        {
            gl.EndList();
        }

        /// <summary>
        /// Deletes the old list and compiles the model into a new name in the owning context, then
        /// restores the caller's context. Clearing disposed lets a disposed list be used again.
        /// </summary>
        public void ReGenList(IXLEZA.Model model)
        {
            IntPtr currentDC = wgl.GetCurrentDC();
            IntPtr currentRC = wgl.GetCurrentContext();

            wgl.MakeCurrent(this.hDC, this.hRC);

            gl.DeleteLists(this.displayListNumber, 1);

            this.displayListNumber = GenList(model);

            wgl.MakeCurrent(currentDC, currentRC);

            disposed = false;
        }

        /// <summary>
        /// Deletes the current list in the owning context and adopts the given number as it is,
        /// without compiling anything.
        /// </summary>
        public void ReGenList(uint displayListNumber)
        {
            IntPtr currentDC = wgl.GetCurrentDC();
            IntPtr currentRC = wgl.GetCurrentContext();

            wgl.MakeCurrent(this.hDC, this.hRC);

            gl.DeleteLists(this.displayListNumber, 1);
            this.displayListNumber = displayListNumber;

            wgl.MakeCurrent(currentDC, currentRC);

            disposed = false;
        }

        public void CallList()
        {
            // Refuses after Dispose until a ReGenList call revives the list.
            if (disposed)
                throw new Exception("ディスプレイリストが破棄されています。");
            gl.CallList(this.displayListNumber);
        }

        public override string ToString()
        {
            return this.name;
        }

        #region IDisposable メンバ

        public void Dispose()
        {
            try
            {
                // Set before any GL call, so CallList refuses the list even when the deletion
                // below fails and its exception is swallowed.
                disposed = true;
                IntPtr currentDC = wgl.GetCurrentDC();
                IntPtr currentRC = wgl.GetCurrentContext();

                wgl.MakeCurrent(this.hDC, this.hRC);

                gl.DeleteLists(this.displayListNumber, 1);

                wgl.MakeCurrent(currentDC, currentRC);
            }
            catch { }
        }

        #endregion
    }

    /// <summary>
    /// Mirrors one fixed-function GL light. Each property setter stores the value and sends it to
    /// GL at once, and ON enables the light and sends its position, so both act on whatever context
    /// is current.
    /// </summary>
    public class Light
    {
        public float[] position;
        /// <summary>
        /// Homogeneous position sent to GL: the LightType setter sets w to 0 for directional and 1
        /// for point and spot lights, and ON fills x, y and z.
        /// </summary>
        float[] glPos;
        public float[] direction;
        GL.LightName lightName;
        LightType lightType;
        float[] diffuse;
        float[] ambient;
        float[] specular;
        float spot_Exponent;
        /// <summary>
        /// 180 matches GL's default cutoff, meaning no spot cone; constant attenuation 1 with the
        /// other two at 0 means no falloff with distance.
        /// </summary>
        float spot_CutOff = 180;
        float constant_Attenuation = 1;
        float linear_Attenuation;
        float quadratic_Attenuation;

        public GL.LightName LightNum { get { return this.lightName; } }
        public LightType LightType
        {
            get { return lightType; }
            set
            {
                // Only w of glPos changes here and nothing is sent to GL; position and direction
                // reach GL the next time ON is called.
                lightType = value;
                switch (value)
                {
                    case LightType.DirectionalLight:
                        glPos[3] = 0;
                        break;

                    case LightType.LightPoint:
                        glPos[3] = 1;
                        break;

                    case LightType.SpotLight:
                        glPos[3] = 1;
                        break;
                }
            }
        }
        public float[] Diffuse
        {
            get { return diffuse; }
            set
            {
                // Keeps the caller's array by reference, so SetDiffuse later writes into that same
                // array.
                diffuse = value;
                gl.Light(lightName, LightParameter.DIFFUSE, diffuse);
            }
        }
        public float[] Ambient
        {
            get { return ambient; }
            set
            {
                ambient = value;
                gl.Light(lightName, LightParameter.AMBIENT, ambient);
            }
        }
        public float[] Specular
        {
            get { return specular; }
            set
            {
                specular = value;
                gl.Light(lightName, LightParameter.SPECULAR, specular);
            }
        }
        public float SpotExponent
        {
            get { return spot_Exponent; }
            set
            {
                spot_Exponent = value;
                gl.Light(lightName, LightParameter.SPOT_EXPONENT, spot_Exponent);
            }
        }
        public float SpotCutOff
        {
            get { return spot_CutOff; }
            set
            {
                spot_CutOff = value;
                gl.Light(lightName, LightParameter.SPOT_CUTOFF, spot_CutOff);
            }
        }
        public float ConstantAttenuation
        {
            get { return constant_Attenuation; }
            set
            {
                constant_Attenuation = value;
                gl.Light(lightName, LightParameter.CONSTANT_ATTENUATION, constant_Attenuation);
            }
        }
        public float LinearAttenuation
        {
            get { return linear_Attenuation; }
            set
            {
                linear_Attenuation = value;
                gl.Light(lightName, LightParameter.LINEAR_ATTENUATION, linear_Attenuation);
            }
        }
        public float QuadraticAttenuation
        {
            get { return quadratic_Attenuation; }
            set
            {
                quadratic_Attenuation = value;
                gl.Light(lightName, LightParameter.QUADRATIC_ATTENUATION, quadratic_Attenuation);
            }
        }

        /// <summary>
        /// glPos must exist before LightType is assigned because the setter writes glPos[3]. The
        /// colour setters send their values to this light in the current context right away, and
        /// Specular gives the single-value SetAmbient and SetDiffuse a colour to scale.
        /// </summary>
        public Light(GL.LightName lightName, LightType type, float x, float y, float z, float dx, float dy, float dz)
        {
            this.lightName = lightName;
            position = new float[] { x, y, z };
            // w starts at 0 and is corrected by the LightType setter two lines below.
            glPos = new float[] { position[0], position[1], position[2], 0 };
            direction = new float[] { dx, dy, dz };
            this.LightType = type;

            Specular = new float[] { 1, 1, 1, 1 };
            Diffuse = new float[] { 0.7f, 0.7f, 0.7f, 1 };
            Ambient = new float[] { 0.2f, 0.2f, 0.2f, 1 };
        }

        public void SetAmbient(float r, float g, float b, float a)
        {
            this.ambient[0] = r;
            this.ambient[1] = g;
            this.ambient[2] = b;
            this.ambient[3] = a;
            gl.Light(lightName, LightParameter.AMBIENT, ambient);
        }

        /// <summary>
        /// Derives ambient from the specular colour. Example: specular {1, 1, 1, 1} with 0.2 gives
        /// {0.2, 0.2, 0.2, 1}; alpha is copied, not scaled.
        /// </summary>
        public void SetAmbient(float ambient)
        {
            this.ambient[0] = this.specular[0] * ambient;
            this.ambient[1] = this.specular[1] * ambient;
            this.ambient[2] = this.specular[2] * ambient;
            this.ambient[3] = this.specular[3];
            gl.Light(lightName, LightParameter.AMBIENT, this.ambient);
        }

        public void SetDiffuse(float r, float g, float b, float a)
        {
            this.diffuse[0] = r;
            this.diffuse[1] = g;
            this.diffuse[2] = b;
            this.diffuse[3] = a;
            gl.Light(lightName, LightParameter.DIFFUSE, diffuse);
        }

        /// <summary>
        /// Same scheme for diffuse: specular {1, 0.5, 0, 1} with 0.5 gives {0.5, 0.25, 0, 1}.
        /// </summary>
        public void SetDiffuse(float diffuse)
        {
            this.diffuse[0] = this.specular[0] * diffuse;
            this.diffuse[1] = this.specular[1] * diffuse;
            this.diffuse[2] = this.specular[2] * diffuse;
            this.diffuse[3] = this.specular[3];
            gl.Light(lightName, LightParameter.DIFFUSE, this.diffuse);
        }

        public void SetSpecular(float r, float g, float b, float a)
        {
            this.specular[0] = r;
            this.specular[1] = g;
            this.specular[2] = b;
            this.specular[3] = a;
            gl.Light(lightName, LightParameter.SPECULAR, specular);
        }

        /// <summary>
        /// GL transforms a light position by the modelview matrix current when it is sent, so ON
        /// should follow the view transform for the light to stay put in the scene. The cast reuses
        /// the LightName value as the capability to enable.
        /// </summary>
        public void ON()
        {
            gl.Enable((EnableCapability)lightName);
            switch (lightType)
            {
                case LightType.DirectionalLight:
                    // A directional light's position vector points toward the light, so the travel
                    // direction is negated. Example: direction (0, -1, 0) sends (0, 1, 0, 0),
                    // light coming from above.
                    glPos[0] = -direction[0];
                    glPos[1] = -direction[1];
                    glPos[2] = -direction[2];
                    gl.Light(lightName, LightParameter.POSITION, glPos);
                    break;

                case LightType.LightPoint:
                    glPos[0] = position[0];
                    glPos[1] = position[1];
                    glPos[2] = position[2];
                    gl.Light(lightName, LightParameter.POSITION, glPos);
                    break;
                case LightType.SpotLight:
                    glPos[0] = position[0];
                    glPos[1] = position[1];
                    glPos[2] = position[2];
                    gl.Light(lightName, LightParameter.POSITION, glPos);
                    // The spot direction is sent as given, not negated.
                    gl.Light(lightName, LightParameter.SPOT_DIRECTION, direction);
                    break;
            }
        }

        public void OFF()
        {
            gl.Disable((EnableCapability)lightName);
        }

        /// <summary>
        /// Maps LIGHT0 through LIGHT7 to 0 through 7 and any other value to -1.
        /// </summary>
        public static int LightNameToInt(LightName lightName)
        {
            int l = 0;
            switch (lightName)
            {
                case LightName.LIGHT0: l = 0; break;
                case LightName.LIGHT1: l = 1; break;
                case LightName.LIGHT2: l = 2; break;
                case LightName.LIGHT3: l = 3; break;
                case LightName.LIGHT4: l = 4; break;
                case LightName.LIGHT5: l = 5; break;
                case LightName.LIGHT6: l = 6; break;
                case LightName.LIGHT7: l = 7; break;
                default:
                    l = -1; break;
            }
            return l;
        }

        public override string ToString()
        {
            return lightName.ToString();
        }
    }

    /// <summary>位置、スケール、回転を保持するクラス</summary>
    public class Position : ICloneable
    {
        /// <summary>座標[x, y, z]</summary>
        public float[] positionWorld = new float[3];
        /// <summary>回転を表す行列</summary>
        public float[] rotationMatrixWorld = Matrix.IdentityMatrix;
        /// <summary>回転中心</summary>
        public float[] rotationOriginWorld = new float[3];
        /// <summary>局所座標[x, y, z]</summary>
        public float[] positionLocal = new float[3];
        /// <summary>回転を表す行列</summary>
        public float[] rotationMatrixLocal = Matrix.IdentityMatrix;
        /// <summary>回転中心</summary>
        public float[] rotationOriginLocal = new float[3];
        /// <summary>スケール[x, y, z]</summary>
        public float[] scale = new float[] { 1, 1, 1 };

        /// <summary>位置情報クラスの新しいインスタンスを初期化します。</summary>
        public Position()
        {
        }

        /// <summary>位置情報クラスの新しいインスタンスを初期化します。</summary>
        /// <param name="positionWorld">ワールド座標を格納するベクトル[x, y, z]</param>
        public Position(float[] positionWorld)
        {
            // The array is stored by reference, not copied, so later changes through either
            // reference are shared.
            if (positionWorld.Length != 3)
                throw new ArgumentException("Lenthが3ではありません。", "positionWorld");
            this.positionWorld = positionWorld;
        }

        /// <summary>位置情報クラスの新しいインスタンスを初期化します。</summary>
        /// <param name="positionWorld">ワールド座標を格納するベクトル[x, y, z]</param>
        /// <param name="positionLocal">ローカル座標を格納するベクトル[x, y, z]</param>
        public Position(float[] positionWorld, float[] positionLocal)
        {
            if (positionWorld.Length != 3)
                throw new ArgumentException("Lenthが3ではありません。", "positionWorld");
            if (positionLocal.Length != 3)
                throw new ArgumentException("Lenthが3ではありません。", "positionLocal");
            this.positionWorld = positionWorld;
            this.positionLocal = positionLocal;
        }

        /// <summary>現在の行列に位置情報を作用させます。</summary>
        public virtual void ApplyPosition()
        {
            // GL multiplies each call onto the right of the current matrix, so a vertex is scaled
            // first, then rotated locally, moved locally, rotated in the world and finally moved
            // to positionWorld.
            gl.Translate(positionWorld[0], positionWorld[1], positionWorld[2]); // ワールド座標へ移動
            gl.MultMatrix(rotationMatrixWorld); // モデルのワールド座標における回転
            gl.Translate(positionLocal[0], positionLocal[1], positionLocal[2]); // ローカル座標へ移動（ビルボードなどに）
            gl.MultMatrix(rotationMatrixLocal); // モデル自身の中心を軸にした回転
            gl.Scale(scale[0], scale[1], scale[2]); // マトリックスのスケーリング
        }

        public float[] GetTransformMatrix()
        {
            // Builds the same five factors as ApplyPosition, in the same order, through the Matrix
            // helpers, starting from a new translation matrix for positionWorld.
            float[] transformMatrix = Matrix.GetTranslationMatrix(positionWorld);
            Matrix.Multiply(transformMatrix, rotationMatrixWorld);
            Matrix.Multiply(transformMatrix, Matrix.GetTranslationMatrix(positionLocal));
            Matrix.Multiply(transformMatrix, rotationMatrixLocal);
            Matrix.Multiply(transformMatrix, Matrix.GetScalingMatrix(scale));
            return transformMatrix;
        }

        /// <summary>
        /// Applies the five steps to a copy of vertex in the order written, world translation first
        /// and scale last; the vertex passed in stays untouched.
        /// </summary>
        public float[] GetTransformed(float[] vertex)
        {
            float[] result;
            result = Vector.GetTranslated(vertex, positionWorld);
            Matrix.TransformVector(result, rotationMatrixWorld);
            Vector.Translate(result, positionLocal);
            Matrix.TransformVector(result, rotationMatrixLocal);
            Vector.Scale(result, scale);
            return result;
        }

        /// <summary>
        /// Same steps as GetTransformed, but written into vertex in place.
        /// </summary>
        public void Transform(float[] vertex)
        {
            Vector.Translate(vertex, positionWorld);
            Matrix.TransformVector(vertex, rotationMatrixWorld);
            Vector.Translate(vertex, positionLocal);
            Matrix.TransformVector(vertex, rotationMatrixLocal);
            Vector.Scale(vertex, scale);
        }

        #region Translation

        /// <summary>ワールド座標を設定します。</summary>
        public virtual void TranslateOnWorld(float x, float y, float z)
        {
            Vector.Translate(positionWorld, x, y, z);
        }

        /// <summary>ワールド座標を設定します。</summary>
        public virtual void TranslateOnWorld(float[] t)
        {
            // Only the first three elements of t are read, so it needs at least three.
            Vector.Translate(positionWorld, t[0], t[1], t[2]);
        }

        /// <summary>ローカル座標を設定します。</summary>
        public virtual void TranslateOnLocal(float x, float y, float z)
        {
            Vector.Translate(positionLocal, x, y, z);
        }

        /// <summary>ローカル座標を設定します。</summary>
        public virtual void TranslateOnLocal(float[] t)
        {
            Vector.Translate(positionLocal, t[0], t[1], t[2]);
        }

        /// <summary>以前の設定に関係なく、ワールド座標を指定します。</summary>
        public virtual void TranslateAtWorld(float x, float y, float z)
        {
            // Overwrites the elements in place, so code holding this array by reference sees the
            // new values.
            positionWorld[0] = x;
            positionWorld[1] = y;
            positionWorld[2] = z;
        }

        /// <summary>以前の設定に関係なく、ワールド座標を指定します。</summary>
        public virtual void TranslateAtWorld(float[] t)
        {
            positionWorld[0] = t[0];
            positionWorld[1] = t[1];
            positionWorld[2] = t[2];
        }

        /// <summary>以前の設定に関係なく、ローカル座標を指定します。</summary>
        public virtual void TranslateAtLocal(float x, float y, float z)
        {
            positionLocal[0] = x;
            positionLocal[1] = y;
            positionLocal[2] = z;
        }

        /// <summary>以前の設定に関係なく、ローカル座標を指定します。</summary>
        public virtual void TranslateAtLocal(float[] t)
        {
            positionLocal[0] = t[0];
            positionLocal[1] = t[1];
            positionLocal[2] = t[2];
        }
        #endregion

        #region Rotation

        /// <summary>ローカル座標に影響を及ぼす回転を行います。</summary>
        /// <param name="degree">回転の大きさ</param>
        /// <param name="x">回転軸</param>
        /// <param name="y">回転軸</param>
        /// <param name="z">回転軸</param>
        public virtual void RotateOnLocal(float degree, float x, float y, float z)
        {
            // Moving to the rotation origin, rotating and moving back makes the rotation pivot
            // about rotationOriginLocal rather than the local origin; the matrix is changed in
            // place.
            Matrix.Translate(rotationMatrixLocal, rotationOriginLocal[0], rotationOriginLocal[1], rotationOriginLocal[2]);
            Matrix.Rotate(rotationMatrixLocal, degree, x, y, z);
            Matrix.Translate(rotationMatrixLocal, -rotationOriginLocal[0], -rotationOriginLocal[1], -rotationOriginLocal[2]);
        }

        /// <summary>ワールド座標に影響を及ぼす回転を行います。</summary>
        /// <param name="degree">回転の大きさ</param>
        /// <param name="x">回転軸</param>
        /// <param name="y">回転軸</param>
        /// <param name="z">回転軸</param>
        public virtual void RotateOnWorld(float degree, float x, float y, float z)
        {
            // The pivot rotation is built in a fresh matrix and combined with the existing world
            // rotation. The result is copied back into the same array, so references to
            // rotationMatrixWorld stay valid.
            float[] m = Matrix.IdentityMatrix;
            Matrix.Translate(m, rotationOriginWorld[0], rotationOriginWorld[1], rotationOriginWorld[2]);
            Matrix.Rotate(m, degree, x, y, z);
            Matrix.Translate(m, -rotationOriginWorld[0], -rotationOriginWorld[1], -rotationOriginWorld[2]);
            Matrix.Multiply(m, rotationMatrixWorld);
            m.CopyTo(rotationMatrixWorld, 0);
        }
        #endregion

        #region ICloneable メンバ

        public object Clone()
        {
            // Every array is cloned, so the copy shares no state with this instance.
            Position newInstance = new Position();
            newInstance.positionLocal = (float[])this.positionLocal.Clone();
            newInstance.positionWorld = (float[])this.positionWorld.Clone();
            newInstance.rotationOriginLocal = (float[])this.rotationOriginLocal.Clone();
            newInstance.rotationMatrixLocal = (float[])this.rotationMatrixLocal.Clone();
            newInstance.rotationMatrixWorld = (float[])this.rotationMatrixWorld.Clone();
            newInstance.rotationOriginWorld = (float[])this.rotationOriginWorld.Clone();
            newInstance.scale = (float[])this.scale.Clone();
            return newInstance;
        }

        #endregion
    }


}
