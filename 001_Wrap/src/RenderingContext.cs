using System;
using System.Windows.Forms;
using WGL;

namespace GLSharp
{
    /// <summary>
    /// <para> このクラスは OpenGL のレンダリング コンテキストを作成するためのコンストラクタを提供します。
    /// またこのクラスは OpenGL のレンダリング コンテキストを破棄するメソッドも提供します。</para>  
    /// （注意：ピクセルフォーマットの指定は、OpenGL が使用できるように指定する必要があります。）
    /// </summary>
    public class RenderingContext : IDisposable
    {
        /// <summary>
        /// レンダリング コンテキストのディバイス コンテキストです。
        /// </summary>
        private IntPtr hdc;

        /// <summary>
        /// レンダリング コンテキストのハンドルです。
        /// </summary>
        private IntPtr hrc;

        /// <summary>
        /// 廃棄されたかどうかのフラグを保持します。
        /// </summary>
        private bool disposed;

        /// <summary>
        /// このレンダリング コンテキストのピクセルフォーマットです。（読み込み専用のプロパティです。）
        /// </summary>
        public readonly PixelFormatDescriptor pfd;

        /// <summary>
        /// 最後に MakeCurrent が呼び出されたレンダリング コンテキストを保持します。
        /// </summary>
        private static RenderingContext currentContext=null;

        /// <summary>
        /// このレンダリング コンテキストのディバイス コンテキストを取得します。（読み込み専用プロパティです。）
        /// </summary>
        public IntPtr HDC
        {
            get { return hdc; }
        }

        /// <summary>
        /// このレンダリングコンテキストのハンドルを取得します。（読み込み専用プロパティです。）
        /// </summary>
        public IntPtr HRC
        {
            get { return hrc; }
        }

        /// <summary>
        /// このレンダリング コンテキストを現在のレンダリング コンテキストとして選択します。
        /// </summary>
        public void MakeCurrent()
        {
            // currentContext is one static field, not per thread. CurrentContext therefore reports
            // the last MakeCurrent made from any thread on any instance.
            WGL.wgl.MakeCurrent(hdc, hrc);
            currentContext = this;
        }

        /// <summary>
        /// レンダリング コンテキストに関連付けれられたウィンドウの表示する内容を更新します。
        /// </summary>
        public void SwapBuffers()
        {
            WGL.wgl.SwapBuffers(hdc);
        }

        /// <summary>
        /// レンダリング コンテキストを破棄し、使用しているすべてのリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // A second Dispose returns at once. After the first, HDC and HRC read IntPtr.Zero.
            if (disposed)
            {
                return;
            }
            try
            {
                if (hrc != IntPtr.Zero)
                {
                    WGL.wgl.DeleteContext(hrc);
                }
                hrc = IntPtr.Zero;
                hdc = IntPtr.Zero;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs even when DeleteContext throws, so the instance is still marked disposed
                // and never stays registered as the current context.
                this.disposed = true;
                if (currentContext == this)
                {
                    currentContext = null;
                }
            }
        }

        /// <summary>
        /// コピー元のレンダリング コンテキストから、コピー先のレンダリング コンテキストへ指定した状態のグループをコピーします。
        /// </summary>
        /// <param name="destinationContext">コピー先のレンダリング コンテキストを指定します。</param>
        /// <param name="mask">コピーする状態のグループをマスクで指定します。マスクは GL.AttribMask で指定する状態グループ名を or ( | ) で指定できます。</param>
        public void CopyContext(RenderingContext destinationContext, GL.AttribMask mask)
        {
            // A null destination throws NullReferenceException before the WGL call. A false result
            // becomes an exception.
            if (!WGL.wgl.CopyContext(this.hrc, destinationContext.hrc, mask))
            {
                throw new Exception("CopyContext failed.");
            }
        }

        /// <summary>
        /// 指定した 2 つのレンダリング コンテキスト間の表示リスト、テクスチャ オブジェクト、テクスチャ オブジェクトが保持するテクスチャ データを共有します。
        /// </summary>
        /// <param name="context">共有する相手のレンダリング コンテキストを指定します。</param>
        public void ShareLists(RenderingContext context)
        {
            // A null context throws NullReferenceException, and a false result from WGL throws.
            if (!WGL.wgl.ShareLists(this.hrc, context.hrc))
            {
                throw new Exception("ShareLists faild.");
            }
        }

        /// <summary>
        /// 指定されたコントロールに対してレンダリング コンテキストを構築するコンストラクタです。
        /// </summary>
        /// <param name="control">レンダリングで描画する WindowsForms 上のコントロールを指定します。</param>
        /// <param name="pfd">レンダリング コンテキストのピクセルフォーマットを指定します。</param>
        public RenderingContext(Control control, PixelFormatDescriptor pfd)
        {
            this.disposed = false;
            // Reading Handle creates the window handle if the control has none yet.
            IntPtr desHwnd = control.Handle;
            this.hdc = WGL.wgl.GetDC(desHwnd);
            WGL.wgl.SwapBuffers(this.hdc);
            this.pfd = pfd;
            // ピクセルフォーマットを取得します。ChoosePixelFormat が失敗して 0 が返されたときは例外を発生させます。
            int pixelFormat = WGL.wgl.ChoosePixelFormat(hdc, pfd);
            if (pixelFormat == 0)
            {
                throw new Exception("ChoosePixelFormat failed.");
            }
            // ピクセルフォーマットを設定します。
            WGL.wgl.SetPixelFormat(hdc, pixelFormat, pfd);
            // レンダリングコンテキストを作成します。
            hrc = WGL.wgl.CreateContext(hdc);
            if (hrc == IntPtr.Zero)
            {
                throw new Exception("CreateContext failed.");
            }
            // The new context is made current, so GL calls right after construction go to it and
            // CurrentContext returns this instance.
            this.MakeCurrent();
        }

        /// <summary>
        ///  指定されたコントロールのレンダリングコンテキストを、既定のピクセルフォーマットで作成します。
        /// </summary>
        /// <param name="control">レンダリング コンテキストを作成する対象のコントロールを指定します。</param>
        public RenderingContext(Control control)
        {
            this.disposed = false;
            IntPtr desHwnd = control.Handle;
            this.hdc = WGL.wgl.GetDC(desHwnd);
            WGL.wgl.SwapBuffers(this.hdc);
            // Follows the same steps as the other constructor, using a default
            // PixelFormatDescriptor. The pixel format must be set on hdc before CreateContext, so
            // these steps keep their order.
            this.pfd = new PixelFormatDescriptor();
            int pixelFormat = WGL.wgl.ChoosePixelFormat(hdc, pfd);
            if (pixelFormat == 0)
            {
                throw new Exception("ChoosePixelFormat failed.");
            }
            WGL.wgl.SetPixelFormat(hdc, pixelFormat, pfd);
            this.hrc = WGL.wgl.CreateContext(hdc);
            if (hrc == IntPtr.Zero)
            {
                throw new Exception("CreateContext failed.");
            }
            this.MakeCurrent();
        }

        /// <summary>
        /// 最後にレンダリングコンテキストに対して MakeCurrent メソッドが呼び出されたインスタンスを返します。
        /// </summary>
        /// <returns>MakeCurrent メソッドが最後に呼び出されたインスタンスを返します。</returns>
        public static RenderingContext CurrentContext
        {
            get
            {
               return currentContext;
            }
        }
    }
}
