using System;
using System.Runtime.InteropServices;
using System.Security;

namespace WGL
{
    #region wgl

    /// <summary>
    /// Contains static Win32 P/Invoke methods required to work with OpenGL.
    /// </summary>
    /// <remarks>
    /// All methods in this class are equivalent to their native Win32 (GDI)
    /// counterparts. Please check the MSDN documentation for each of the 
    /// three libraries below for more information:
    ///   - user32.dll
    ///   - gdi32.dll
    ///   - opengl32.dll
    /// </remarks>
    public static class wgl
    {
        /// <summary>
        /// OpenGL32 (GL core) dll. Contains OpenGL functions that are independent
        /// of the window system.
        /// </summary>
        public const string GL_DLL = "opengl32";

        /// <summary>
        /// User32 (Windows UI services) dll.
        /// </summary>
        [DllImport("user32", SetLastError = false)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GetDC(IntPtr hwnd);


        /// <summary>
        /// Kernel 32 library. Contains Win32 methods to manage dlls. 
        /// Required to load a dll manually, keeping a handle to it and
        /// finding methods at run-time.
        /// </summary>
        [DllImport("Kernel32")]
        public static extern IntPtr LoadLibrary(string funcname);

        /// <summary>
        /// Free the previously loaded dll from memory. 
        /// <seealso cref="LoadLibrary"/>
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern int FreeLibrary(IntPtr handle);

        /// <summary>
        /// Gdi32 dll. Contains methods that operate on the Windows graphics device interface (GDI).
        /// </summary>
        [DllImport("gdi32")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int ChoosePixelFormat(IntPtr hdc, PixelFormatDescriptor p_pfd);

        /// <summary>
        /// Sets the pixel format.
        /// </summary>
        [DllImport("gdi32"), SuppressUnmanagedCodeSecurity]
        public static extern uint SetPixelFormat(IntPtr hdc, int iPixelFormat, PixelFormatDescriptor p_pfd);
        
        /// <summary>
        /// Returns the object that was selected into hdc before. Select it back before deleting the
        /// object that replaced it, because a selected object must not be deleted.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObj);

        /// <summary>
        /// Deletes a GDI object, such as the font that System.Drawing.Font.ToHfont() made, once it is no longer selected.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
        
        /// <summary>
        /// Retrieves the outline or bitmap for a character in the TrueType font that is selected into the specified device context. *UNICODE*
        /// </summary>
        /// <param name="hdc">A device context to the font.</param>
        /// <param name="uChar">The character to be quered.</param>
        /// <param name="format">The format of the data to be returned.</param>
        /// <param name="lpgm">Pointer to a Glyphmetrics structure that receives positioning information for the character. 
        /// This parameter must not equal NULL. 
        /// If the uFormat parameter is GGO_BITMAP, GGO_GRAY2_BITMAP, GGO_GRAY4_BITMAP, or GGO_GRAY8_BITMAP, 
        /// the gmptGlyphOrigin member of the Glyphmetrics structure contains the offset from the origin of the cell to 
        /// the origin of the glyph bitmap, and the gmBlackBoxX and gmBlackBoxY members contain the dimensions of the glyph bitmap.</param>
        /// <param name="cbBuffer">The size of the buffer in which to return the glyph bitmap. If this parameter is zero, 
        /// the return value is the size of the buffer required to store the glyph bitmap. 
        /// If this parameter is zero and the uFormat parameter is GGO_NATIVE or GGO_METRICS, GDI does not copy the bitmap to a buffer and the 
        /// function returns zero. This parameter is ignored if the uFormat parameter is either GGO_METRICS or GGO_NATIVE.</param>
        /// <param name="lpvBuffer">A pointer to the buffer in which the function copies the glyph bitmap if the cbBuffer parameter is not zero. 
        /// This parameter is ignored if the uFormat parameter is either GGO_METRICS or GGO_NATIVE.</param>
        /// <param name="lpmat2">Pointer to a Mat2 (2x2 transform) structure for the character. 
        /// This parameter must not be NULL.</param>
        /// <returns>If the function succeeds, the return value is greater than zero.</returns>
        [DllImport("gdi32.dll", EntryPoint = "GetGlyphOutlineW")]
        public static extern uint GetGlyphOutline(IntPtr hdc, uint uChar, GetGlyphOutlineFormat format, out Glyphmetrics lpgm, uint cbBuffer, IntPtr lpvBuffer, ref MAT2 lpmat2);

        /// <summary>
        /// width needs at least lastChar - firstChar + 1 entries; 'A' through 'Z' needs 26. Widths
        /// are in logical units of the font selected into hdc.
        /// </summary>
        [DllImport("gdi32.dll", CharSet=CharSet.Unicode)]
        public static extern bool GetCharWidth32(IntPtr hdc, Char firstChar, Char lastChar, [Out] Int32[] width);

        /// <summary>
        /// wgl Context dll; wraps OpenGL context creation/destruction on win32.
        /// </summary>
        /// <remarks>
        /// In order to draw anything with OpenGL we must create an OpenGL context, 
        /// which manages OpenGL state. As with OpenGL itself, Windows offers no 
        /// built-in functionality to manage OpenGL contexts - so contexts must 
        /// be managed manually.
        /// </remarks>
        [DllImport(GL_DLL, EntryPoint = "wglCreateContext")]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr CreateContext(IntPtr hdc);
        /// <summary>
        /// The context becomes current only for the calling thread. Passing IntPtr.Zero as hrc
        /// releases it. Returns nonzero on success.
        /// </summary>
        [DllImport(GL_DLL, EntryPoint = "wglMakeCurrent")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int MakeCurrent(IntPtr hdc, IntPtr hrc);
        /// <summary>
        /// A context that is current on another thread cannot be deleted, so release it on that
        /// thread first.
        /// </summary>
        [DllImport(GL_DLL, EntryPoint = "wglDeleteContext")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int DeleteContext(IntPtr hrc);
        [DllImport(GL_DLL, EntryPoint = "wglSwapBuffers")]
        [SuppressUnmanagedCodeSecurity]
        public static extern uint SwapBuffers(IntPtr hdc);

        /// <summary>
        /// Call this before hrc2 creates any display lists, and only for contexts with compatible
        /// pixel formats.
        /// </summary>
        [DllImport(GL_DLL, EntryPoint = "wglShareLists")]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool ShareLists(IntPtr hrc1, IntPtr hrc2);
        /// <summary>
        /// Only the attribute groups set in mask are copied.
        /// </summary>
        [DllImport(GL_DLL, EntryPoint = "wglCopyContext")]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool CopyContext(IntPtr hrcSource, IntPtr hglrcDestination, GL.AttribMask mask);
        
        [DllImport(GL_DLL, EntryPoint = "wglGetCurrentDC")]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GetCurrentDC();
        [DllImport(GL_DLL, EntryPoint = "wglGetCurrentContext")]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GetCurrentContext();
        
        /// <summary>
        /// The name is marshalled as ANSI. This needs a current context, and the pointer is only
        /// valid with contexts of the same pixel format. Functions exported directly by opengl32
        /// are usually not returned here.
        /// </summary>
        [DllImport(GL_DLL, EntryPoint = "wglGetProcAddress", CharSet = CharSet.Ansi)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GetProcAddress(string funcname);

        /// <summary>
        /// Builds count display lists from listbase for glyphs start to start + count - 1 of the
        /// font selected into hdc. With start 32 and count 96, character c is drawn by list
        /// listbase + (c - 32), for c from 32 to 127.
        /// </summary>
        [DllImport(GL_DLL, EntryPoint = "wglUseFontBitmaps", CharSet=CharSet.Unicode)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool UseFontBitmaps(IntPtr hdc, int start, int count, uint listbase);
        
        /// <summary>
        /// glyphMetrics gets one entry per glyph, so it needs count elements, or null. Outlines are
        /// extruded along negative z, and a deviation of 0 means one design unit of the font.
        /// </summary>
        [DllImport(GL_DLL, EntryPoint = "wglUseFontOutlines", CharSet=CharSet.Unicode)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool UseFontOutlines(IntPtr hdc, int first, int count, uint listBase, float deviation, float extrusion, OutlineFontFormat format, GlyphMetricsFloat[] glyphMetrics);

        /// <summary>
        /// Overload for count 1, where the metrics fit in a single struct.
        /// </summary>
        [DllImport(GL_DLL, EntryPoint = "wglUseFontOutlines", CharSet=CharSet.Unicode)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool UseFontOutlines(IntPtr hdc, int first, int count, uint listBase, float deviation, float extrusion, OutlineFontFormat format, ref GlyphMetricsFloat glyphMetrics);
    }

    #endregion
}
