/*
 * Lets C# code call the fixed-function OpenGL functions exported by opengl32 as static methods of
 * gl. Most members are extern imports that pass their arguments straight to the native function.
 * Several overloads share one native entry point and differ only in the managed array or enum type
 * they accept. The array-pointer setters that take managed arrays pin those arrays through Pin and
 * keep each GCHandle in a static field, because the driver reads that memory at later draw calls.
 * Parameter properties wrap the Get queries and allocate a new result array on each read, and the
 * Commands region adds overloads that unpack arrays or convert enums and colors before calling the
 * imports. Every call acts on whatever GL context is current on the calling thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace GL
{
	/// <summary>
	/// Static, so the pinned handles below belong to the whole process and are shared by every
	/// caller and thread. Two callers that set the vertex pointer with managed arrays replace each
	/// other's pin, as well as each other's GL pointer.
	/// </summary>
	public static class gl
	{
		/// <summary>
		/// Library name without an extension. The runtime resolves it to the platform's library
		/// file the first time any import is called, so a missing library is reported as
		/// DllNotFoundException at that first call rather than when the class loads.
		/// </summary>
		public const string GL_DLL = "opengl32";

		/// <summary>
		/// Arrays handed to the array pointers and the feedback and selection buffers. The driver reads or writes them later,
		/// when it draws, so each stays pinned until the next one replaces it.
		/// </summary>
		private static GCHandle colorArray, edgeFlagArray, indexArray, interleavedArray, normalArray, texCoordArray, vertexArray,
			feedbackBuffer, selectBuffer;

		/// <summary>
		/// Frees the handle left in the given field by the previous call before pinning the new
		/// array, so at most one array per field is pinned at a time. The returned address stays
		/// valid until the same field is pinned again. Each caller passes that address to GL
		/// straight away, which replaces the driver's old pointer before any later draw could read
		/// the old array that is now unpinned.
		/// </summary>
		private static IntPtr Pin(ref GCHandle handle, Array array)
		{
			// A field that has never been used holds a default handle whose IsAllocated is false,
			// so the first call skips Free. Calling Free on an unallocated handle would throw
			// InvalidOperationException.
			if (handle.IsAllocated)
				handle.Free();
			// A Pinned handle stops the garbage collector from moving the array. An ordinary
			// P/Invoke call pins an array argument only for the length of that call, which is not
			// long enough for a pointer that GL keeps.
			handle = GCHandle.Alloc(array, GCHandleType.Pinned);
			// AddrOfPinnedObject returns the address of the first element, not of the array
			// header, and GL expects that address as the base of the array.
			return handle.AddrOfPinnedObject();
		}

		#region Imports

		/// <summary>
		/// SuppressUnmanagedCodeSecurity removes the code-access-security stack walk that would
		/// otherwise run on every transition into native code. This applies to every import here,
		/// including the per-vertex calls that are made many times for each primitive.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glAccum")]
		public static extern void Accum(AccumOp op, float valuex);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glAlphaFunc")]
		public static extern void AlphaFunc(AlphaFunctionFlags func, float refx);

		/// <summary>
		/// n comes from the caller and is not taken from either array, so textures and residences
		/// must each hold at least n elements. The returned byte is nonzero when every listed
		/// texture is resident, and in that case GL leaves residences unwritten.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glAreTexturesResident")]
		public static extern byte AreTexturesResident(int n, uint[] textures, byte[] residences);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glArrayElement")]
		public static extern void ArrayElement(int i);

		/// <summary>
		/// Opens a primitive that End closes. Between the two calls GL accepts only vertex-level
		/// commands such as Vertex, Color, Normal, TexCoord, EvalCoord and CallList. A state query
		/// or GetError made inside the pair is itself reported as an invalid-operation error.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glBegin")]
		public static extern void Begin(BeginMode mode);

		/// <summary>
		/// The three BindTexture overloads all reach glBindTexture. Their enum types only narrow
		/// which target constants compile, and the native function receives the numeric value.
		/// Texture name 0 binds the default texture of that target.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glBindTexture")]
		public static extern void BindTexture(TexTarget target, uint texture);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glBindTexture")]
		public static extern void BindTexture(Tex1DTarget target, uint texture);

        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glBindTexture")]
		public static extern void BindTexture(Tex2DTarget target, uint texture);

		/// <summary>
		/// GL draws the bitmap at the current raster position and then moves that position by xmove
		/// and ymove. The bitmap is read one bit per pixel, with each row padded according to the
		/// unpack alignment.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glBitmap")]
		public static extern void Bitmap(int width, int height, float xorig, float yorig, float xmove, float ymove, byte[] bitmap);

		/// <summary>
		/// Takes effect only while blending is enabled. The source factor scales the incoming
		/// fragment and the destination factor scales the color already in the buffer, and the two
		/// products are added.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glBlendFunc")]
		public static extern void BlendFunc(BlendingFactorSrc sfactor, BlendingFactorDest dfactor);

		/// <summary>
		/// Runs a list built between NewList and EndList. A name that has no list does nothing and
		/// raises no error.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCallList")]
		public static extern void CallList(uint list);

		/// <summary>
		/// n counts list names, not bytes. The type argument tells GL how to read the array, so it
		/// must describe the element type of the overload that was picked, for example an
		/// unsigned-short type with a ushort[] array. GL adds the value set by ListBase to each
		/// name before running the list.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCallLists")]
		public static extern void CallLists(int n, ListNameType type, uint[] lists);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCallLists")]
		public static extern void CallLists(int n, ListNameType type, byte[] lists);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCallLists")]
		public static extern void CallLists(int n, ListNameType type, ushort[] lists);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCallLists")]
		public static extern void CallLists(int n, ListNameType type, int[] lists);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCallLists")]
		public static extern void CallLists(int n, ListNameType type, float[] lists);

		/// <summary>
		/// Clears the buffers selected in mask to the values set earlier with ClearColor,
		/// ClearDepth, ClearStencil, ClearAccum and ClearIndex, so those setters must run first.
		/// The scissor box and the write masks also limit what Clear touches.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glClear")]
		public static extern void Clear(ClearBufferMask mask);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glClearAccum")]
		public static extern void ClearAccum(float red, float green, float blue, float alpha);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glClearColor")]
		public static extern void ClearColor(float red, float green, float blue, float alpha);

		/// <summary>
		/// GL clamps the value to the range [0, 1]. With the usual less-than depth test, 1 is the
		/// farthest depth and lets everything drawn afterwards pass.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glClearDepth")]
		public static extern void ClearDepth(double depth);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glClearIndex")]
		public static extern void ClearIndex(float c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glClearStencil")]
		public static extern void ClearStencil(int s);

		/// <summary>
		/// The four coefficients a, b, c and d are transformed by the inverse of the modelview
		/// matrix that is current at this call. The plane is therefore fixed in eye space when the
		/// call is made, and the plane clips only after it is enabled.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glClipPlane")]
		public static extern void ClipPlane(ClipPlaneName plane, double[] equation);

		/// <summary>
		/// In the integer forms GL maps the full range of the type onto the color range. The
		/// unsigned forms map 0 to 0.0 and their maximum to 1.0, and the signed forms map their
		/// maximum to 1.0, so glColor3b with 127 gives full intensity. The float and double forms
		/// are used as given and are clamped later in the pipeline.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3b")]
		public static extern void Color3(sbyte red, sbyte green, sbyte blue);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3d")]
		public static extern void Color3(double red, double green, double blue);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3f")]
		public static extern void Color3(float red, float green, float blue);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3i")]
		public static extern void Color3(int red, int green, int blue);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3s")]
		public static extern void Color3(short red, short green, short blue);
		/// <summary>
		/// Unsigned-byte form, which Color3(System.Drawing.Color) reaches. GL divides each
		/// component by 255, so 255 gives 1.0 and 51 gives 0.2.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]

		[DllImport(GL_DLL, EntryPoint="glColor3ub")]
		public static extern void Color3(byte red, byte green, byte blue);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3ui")]
		public static extern void Color3(uint red, uint green, uint blue);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3us")]
		public static extern void Color3(ushort red, ushort green, ushort blue);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4b")]
		public static extern void Color4(sbyte red, sbyte green, sbyte blue, sbyte alpha);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4d")]
		public static extern void Color4(double red, double green, double blue, double alpha);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4f")]
		public static extern void Color4(float red, float green, float blue, float alpha);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4i")]
		public static extern void Color4(int red, int green, int blue, int alpha);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4s")]
		public static extern void Color4(short red, short green, short blue, short alpha);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4ub")]
		public static extern void Color4(byte red, byte green, byte blue, byte alpha);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4ui")]
		public static extern void Color4(uint red, uint green, uint blue, uint alpha);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4us")]
		public static extern void Color4(ushort red, ushort green, ushort blue, ushort alpha);

		/// <summary>
		/// The vector forms read three elements starting at index 0, so the array needs at least
		/// three of them. Any further elements are ignored, and the four-component forms need four.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3bv")]
		public static extern void Color3(sbyte[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3dv")]
		public static extern void Color3(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3fv")]
		public static extern void Color3(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3iv")]
		public static extern void Color3(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3sv")]
		public static extern void Color3(short[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3ubv")]
		public static extern void Color3(byte[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3uiv")]
		public static extern void Color3(uint[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor3usv")]
		public static extern void Color3(ushort[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4bv")]
		public static extern void Color4(sbyte[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4dv")]
		public static extern void Color4(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4fv")]
		public static extern void Color4(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4iv")]
		public static extern void Color4(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4sv")]
		public static extern void Color4(short[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4ubv")]
		public static extern void Color4(byte[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4uiv")]
		public static extern void Color4(uint[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColor4usv")]
		public static extern void Color4(ushort[] v);

		/// <summary>
		/// Passing false for a channel stops both Clear and drawing from writing that channel. The
		/// mask persists until it is changed again, so a channel masked for one pass stays masked
		/// for the following passes.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColorMask")]
		public static extern void ColorMask(bool red, bool green, bool blue, bool alpha);

		/// <summary>
		/// Has an effect only while the color-material capability is enabled. After that, each
		/// current color set through Color3 or Color4 is also written into the chosen material
		/// parameter of the chosen faces.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColorMaterial")]
		public static extern void ColorMaterial(MaterialFace face, MaterialParameter mode);

		/// <summary>
		/// GL stores the address and reads from it at every later DrawArrays, DrawElements or
		/// ArrayElement while the color array is enabled through EnableClientState. The caller
		/// therefore owns this memory and must keep it valid and in place for as long as it may be
		/// drawn.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glColorPointer")]
		public static extern void ColorPointer(int size, ColorPointerType type, int stride, IntPtr pointer);

		/// <summary>
		/// Pins pointer in colorArray and forwards its address, which unpins any array that an
		/// earlier call handed over. A stride of 0 means the colors are packed tightly: with size 4
		/// floats each color takes 16 bytes, so the color of vertex 3 starts at byte 48.
		/// </summary>
		public static void ColorPointer(int size, ColorPointerType type, int stride, float[] pointer)
		{
			ColorPointer(size, type, stride, Pin(ref colorArray, pointer));
		}

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCopyPixels")]
		public static extern void CopyPixels(int x, int y, int width, int height, PixelCopyType type);

		/// <summary>
		/// Copies pixels from the framebuffer selected by ReadBuffer into a texture. The region
		/// runs from (x, y), measured from the lower left corner, across width pixels in 1D or a
		/// width by height block in 2D.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCopyTexImage1D")]
		public static extern void CopyTexImage1D(Tex1DTarget target, int level, TexInternalFormat internalFormat, int x, int y, int width, int border);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCopyTexImage2D")]
		public static extern void CopyTexImage2D(Tex2DTarget target, int level, TexInternalFormat internalFormat, int x, int y, int width, int height, int border);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCopyTexSubImage1D")]
		public static extern void CopyTexSubImage1D(Tex1DTarget target, int level, int xoffset, int x, int y, int width);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCopyTexSubImage2D")]
		public static extern void CopyTexSubImage2D(Tex2DTarget target, int level, int xoffset, int yoffset, int x, int y, int width, int height);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glCullFace")]
		public static extern void CullFace(CullFaceMode mode);

		/// <summary>
		/// Deletes range consecutive lists starting at list. Names in that range that have no list
		/// are skipped without error, so DeleteLists(5, 3) removes whichever of lists 5, 6 and 7
		/// exist.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDeleteLists")]
		public static extern void DeleteLists(uint list, int range);

		/// <summary>
		/// Reads n names from textures. A deleted texture that is currently bound is replaced by
		/// the default texture (name 0), and names that are 0 or unused are ignored.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDeleteTextures")]
		public static extern void DeleteTextures(int n, uint[] textures);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDepthFunc")]
		public static extern void DepthFunc(DepthFunction func);

		/// <summary>
		/// Passing false keeps the depth test active but stops depth values from being written, and
		/// Clear also leaves the depth buffer untouched while writes are off.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDepthMask")]
		public static extern void DepthMask(bool flag);

		/// <summary>
		/// Maps normalized device depth from [-1, 1] into window depth. Both arguments are clamped
		/// to [0, 1], and the defaults of 0 and 1 use the whole depth buffer.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDepthRange")]
		public static extern void DepthRange(double zNear, double zFar);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDisable")]
		public static extern void Disable(EnableCapability cap);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDisableClientState")]
		public static extern void DisableClientState(ClientArrayType array);

		/// <summary>
		/// Reads count consecutive vertices from each enabled client array, starting at index
		/// first. For example, first 2 with count 3 reads vertices 2, 3 and 4 from the arrays set
		/// by the pointer setters, which must still be pinned or otherwise valid when this call is
		/// made.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDrawArrays")]
		public static extern void DrawArrays(BeginMode mode, int first, int count);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDrawBuffer")]
		public static extern void DrawBuffer(DrawBufferMode mode);

		/// <summary>
		/// The indices array is pinned only for the length of this call. That is enough here
		/// because GL reads client-side indices before the call returns. count is the number of
		/// indices to draw, and the type argument must match the element type of the overload, for
		/// example an unsigned-int type with a uint[] array.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDrawElements")]
		public static extern void DrawElements(BeginMode mode, int count, ElementsIndicisType type, uint[] indices);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDrawElements")]
		public static extern void DrawElements(BeginMode mode, int count, ElementsIndicisType type, ushort[] indices);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDrawElements")]
		public static extern void DrawElements(BeginMode mode, int count, ElementsIndicisType type, byte[] indices);

		/// <summary>
		/// Draws at the current raster position. The number of elements GL reads depends on width,
		/// height, format, type and the unpack alignment set with PixelStore, so the array must
		/// cover all of it.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDrawPixels")]
		public static extern void DrawPixels(int width, int height, PixelFormat format, PixelType type, byte[] pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDrawPixels")]
		public static extern void DrawPixels(int width, int height, PixelFormat format, PixelType type, uint[] pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDrawPixels")]
		public static extern void DrawPixels(int width, int height, PixelFormat format, PixelType type, ushort[] pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDrawPixels")]
		public static extern void DrawPixels(int width, int height, PixelFormat format, PixelType type, float[] pixels);

        /// <summary>
        /// Takes memory the caller already owns. It is read during this call only, so it needs to
        /// stay valid just until the call returns.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glDrawPixels")]
		public static extern void DrawPixels(int width, int height, PixelFormat format, PixelType type, IntPtr pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEdgeFlag")]
		public static extern void EdgeFlag(bool flag);

		/// <summary>
		/// GL keeps this address for later draws, in the same way as ColorPointer, so the caller
		/// must keep the memory valid while the edge-flag array is enabled.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEdgeFlagPointer")]
		public static extern void EdgeFlagPointer(int stride, IntPtr pointer);

		/// <summary>
		/// Pins pointer in edgeFlagArray. The runtime stores each bool of a managed array in one
		/// byte, so the pinned memory holds one byte per flag, which matches the one-byte GLboolean
		/// that GL reads.
		/// </summary>
		public static void EdgeFlagPointer(int stride, bool[] pointer)
		{
			EdgeFlagPointer(stride, Pin(ref edgeFlagArray, pointer));
		}

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEdgeFlagv")]
		public static extern void EdgeFlagv(bool[] flag);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEnable")]
		public static extern void Enable(EnableCapability cap);

		/// <summary>
		/// The pointer setters take part in drawing only for arrays enabled here. An enabled array
		/// whose pointer was never set, or whose memory is no longer valid, is still read at the
		/// next draw.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEnableClientState")]
		public static extern void EnableClientState(ClientArrayType array);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEnd")]
		public static extern void End();

		/// <summary>
		/// Closes the list opened by NewList. Without it, later commands keep going into the list
		/// instead of running directly, or in addition to running, depending on the mode.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEndList")]
		public static extern void EndList();

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalCoord1d")]
		public static extern void EvalCoord1(double u);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalCoord1dv")]
		public static extern void EvalCoord1(double[] u);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalCoord1f")]
		public static extern void EvalCoord1(float u);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalCoord1fv")]
		public static extern void EvalCoord1(float[] u);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalCoord2d")]
		public static extern void EvalCoord2(double u, double v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalCoord2dv")]
		public static extern void EvalCoord2(double[] u);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalCoord2f")]
		public static extern void EvalCoord2(float u, float v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalCoord2fv")]
		public static extern void EvalCoord2(float[] u);

		/// <summary>
		/// Needs a map defined with Map1 and a grid defined with MapGrid1 first. It evaluates grid
		/// steps i1 through i2, so i1 = 0 and i2 = 10 on a grid of 10 steps covers the whole domain
		/// with 11 points.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalMesh1")]
		public static extern void EvalMesh1(MeshMode1 mode, int i1, int i2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalMesh2")]
		public static extern void EvalMesh2(MeshMode2 mode, int i1, int i2, int j1, int j2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalPoint1")]
		public static extern void EvalPoint1(int i);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glEvalPoint2")]
		public static extern void EvalPoint2(int i, int j);

		/// <summary>
		/// The address is kept and written by GL later, while rendering in feedback mode, so the
		/// memory must stay valid until RenderMode leaves that mode.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glFeedbackBuffer")]
		public static extern void FeedbackBuffer(int size, FeedBackMode type, IntPtr buffer);

		/// <summary>
		/// Pins buffer in feedbackBuffer because GL writes into it during later drawing. size is
		/// the number of floats GL may write and must not exceed buffer.Length. Call it before
		/// RenderMode switches to feedback mode. The number of values written is returned by the
		/// RenderMode call that leaves feedback mode.
		/// </summary>
		public static void FeedbackBuffer(int size, FeedBackMode type, float[] buffer)
		{
			FeedbackBuffer(size, type, Pin(ref feedbackBuffer, buffer));
		}

		/// <summary>
		/// Blocks until every earlier command has finished executing, unlike Flush, which only asks
		/// the driver to begin executing queued commands and returns at once.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glFinish")]
		public static extern void Finish();

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glFlush")]
		public static extern void Flush();

		/// <summary>
		/// Fog parameters affect drawing only while fog is enabled. The float and int forms pass a
		/// single value, and the array forms are for colors and other multi-value parameters, such
		/// as four floats for the fog color.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glFogf")]
		public static extern void Fog(FogParameter pname, float param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glFogfv")]
		public static extern void Fogf(FogParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glFogi")]
		public static extern void Fog(FogParameter pname, int param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glFogiv")]
		public static extern void Fog(FogParameter pname, int[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glFrontFace")]
		public static extern void FrontFace(FrontFaceDirection mode);

		/// <summary>
		/// Multiplies the current matrix by a perspective projection. zNear and zFar must both be
		/// positive, and a small zNear such as 0.01 against a zFar of 1000 spreads depth precision
		/// poorly.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glFrustum")]
		public static extern void Frustum(double left, double right, double bottom, double top, double zNear, double zFar);

		/// <summary>
		/// Reserves range consecutive unused list names and returns the first of them, or 0 when
		/// range is 0 or no block of that size is free. For example, GenLists(3) returning 5
		/// reserves lists 5, 6 and 7.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGenLists")]
		public static extern uint GenLists(int range);

		/// <summary>
		/// Writes n new names into textures, which therefore needs at least n elements. A name is
		/// only reserved until it is first bound with BindTexture, which creates the texture
		/// object.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGenTextures")]
		public static extern void GenTextures(int n, uint[] textures);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetClipPlane")]
		public static extern void GetClipPlane(ClipPlaneName plane, double[] equation);

		/// <summary>
		/// GLboolean is one byte, so the I1 subtype marshals each element as a single byte. The
		/// array must hold as many values as the query returns, for example four for the color
		/// write mask.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetBooleanv")]
		public static extern void GetBoolean(GetTarget pname, [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] paramsx);

		/// <summary>
		/// Single-value form used by LightingEnabled and DepthTestEnabled, for queries that return
		/// exactly one boolean.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetBooleanv")]
		public static extern void GetBoolean(GetTarget pname, ref bool paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetDoublev")]
		public static extern void GetDouble(GetTarget pname, double[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetDoublev")]
		public static extern void GetDouble(GetTarget pname, ref double paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetFloatv")]
		public static extern void GetFloat(GetTarget pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetFloatv")]
		public static extern void GetFloat(GetTarget pname, ref float paramsx);

		/// <summary>
		/// Array form used by CurrentViewport and CurrentRasterPos. GL writes as many integers as
		/// the query returns, so the array must be at least that long.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetIntegerv")]
		public static extern void GetInteger(GetTarget pname, int[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetIntegerv")]
		public static extern void GetInteger(GetTarget pname, ref int paramsx);

		/// <summary>
		/// Returns one recorded error flag and clears it, so repeated calls drain the errors one at
		/// a time until the no-error value comes back. The value is not tied to the call that came
		/// just before.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetError")]
		public static extern ErrorCode GetError();

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetLightfv")]
		public static extern void GetLight(LightName light, LightParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetLightiv")]
		public static extern void GetLight(LightName light, LightParameter pname, int[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetMapdv")]
		public static extern void GetMap(MapTarget target, GetMapQuery query, double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetMapfv")]
		public static extern void GetMap(MapTarget target, GetMapQuery query, float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetMapiv")]
		public static extern void GetMap(MapTarget target, GetMapQuery query, int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetMaterialfv")]
		public static extern void GetMaterial(MaterialFace face, MaterialParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetMaterialiv")]
		public static extern void GetMaterial(MaterialFace face, MaterialParameter pname, int[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetPixelMapfv")]
		public static extern void GetPixelMap(GetPixelMapTarget map, float[] values);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetPixelMapuiv")]
		public static extern void GetPixelMap(GetPixelMapTarget map, uint[] values);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetPixelMapusv")]
		public static extern void GetPixelMap(GetPixelMapTarget map, ushort[] values);

		/// <summary>
		/// Writes into paramsx the address last given to the matching pointer setter. For the
		/// float[] and double[] overloads that is the pinned address, which is only meaningful
		/// while that pin is still held.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetPointerv")]
		public static extern void GetPointer(GetPointerTarget pname, ref IntPtr paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetPointerv")]
		public static extern void GetPointer(GetPointerTarget pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetPointerv")]
		public static extern void GetPointer(GetPointerTarget pname, uint[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetPointerv")]
		public static extern void GetPointer(GetPointerTarget pname, int[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetPolygonStipple")]
		public static extern void GetPolygonStipple(byte[] mask);

		/// <summary>
		/// Kept private because the raw pointer is returned to callers only through GetString,
		/// which turns it into a managed string.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetString")]
		private static extern IntPtr glGetString(StringName name);

		/// <summary>
		/// Reads a string that the driver holds; it is the driver's, so it is not freed.
		/// </summary>
		public static string GetString(StringName name)
		{
			// PtrToStringAnsi copies the bytes up to the first zero byte into a new managed
			// string. It returns null when GL returns a zero pointer, for example when no context
			// is current or the name is not accepted.
			return Marshal.PtrToStringAnsi(glGetString(name));
		}

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexEnvfv")]
		public static extern void GetTexEnv(TexEnvTarget target, TexEnvParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexEnviv")]
		public static extern void GetTexEnv(TexEnvTarget target, TexEnvParameter pname, int[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexGendv")]
		public static extern void GetTexGen(TexCoordName coord, TexGenParameter pname, double[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexGenfv")]
		public static extern void GetTexGen(TexCoordName coord, TexGenParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexGeniv")]
		public static extern void GetTexGen(TexCoordName coord, TexGenParameter pname, int[] paramsx);

		/// <summary>
		/// GL writes the whole level into pixels, so the array must be sized for it. A 64 by 64
		/// level read as four unsigned-byte components per pixel needs 64 × 64 × 4 = 16384 bytes,
		/// with rows padded to the pack alignment.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexImage")]
		public static extern void GetTexImage(TexTarget target, int level, TexPixelFormat format, PixelType type, byte[] pixels);

        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexImage")]
		public static extern void GetTexImage(Tex1DTarget target, int level, TexPixelFormat format, PixelType type, byte[] pixels);

        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexImage")]
		public static extern void GetTexImage(Tex2DTarget target, int level, TexPixelFormat format, PixelType type, byte[] pixels);

		/// <summary>
		/// Reads one property of a single mipmap level, such as its width, height or internal
		/// format. level 0 is the base image.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexLevelParameterfv")]
		public static extern void GetTexLevelParameter(GetTexLevelTarget target, int level, GetTextureParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexLevelParameteriv")]
		public static extern void GetTexLevelParameter(GetTexLevelTarget target, int level, GetTextureParameter pname, int[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexParameterfv")]
		public static extern void GetTexParameter(TexTarget target, TexParamName pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glGetTexParameteriv")]
		public static extern void GetTexParameter(TexTarget target, TexParamName pname, int[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glHint")]
		public static extern void Hint(HintTarget target, HintMode mode);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexMask")]
		public static extern void IndexMask(uint mask);

		/// <summary>
		/// GL keeps the address for later draws, as with the other pointer setters. The index array
		/// supplies color indices and is used only in color-index mode.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexPointer")]
		public static extern void IndexPointer(IndexPointerType type, int stride, IntPtr pointer);

		/// <summary>
		/// Pins pointer in indexArray and forwards its address, which unpins any array that an
		/// earlier call handed over.
		/// </summary>
		public static void IndexPointer(IndexPointerType type, int stride, int[] pointer)
		{
			IndexPointer(type, stride, Pin(ref indexArray, pointer));
		}

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexd")]
		public static extern void Indexd(double c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexdv")]
		public static extern void Indexd(double[] c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexf")]
		public static extern void Index(float c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexfv")]
		public static extern void Indexfv(float[] c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexi")]
		public static extern void Index(int c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexiv")]
		public static extern void Index(int[] c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexs")]
		public static extern void Index(short c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexsv")]
		public static extern void Index(short[] c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexub")]
		public static extern void Index(byte c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIndexubv")]
		public static extern void Index(byte[] c);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glInitNames")]
		public static extern void InitNames();

		/// <summary>
		/// Sets several array pointers at once from one block whose layout is given by format, and
		/// enables or disables the matching client arrays. This overrides any earlier separate
		/// pointer settings for those arrays.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glInterleavedArrays")]
		public static extern void InterleavedArrays(InterleavedArraysFormat format, int stride, IntPtr pointer);

		/// <summary>
		/// Shares interleavedArray with the double[] overload, so a call to either one unpins the
		/// array given to the other.
		/// </summary>
		public static void InterleavedArrays(InterleavedArraysFormat format, int stride, float[] pointer)
		{
			InterleavedArrays(format, stride, Pin(ref interleavedArray, pointer));
		}

		public static void InterleavedArrays(InterleavedArraysFormat format, int stride, double[] pointer)
		{
			InterleavedArrays(format, stride, Pin(ref interleavedArray, pointer));
		}

		/// <summary>
		/// Returns the GLboolean as a byte, where any nonzero value means the capability is
		/// enabled.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIsEnabled")]
		public static extern byte IsEnabled(EnableCapability cap);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIsList")]
		public static extern byte IsList(uint list);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glIsTexture")]
		public static extern byte IsTexture(uint texture);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLightModelf")]
		public static extern void LightModel(LightModelParameter pname, float param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLightModelfv")]
		public static extern void LightModel(LightModelParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLightModeli")]
		public static extern void LightModel(LightModelParameter pname, int param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLightModeliv")]
		public static extern void LightModel(LightModelParameter pname, int[] paramsx);

		/// <summary>
		/// When a light's position or spot direction is set, GL transforms it by the modelview
		/// matrix that is current at that moment. A light set after the camera transform therefore
		/// stays fixed in the scene, and one set before it moves with the viewer.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLightf")]
		public static extern void Light(LightName light, LightParameter pname, float param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLightfv")]
		public static extern void Light(LightName light, LightParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLighti")]
		public static extern void Light(LightName light, LightParameter pname, int param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLightiv")]
		public static extern void Light(LightName light, LightParameter pname, int[] paramsx);

		/// <summary>
		/// Each bit of pattern is repeated factor times, starting from the low bit. With pattern
		/// 0x00FF and factor 2, GL draws 16 pixels and then skips 16. The pattern applies only
		/// while line stipple is enabled.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLineStipple")]
		public static extern void LineStipple(int factor, ushort pattern);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLineWidth")]
		public static extern void LineWidth(float width);

		/// <summary>
		/// The value is added to each name passed to CallLists, which lets a single name array such
		/// as character codes select from different blocks of lists.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glListBase")]
		public static extern void ListBase(uint basex);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLoadIdentity")]
		public static extern void LoadIdentity();

		/// <summary>
		/// GL reads 16 elements in column-major order, so elements 12, 13 and 14 hold the
		/// translation. A row-major matrix has to be transposed before it is passed.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLoadMatrixd")]
		public static extern void LoadMatrix(double[] m);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLoadMatrixf")]
		public static extern void LoadMatrix(float[] m);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLoadName")]
		public static extern void LoadName(uint name);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glLogicOp")]
		public static extern void LogicOp(LogicOperation opcode);

		/// <summary>
		/// stride is the number of values between the start of one control point and the start of
		/// the next, and order is the number of control points. Four points of three doubles use
		/// stride 3 and order 4, so points holds 12 values.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMap1d")]
		public static extern void Map1(Map1Target target, double u1, double u2, int stride, int order, double[] points);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMap1f")]
		public static extern void Map1(Map1Target target, float u1, float u2, int stride, int order, float[] points);

        /// <summary>
        /// ustride and vstride count values between neighboring control points in each direction. A
        /// 4 by 4 grid of xyz points stored row by row uses ustride 3 and vstride 12, so points
        /// holds 48 values.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMap2d")]
		public static extern void Map2(Map2Target target, double u1, double u2, int ustride, int uorder, double v1, double v2, int vstride, int vorder, double[] points);

        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMap2f")]
		public static extern void Map2(Map2Target target, float u1, float u2, int ustride, int uorder, float v1, float v2, int vstride, int vorder, float[] points);

		/// <summary>
		/// Divides the range from u1 to u2 into un equal steps for EvalMesh1 and EvalPoint1. un 10
		/// from 0 to 1 gives a step of 0.1, and grid index i maps to u1 + i × 0.1.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMapGrid1d")]
		public static extern void MapGrid1(int un, double u1, double u2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMapGrid1f")]
		public static extern void MapGrid1(int un, float u1, float u2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMapGrid2d")]
		public static extern void MapGrid2(int un, double u1, double u2, int vn, double v1, double v2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMapGrid2f")]
		public static extern void MapGrid2(int un, float u1, float u2, int vn, float v1, float v2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMaterialf")]
		public static extern void Material(MaterialFace face, MaterialParameter pname, float param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMaterialfv")]
		public static extern void Material(MaterialFace face, MaterialParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMateriali")]
		public static extern void Material(MaterialFace face, MaterialParameter pname, int param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMaterialiv")]
		public static extern void Material(MaterialFace face, MaterialParameter pname, int[] paramsx);

		/// <summary>
		/// Selects the stack that later LoadIdentity, LoadMatrix, MultMatrix, Push, Pop and
		/// transform calls act on. The choice stays in effect until it is changed, so code that
		/// changes it should restore the mode it found.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMatrixMode")]
		public static extern void MatrixMode(MatrixMode mode);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMultMatrixd")]
		public static extern void MultMatrix(double[] m);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glMultMatrixf")]
		public static extern void MultMatrix(float[] m);

		/// <summary>
		/// Commands issued after this call are recorded into list until EndList. The mode decides
		/// whether they are only compiled or also run as they are recorded. Lists cannot be nested
		/// with a second NewList.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNewList")]
		public static extern void NewList(uint list, ListMode mode);
		
        /// <summary>
        /// In the integer forms the full range of the type maps to [-1, 1]. GL does not rescale
        /// normals to unit length unless normalization is enabled, so scaling the modelview matrix
        /// can change lighting.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNormal3b")]
		public static extern void Normal(sbyte nx, sbyte ny, sbyte nz);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNormal3bv")]
		public static extern void Normal(sbyte[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNormal3d")]
		public static extern void Normal(double nx, double ny, double nz);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNormal3dv")]
		public static extern void Normal(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNormal3f")]
		public static extern void Normal(float nx, float ny, float nz);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNormal3fv")]
		public static extern void Normal(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNormal3i")]
		public static extern void Normal(int nx, int ny, int nz);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNormal3iv")]
		public static extern void Normal(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNormal3s")]
		public static extern void Normal(short nx, short ny, short nz);
		[SuppressUnmanagedCodeSecurity]

		[DllImport(GL_DLL, EntryPoint="glNormal3sv")]
		public static extern void Normal(short[] v);

		/// <summary>
		/// Normals always have three components, so unlike the other pointer setters there is no
		/// size argument. GL keeps the address for later draws.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glNormalPointer")]
		public static extern void NormalPointer(NormalPointerType type, int stride, IntPtr pointer);

		/// <summary>
		/// Pins pointer in normalArray and forwards its address, which unpins any array that an
		/// earlier call handed over.
		/// </summary>
		public static void NormalPointer(NormalPointerType type, int stride, float[] pointer)
		{
			NormalPointer(type, stride, Pin(ref normalArray, pointer));
		}

		/// <summary>
		/// Multiplies the current matrix by a parallel projection. A 2D pixel mapping uses left 0,
		/// right equal to the width, bottom 0 and top equal to the height.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glOrtho")]
		public static extern void Ortho(double left, double right, double bottom, double top, double zNear, double zFar);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPassThrough")]
		public static extern void PassThrough(float token);

		/// <summary>
		/// Reads mapsize values. For the index-to-index and index-to-color maps, mapsize must be a
		/// power of two.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPixelMapfv")]
		public static extern void PixelMap(PixelMap map, int mapsize, float[] values);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPixelMapuiv")]
		public static extern void PixelMap(PixelMap map, int mapsize, uint[] values);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPixelMapusv")]
		public static extern void PixelMap(PixelMap map, int mapsize, ushort[] values);

		/// <summary>
		/// The pack settings affect ReadPixels and GetTexImage, and the unpack settings affect
		/// DrawPixels, TexImage and Bitmap. An alignment of 1 removes row padding, which matters
		/// for tightly packed three-byte RGB rows.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPixelStoref")]
		public static extern void PixelStore(PixelStoreType pname, float param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPixelStorei")]
		public static extern void PixelStore(PixelStoreType pname, int param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPixelTransferf")]
		public static extern void PixelTransfer(PixelTransferParams pname, float param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPixelTransferi")]
		public static extern void PixelTransfer(PixelTransferParams pname, int param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPixelZoom")]
		public static extern void PixelZoom(float xfactor, float yfactor);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPointSize")]
		public static extern void PointSize(float size);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPolygonMode")]
		public static extern void PolygonMode(PolygonFace face, PolygonMode mode);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPolygonOffset")]
		public static extern void PolygonOffset(float factor, float units);

		/// <summary>
		/// mask is a 32 by 32 one-bit pattern, which is 128 bytes read under the unpack settings.
		/// It applies only while polygon stipple is enabled.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPolygonStipple")]
		public static extern void PolygonStipple(byte[] mask);

		/// <summary>
		/// Restores the groups saved by the matching PushAttrib. Calls must pair up, because
		/// popping an empty stack is an error and AttribStackDepth shows the current depth.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPopAttrib")]
		public static extern void PopAttrib();

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPopClientAttrib")]
		public static extern void PopClientAttrib();

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPopMatrix")]
		public static extern void PopMatrix();

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPopName")]
		public static extern void PopName();

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPrioritizeTextures")]
		public static extern void PrioritizeTextures(int n, uint[] textures, float[] priorities);

		/// <summary>
		/// Saves the state groups selected in mask onto the attribute stack so that PopAttrib can
		/// restore them. The depth of that stack has a limit set by the implementation.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPushAttrib")]
		public static extern void PushAttrib(AttribMask mask);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPushClientAttrib")]
		public static extern void PushClientAttrib(ClientAttribMask mask);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPushMatrix")]
		public static extern void PushMatrix();

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glPushName")]
		public static extern void PushName(uint name);

		/// <summary>
		/// The raster position is transformed and clipped like a vertex. If it falls outside the
		/// view volume it becomes invalid, and Bitmap and DrawPixels then draw nothing until it is
		/// set again.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos2d")]
		public static extern void RasterPos2(double x, double y);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos2dv")]
		public static extern void RasterPos2(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos2f")]
		public static extern void RasterPos2(float x, float y);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos2fv")]
		public static extern void RasterPos2(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos2i")]
		public static extern void RasterPos2(int x, int y);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos2iv")]
		public static extern void RasterPos2(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos2s")]
		public static extern void RasterPos2(short x, short y);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos2sv")]
		public static extern void RasterPos2(short[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos3d")]
		public static extern void RasterPos3(double x, double y, double z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos3dv")]
		public static extern void RasterPos3(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos3f")]
		public static extern void RasterPos3(float x, float y, float z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos3fv")]
		public static extern void RasterPos3(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos3i")]
		public static extern void RasterPos3(int x, int y, int z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos3iv")]
		public static extern void RasterPos3(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos3s")]
		public static extern void RasterPos3(short x, short y, short z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos3sv")]
		public static extern void RasterPos3(short[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos4d")]
		public static extern void RasterPos4(double x, double y, double z, double w);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos4dv")]
		public static extern void RasterPos4(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos4f")]
		public static extern void RasterPos4(float x, float y, float z, float w);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos4fv")]
		public static extern void RasterPos4(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos4i")]
		public static extern void RasterPos4(int x, int y, int z, int w);
		[SuppressUnmanagedCodeSecurity]

		[DllImport(GL_DLL, EntryPoint="glRasterPos4iv")]
		public static extern void RasterPos4(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRasterPos4s")]
		public static extern void RasterPos4(short x, short y, short z, short w);
		[SuppressUnmanagedCodeSecurity]

		[DllImport(GL_DLL, EntryPoint="glRasterPos4sv")]
		public static extern void RasterPos4(short[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glReadBuffer")]
		public static extern void ReadBuffer(ReadBufferMode mode);

		/// <summary>
		/// The array must hold the full block including row padding. A 10 by 10 read of three
		/// unsigned bytes per pixel has 30-byte rows, which the default pack alignment of 4 pads to
		/// 32, so it needs 32 × 9 + 30 = 318 bytes.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glReadPixels")]
		public static extern void ReadPixels(int x, int y, int width, int height, PixelFormat format, PixelType type, byte[] pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glReadPixels")]
		public static extern void ReadPixels(int x, int y, int width, int height, PixelFormat format, PixelType type, float[] pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glReadPixels")]
		public static extern void ReadPixels(int x, int y, int width, int height, PixelFormat format, PixelType type, double[] pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glReadPixels")]
		public static extern void ReadPixels(int x, int y, int width, int height, PixelFormat format, PixelType type, uint[] pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glReadPixels")]
		public static extern void ReadPixels(int x, int y, int width, int height, PixelFormat format, PixelType type, int[] pixels);

		/// <summary>
		/// Draws a filled rectangle in the z = 0 plane from corner (x1, y1) to corner (x2, y2). The
		/// array forms take two two-element corners.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRectd")]
		public static extern void Rect(double x1, double y1, double x2, double y2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRectdv")]
		public static extern void Rect(double[] v1, double[] v2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRectf")]
		public static extern void Rect(float x1, float y1, float x2, float y2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRectfv")]
		public static extern void Rect(float[] v1, float[] v2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRecti")]
		public static extern void Rect(int x1, int y1, int x2, int y2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRectiv")]
		public static extern void Rect(int[] v1, int[] v2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRects")]
		public static extern void Rect(short x1, short y1, short x2, short y2);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRectsv")]
		public static extern void Rect(short[] v1, short[] v2);

		/// <summary>
		/// Switches between normal rendering, selection and feedback. When it leaves selection or
		/// feedback mode it returns the number of hit records or feedback values written into the
		/// buffer pinned by SelectBuffer or FeedbackBuffer.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRenderMode")]
		public static extern uint RenderMode(RenderingMode mode);

		/// <summary>
		/// angle is in degrees and the rotation is about the axis (x, y, z) through the origin. The
		/// result is multiplied into the current matrix, so it applies to geometry drawn after any
		/// earlier transforms.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRotated")]
		public static extern void Rotate(double angle, double x, double y, double z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glRotatef")]
		public static extern void Rotate(float angle, float x, float y, float z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glScaled")]
		public static extern void Scale(double x, double y, double z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glScalef")]
		public static extern void Scale(float x, float y, float z);

		/// <summary>
		/// Limits drawing and Clear to a box measured from the lower left corner of the window, but
		/// only while the scissor test is enabled.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glScissor")]
		public static extern void Scissor(int x, int y, int width, int height);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glSelectBuffer")]
		public static extern void SelectBuffer(int size, IntPtr buffer);

		/// <summary>
		/// Pins buffer in selectBuffer because GL fills it with hit records during later drawing in
		/// selection mode. Call it before RenderMode enters selection. Each record holds the name
		/// count, the minimum and maximum depth, and then the names that were on the name stack.
		/// </summary>
		public static void SelectBuffer(int size, uint[] buffer)
		{
			SelectBuffer(size, Pin(ref selectBuffer, buffer));
		}

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glShadeModel")]
		public static extern void ShadeModel(ShadingModel mode);

		/// <summary>
		/// Compares refx with the stored stencil value, with both first combined with mask through
		/// a bitwise AND. StencilOp then decides how the stored value changes for each outcome.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glStencilFunc")]
		public static extern void StencilFunc(StencilFunction func, int refx, uint mask);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glStencilMask")]
		public static extern void StencilMask(uint mask);
		[SuppressUnmanagedCodeSecurity]

		[DllImport(GL_DLL, EntryPoint="glStencilOp")]
		public static extern void StencilOp(StencilOp fail, uint zfail, uint zpass);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord1d")]
		public static extern void TexCoord1(double s);
		[SuppressUnmanagedCodeSecurity]

		[DllImport(GL_DLL, EntryPoint="glTexCoord1dv")]
		public static extern void TexCoord1(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord1f")]
		public static extern void TexCoord1(float s);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord1fv")]
		public static extern void TexCoord1(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord1i")]
		public static extern void TexCoord1(int s);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord1iv")]
		public static extern void TexCoord1(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord1s")]
		public static extern void TexCoord1(short s);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord1sv")]
		public static extern void TexCoord1(short[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord2d")]
		public static extern void TexCoord2(double s, double t);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord2dv")]
		public static extern void TexCoord2(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord2f")]
		public static extern void TexCoord2(float s, float t);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord2fv")]
		public static extern void TexCoord2(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord2i")]
		public static extern void TexCoord2(int s, int t);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord2iv")]
		public static extern void TexCoord2(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord2s")]
		public static extern void TexCoord2(short s, short t);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord2sv")]
		public static extern void TexCoord2(short[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord3d")]
		public static extern void TexCoord3(double s, double t, double r);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord3dv")]
		public static extern void TexCoord3(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord3f")]
		public static extern void TexCoord3(float s, float t, float r);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord3fv")]
		public static extern void TexCoord3(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord3i")]
		public static extern void TexCoord3(int s, int t, int r);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord3iv")]
		public static extern void TexCoord3(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord3s")]
		public static extern void TexCoord3(short s, short t, short r);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord3sv")]
		public static extern void TexCoord3(short[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord4d")]
		public static extern void TexCoord4(double s, double t, double r, double q);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord4dv")]
		public static extern void TexCoord4(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord4f")]
		public static extern void TexCoord4(float s, float t, float r, float q);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord4fv")]
		public static extern void TexCoord4(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord4i")]
		public static extern void TexCoord4(int s, int t, int r, int q);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord4iv")]
		public static extern void TexCoord4(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord4s")]
		public static extern void TexCoord4(short s, short t, short r, short q);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoord4sv")]
		public static extern void TexCoord4(short[] v);

		/// <summary>
		/// GL keeps the address for later draws. size is the number of coordinates per vertex, and
		/// the array applies to the texture unit that is active.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexCoordPointer")]
		public static extern void TexCoordPointer(int size, TexCoordPointerType type, int stride, IntPtr pointer);

		/// <summary>
		/// Shares texCoordArray with the double[] overload, so a call to either one unpins the
		/// array given to the other.
		/// </summary>
		public static void TexCoordPointer(int size, TexCoordPointerType type, int stride, float[] pointer)
		{
			TexCoordPointer(size, type, stride, Pin(ref texCoordArray, pointer));
		}

		public static void TexCoordPointer(int size, TexCoordPointerType type, int stride, double[] pointer)
		{
			TexCoordPointer(size, type, stride, Pin(ref texCoordArray, pointer));
		}

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexEnvf")]
		public static extern void TexEnv(TexEnvTarget target, TexEnvParameter pname, float param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexEnvfv")]
		public static extern void TexEnv(TexEnvTarget target, TexEnvParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexEnvi")]
		public static extern void TexEnv(TexEnvTarget target, TexEnvParameter pname, int param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexEnviv")]
		public static extern void TexEnv(TexEnvTarget target, TexEnvParameter pname, int[] paramsx);

		/// <summary>
		/// Overload for the mode parameter. The enum value goes to glTexGeni as its number, while
		/// plane equations use the array forms.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexGeni")]
		public static extern void TexGen(TexCoordName coord, TexGenParameter pname, TexGenMode param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexGend")]
		public static extern void TexGen(TexCoordName coord, TexGenParameter pname, double param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexGendv")]
		public static extern void TexGen(TexCoordName coord, TexGenParameter pname, double[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexGenf")]
		public static extern void TexGen(TexCoordName coord, TexGenParameter pname, float param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexGenfv")]
		public static extern void TexGen(TexCoordName coord, TexGenParameter pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexGeniv")]
		public static extern void TexGen(TexCoordName coord, TexGenParameter pname, int[] paramsx);

		/// <summary>
		/// The int form of internalformat accepts any value GL takes, including a component count
		/// of 1 to 4, and reaches the same entry point as the TexInternalFormat overload.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexImage1D")]
		public static extern void TexImage1D(TexImage1DTarget target, int level, int internalformat, int width, int border, TexPixelFormat format, PixelType type, byte[] pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexImage1D")]
		public static extern void TexImage1D(TexImage1DTarget target, int level, TexInternalFormat internalformat, int width, int border, TexPixelFormat format, PixelType type, byte[] pixels);

		/// <summary>
		/// Passing null for pixels marshals a null pointer, so GL allocates the level without
		/// filling it and TexSubImage2D can fill it later. Width and height here include twice the
		/// border.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexImage2D")]
		public static extern void TexImage2D(Tex2DTarget target, int level, int internalformat, int width, int height, int border, TexPixelFormat format, PixelType type, byte[] pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexImage2D")]
		public static extern void TexImage2D(Tex2DTarget target, int level, TexInternalFormat internalformat, int width, int height, int border, TexPixelFormat format, PixelType type, byte[] pixels);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexParameterf")]
		public static extern void TexParameter(TexTarget target, TexParamName pname, float param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexParameterfv")]
		public static extern void TexParameter(TexTarget target, TexParamName pname, float[] paramsx);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexParameteri")]
		public static extern void TexParameter(TexTarget target, TexParamName pname, int param);

        /// <summary>
        /// These TexParameter overloads all reach glTexParameteri and pass the enum as its number.
        /// They only narrow which constants compile for the filter and wrap parameters.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexParameteri")]
		public static extern void TexParameter(TexTarget target, TexParamName pname, TexMagFilter param);

        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexParameteri")]
		public static extern void TexParameter(TexTarget target, TexParamName pname, TexMinFilter param);
        
        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexParameteri")]
		public static extern void TexParameter(TexTarget target, TexParamName pname, TexWrapMode param);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexParameteriv")]
		public static extern void TexParameter(TexTarget target, TexParamName pname, int[] paramsx);

        /// <summary>
        /// Replaces part of a level that already exists. The region must lie inside that level, and
        /// pixels is read under the unpack settings.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexSubImage1D")]
		public static extern void TexSubImage1D(Tex1DTarget target, int level, int xoffset, int width, TexPixelFormat format, PixelType type, byte[] pixels);

        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTexSubImage2D")]
		public static extern void TexSubImage2D(Tex2DTarget target, int level, int xoffset, int yoffset, int width, int height, TexPixelFormat format, PixelType type, byte[] pixels);

        [SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTranslated")]
		public static extern void Translate(double x, double y, double z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glTranslatef")]
		public static extern void Translate(float x, float y, float z);

		/// <summary>
		/// The two-component forms set z to 0 and w to 1. Like the other Vertex calls they take
		/// effect only between Begin and End.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex2d")]
		public static extern void Vertex2(double x, double y);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex2dv")]
		public static extern void Vertex2(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex2f")]
		public static extern void Vertex2(float x, float y);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex2fv")]
		public static extern void Vertex2(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex2i")]
		public static extern void Vertex2(int x, int y);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex2iv")]
		public static extern void Vertex2(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex2s")]
		public static extern void Vertex2(short x, short y);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex2sv")]
		public static extern void Vertex2(short[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex3d")]
		public static extern void Vertex3(double x, double y, double z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex3dv")]
		public static extern void Vertex3(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex3f")]
		public static extern void Vertex3(float x, float y, float z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex3fv")]
		public static extern void Vertex3(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex3i")]
		public static extern void Vertex3(int x, int y, int z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex3iv")]
		public static extern void Vertex3(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex3s")]
		public static extern void Vertex3(short x, short y, short z);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex3sv")]
		public static extern void Vertex3(short[] v);

		/// <summary>
		/// GL divides by w, so (2, 4, 6, 2) ends up at the point (1, 2, 3). A w of 0 gives a point
		/// at infinity.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex4d")]
		public static extern void Vertex4(double x, double y, double z, double w);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex4dv")]
		public static extern void Vertex4(double[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex4f")]
		public static extern void Vertex4(float x, float y, float z, float w);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex4fv")]
		public static extern void Vertex4(float[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex4i")]
		public static extern void Vertex4(int x, int y, int z, int w);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex4iv")]
		public static extern void Vertex4(int[] v);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex4s")]
		public static extern void Vertex4(short x, short y, short z, short w);

		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertex4sv")]
		public static extern void Vertex4(short[] v);

		/// <summary>
		/// GL keeps the address for later draws. size is the number of coordinates per vertex, from
		/// 2 to 4, and stride 0 means tightly packed.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glVertexPointer")]
		public static extern void VertexPointer(int size, VertexPointerType type, int stride, IntPtr pointer);

		/// <summary>
		/// Pins pointer in vertexArray. The double[] overload uses the same field, so a call to
		/// either one unpins the array given to the other.
		/// </summary>
		public static void VertexPointer(int size, VertexPointerType type, int stride, float[] pointer)
		{
			VertexPointer(size, type, stride, Pin(ref vertexArray, pointer));
		}

		public static void VertexPointer(int size, VertexPointerType type, int stride, double[] pointer)
		{
			VertexPointer(size, type, stride, Pin(ref vertexArray, pointer));
		}

		/// <summary>
		/// Maps normalized device coordinates to window pixels measured from the lower left corner.
		/// It is usually called again after the window is resized.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport(GL_DLL, EntryPoint="glViewport")]
		public static extern void Viewport(int x, int y, int width, int height);
		
        
        #endregion
		
        #region Parameter Queries

		/// <summary>
		/// Reads the current depth of the modelview stack. A new context reports 1, because the
		/// initial matrix counts as one entry.
		/// </summary>
		public static int ModelviewMatrixStackDepth
		{
			get
			{
				int v = 0;
				GetInteger(GetTarget.MODELVIEW_STACK_DEPTH, ref v);
				return v;
			}
		}

		public static int ProjectionMatrixStackDepth
		{
			get
			{
				int v = 0;
				GetInteger(GetTarget.PROJECTION_STACK_DEPTH, ref v);
				return v;
			}
		}

		/// <summary>
		/// Reads how many PushAttrib calls are waiting for a matching PopAttrib. A new context
		/// reports 0.
		/// </summary>
		public static int AttribStackDepth
		{
			get
			{
				int v = 0;
				GetInteger(GetTarget.ATTRIB_STACK_DEPTH, ref v);
				return v;
			}
		}

		public static int ClientAttribStackDepth
		{
			get
			{
				int v = 0;
				GetInteger(GetTarget.CLIENT_ATTRIB_STACK_DEPTH, ref v);
				return v;
			}
		}

		/// <summary>
		/// The getter queries GL on every read, and the setter calls Enable or Disable. Nothing is
		/// cached, so the value always reflects calls made elsewhere too.
		/// </summary>
		public static bool LightingEnabled
		{
			get
			{
				bool v = false;
				GetBoolean(GetTarget.LIGHTING, ref v);
				return v;
			}
			set
			{
				if(value)
					Enable(EnableCapability.LIGHTING);
				else
					Disable(EnableCapability.LIGHTING);
			}
		}

		public static bool DepthTestEnabled
		{
			get
			{
				bool v = false;
				GetBoolean(GetTarget.DEPTH_TEST, ref v);
				return v;
			}
			set
			{
				if(value)
					Enable(EnableCapability.DEPTH_TEST);
				else
					Disable(EnableCapability.DEPTH_TEST);
			}
		}

		/// <summary>
		/// Each read calls GetError, which clears the flag it returns. Reading the property twice
		/// can therefore give two different results.
		/// </summary>
		public static ErrorCode LastError
		{
			get
			{
				return GetError();
			}
		}

		/// <summary>
		/// Returns a new four-element RGBA array on each read, so changing it has no effect on GL.
		/// </summary>
		public static float[] CurrentColor
		{
			get
			{
				float[] c = new float[4];
				GetFloat(GetTarget.CURRENT_COLOR, c);
				return c;
			}
		}

		public static float[] CurrentNormal
		{
			get
			{
				float[] c = new float[3];
				GetFloat(GetTarget.CURRENT_NORMAL, c);
				return c;
			}
		}

		/// <summary>
		/// Holds the window x, y, z and w of the current raster position. The values are returned
		/// as integers.
		/// </summary>
		public static int[] CurrentRasterPos
		{
			get
			{
				int[] t = new int[4];
				GetInteger(GetTarget.CURRENT_RASTER_POSITION, t);
				return t;
			}
		}

		public static float[] CurrentRasterColor
		{
			get
			{
				float[] c = new float[4];
				GetFloat(GetTarget.CURRENT_RASTER_COLOR, c);
				return c;
			}
		}

		/// <summary>
		/// The 16 values are in column-major order, the same layout LoadMatrix accepts, so the
		/// result can be passed back to LoadMatrix as it is.
		/// </summary>
		public static float[] CurrentModelviewMatrixFloat
		{
			get
			{
				float[] m = new float[16];
				GetFloat(GetTarget.MODELVIEW_MATRIX, m);
				return m;
			}
		}

		public static double[] CurrentModelviewMatrixDouble
		{
			get
			{
				double[] m = new double[16];
				GetDouble(GetTarget.MODELVIEW_MATRIX, m);
				return m;
			}
		}

		/// <summary>
		/// Holds x, y, width and height in the same order that Viewport(int[]) reads, so a saved
		/// value can be restored directly.
		/// </summary>
		public static int[] CurrentViewport
		{
			get
			{
				int[] v = new int[4];
				GetInteger(GetTarget.VIEWPORT, v);
				return v;
			}
		}

		public static double[] CurrentProjectionMatrixDouble
		{
			get
			{
				double[] m=new double[16];
				GetDouble(GetTarget.PROJECTION_MATRIX, m);
				return m;
			}
		}

		public static float[] CurrentProjectionMatrixFloat
		{
			get
			{
				float[] m = new float[16];
				GetFloat(GetTarget.PROJECTION_MATRIX, m);
				return m;
			}
		}

		/// <summary>
		/// Any nonzero integer means true, and the setter writes 1 or 0 through glLightModeli.
		/// </summary>
		public static bool LightModelLocalViewer
		{
			get
			{
				int b = 0;
				GetInteger(GetTarget.LIGHT_MODEL_LOCAL_VIEWER, ref b);
				return b != 0;
			}
			set
			{
				LightModel(LightModelParameter.LIGHT_MODEL_LOCAL_VIEWER, value ? 1 : 0);
			}
		}

		public static bool LightModelTwoSide
		{
			get
			{
				int b = 0;
				GetInteger(GetTarget.LIGHT_MODEL_TWO_SIDE, ref b);
				return b != 0;
			}
			set
			{
				LightModel(LightModelParameter.LIGHT_MODEL_TWO_SIDE, value ? 1 : 0);
			}
		}

		/// <summary>
		/// The setter passes the array directly to glLightModelfv, which reads four RGBA values, so
		/// the value must hold at least four.
		/// </summary>
		public static float[] LightModelAmbient
		{
			get
			{
				float[] amb = new float[4];
				GetFloat(GetTarget.LIGHT_MODEL_AMBIENT, amb);
				return amb;
			}
			set
			{
				LightModel(LightModelParameter.LIGHT_MODEL_AMBIENT, value);
			}
		}

		#endregion
        
        #region Commands

		/// <summary>
		/// The null array is marshaled as a null pointer. With a zero size nothing is drawn, but
		/// the raster position still moves by xmove and ymove, for example by 8 pixels between
		/// glyphs. This happens only while the raster position is valid.
		/// </summary>
		public static void Bitmap(float xmove, float ymove)
		{
			Bitmap(0, 0, 0, 0, xmove, ymove, null);
		}

		/// <summary>
		/// The R, G and B properties are bytes, so this calls the unsigned-byte import. A component
		/// of 128 becomes 128 / 255 ≈ 0.502.
		/// </summary>
		public static void Color3(System.Drawing.Color color)
		{
			Color3(color.R, color.G, color.B);
		}

		/// <summary>
		/// Like Color3 but it also passes A, so a fully opaque color sends 255, which GL reads as
		/// an alpha of 1.0.
		/// </summary>
		public static void Color4(System.Drawing.Color color)
		{
			Color4(color.R, color.G, color.B, color.A);
		}

		/// <summary>
		/// Casts the mode to int so that the call goes to glFogi, which is the form that takes a
		/// fog mode.
		/// </summary>
		public static void Fog(FogParameter pname, FogMode param)
		{
			Fog(pname, (int)param);
		}

		/// <summary>
		/// Casts the mode to int so that the call goes to glTexEnvi, the form that takes the
		/// texture environment mode.
		/// </summary>
		public static void TexEnv(TexEnvTarget target, TexEnvParameter pname, TexEnvMode param)
		{
			TexEnv(target, pname, (int)param);
		}

		/// <summary>
		/// Reads exactly elements 0, 1 and 2. A shorter array throws IndexOutOfRangeException
		/// before GL is called, and any further elements are ignored.
		/// </summary>
		public static void Translate(double[] t)
		{
			Translate(t[0], t[1], t[2]);
		}

		public static void Translate(float[] t)
		{
			Translate(t[0], t[1], t[2]);
		}

		/// <summary>
		/// Reads x, y, width and height from elements 0 to 3, matching the layout returned by
		/// CurrentViewport. A shorter array throws before GL is called.
		/// </summary>
		public static void Viewport(int[] viewport)
		{
			Viewport(viewport[0], viewport[1], viewport[2], viewport[3]);
		}

        #endregion
    }
}
