/*
 * Declares P/Invoke bindings to the GLU library, plus managed overloads that turn enums and bools
 * into the numbers GLU expects, delegates into function pointers, and objects into GCHandle
 * pointers. The tessellator object overloads share one static dictionary, tessHandles, keyed by
 * tessellator handle. TessBeginPolygon and TessVertex add handles to it, and TessEndPolygon frees
 * them, so a polygon must run begin, contours and vertices, then end through this class's
 * TessEndPolygon. The float Project and UnProject helpers read the current matrices and viewport
 * from GL.gl.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace GLU
{

	/// <summary>
	/// This is the pre-wrapped Win32 interface to the GLU library.
	/// </summary>
	/// <remarks>
	/// All these functions should match up with the actual entries in the library.
	/// </remarks>
	public static class glu
	{
		/// <summary>
		/// Library name shared by every DllImport below; on Windows the loader resolves it to
		/// glu32.dll.
		/// </summary>
		public const string GLU_DLL = "glu32";

		public const uint VERSION_1_1 = 1u;
		public const uint VERSION_1_2 = 1u;
		/// <summary>
		/// Callback type codes for begin, vertex, end, error and edge flag; TessCallback takes a
		/// TessCallbackType, so these need a cast to be passed there.
		/// </summary>
		public const uint BEGIN = 100100u;
		public const uint VERTEX = 100101u;
		public const uint END = 100102u;
		public const uint ERROR = 100103u;
		public const uint EDGE_FLAG = 100104u;
		
		#region Error Handling

		/// <summary>
		/// The strings of gluErrorString and gluGetString are the library's own: they are read, not freed.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluErrorString")]
		[SuppressUnmanagedCodeSecurity]
		private static extern IntPtr gluErrorString(int errCode);

		/// <summary>
		/// Each overload casts its enum to int for the one native entry point and reads the
		/// null-terminated ANSI result into a managed string; an unrecognized code yields a null
		/// pointer and so a null string.
		/// </summary>
		public static string ErrorString(GLUErrors errCode) { return Marshal.PtrToStringAnsi(gluErrorString((int)errCode)); }

		public static string ErrorString(TessError errCode) { return Marshal.PtrToStringAnsi(gluErrorString((int)errCode)); }

		public static string ErrorString(NurbsError errCode) { return Marshal.PtrToStringAnsi(gluErrorString((int)errCode)); }

		#endregion

		#region Queries

		[DllImport(GLU_DLL, EntryPoint = "gluGetString")]
		[SuppressUnmanagedCodeSecurity]
		private static extern IntPtr gluGetString(StringName name);

		/// <summary>
		/// Copies the native string for the queried name into a managed string.
		/// </summary>
		public static string GetString(StringName name) { return Marshal.PtrToStringAnsi(gluGetString(name)); }

		#endregion
		#region Transformations
		
		[DllImport(GLU_DLL, EntryPoint = "gluOrtho2D")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void Ortho2D(double left, double right, double bottom, double top);

		/// <summary>
		/// Like Ortho2D, PickMatrix and LookAt, this multiplies the current OpenGL matrix rather
		/// than replacing it, so callers normally load identity first; fovy is in degrees.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluPerspective")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void Perspective(double fovy, double aspect, double zNear, double zFar);

		/// <summary>
		/// viewport must hold four ints: x, y, width and height.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluPickMatrix")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void PickMatrix(double x, double y, double width, double height, int[] viewport);

		[DllImport(GLU_DLL, EntryPoint = "gluLookAt")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void LookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz);

		/// <summary>
		/// Both matrices are 16 doubles in column-major order; the result is 1 on success and 0 on
		/// failure.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluProject")]
		[SuppressUnmanagedCodeSecurity]
		public static extern int Project(double objx, double objy, double objz, double[] modelMatrix, double[] projMatrix, int[] viewport, ref double winx, ref double winy, ref double winz);

		/// <summary>
		/// Inverts the product of projMatrix and modelMatrix; a singular product makes it return 0.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluUnProject")]
		[SuppressUnmanagedCodeSecurity]
		public static extern int UnProject(double winx, double winy, double winz, double[] modelMatrix, double[] projMatrix, int[] viewport, ref double objx, ref double objy, ref double objz);

		/// <summary>
		/// Runs the double version into locals and narrows each coordinate to float, so extra
		/// precision is lost and values beyond float range become infinity.
		/// </summary>
		public static int UnProject(double winx, double winy, double winz, double[] modelMatrix, double[] projMatrix, int[] viewport, ref float objx, ref float objy, ref float objz)
		{
			// Locals start at zero because C# requires ref arguments to be assigned before the
			// call.
			double tmpobjx= 0;double tmpobjy= 0;double tmpobjz= 0;
			int returnval = UnProject(winx, winy, winz, modelMatrix, projMatrix, viewport, ref tmpobjx, ref tmpobjy, ref tmpobjz); 
			objx = (float)tmpobjx;
			objy = (float)tmpobjy;
			objz = (float)tmpobjz;
			return returnval;
		}
		
		#endregion
		#region Mipmapping and Texture manipulation

		/// <summary>
		/// datain and dataout must be large enough for their width, height, format and type;
		/// returns 0 on success or a GLU error code.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluScaleImage")]
		[SuppressUnmanagedCodeSecurity]
		public static extern int ScaleImage(GL.TexPixelFormat format, int widthin, int heightin, GL.PixelType typein, byte[] datain, int widthout, int heightout, GL.PixelType typeout, byte[] dataout);

		[DllImport(GLU_DLL, EntryPoint = "gluBuild1DMipmaps")]
		[SuppressUnmanagedCodeSecurity]
		public static extern int Build1DMipmaps(GL.Tex1DTarget target, int components, int width, GL.TexPixelFormat format, GL.PixelType type, byte[] data);

		/// <summary>
		/// Same entry point as the overload above; only the managed type of components differs, and
		/// both are passed as an integer.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluBuild1DMipmaps")]
		[SuppressUnmanagedCodeSecurity]
		public static extern int Build1DMipmaps(GL.Tex1DTarget target, GL.TexInternalFormat components, int width, GL.TexPixelFormat format, GL.PixelType type, byte[] data);

		/// <summary>
		/// Builds and loads every mipmap level down to 1x1, rescaling to powers of two when needed;
		/// returns 0 on success.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluBuild2DMipmaps")]
		[SuppressUnmanagedCodeSecurity]
		public static extern int Build2DMipmaps(GL.Tex2DTarget target, int components, int width, int height, GL.TexPixelFormat format, GL.PixelType type, byte[] data);

		[DllImport(GLU_DLL, EntryPoint = "gluBuild2DMipmaps")]
		[SuppressUnmanagedCodeSecurity]
		public static extern int Build2DMipmaps(GL.Tex2DTarget target, GL.TexInternalFormat components, int width, int height, GL.TexPixelFormat format, GL.PixelType type, byte[] data);

		#endregion
		#region Quadrics

		/// <summary>
		/// Returns the native quadric handle that every Quadric call and shape below takes, or zero
		/// when out of memory; release it with DeleteQuadric.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluNewQuadric")]
		[SuppressUnmanagedCodeSecurity]
		public static extern IntPtr NewQuadric();

		[DllImport(GLU_DLL, EntryPoint = "gluDeleteQuadric")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void DeleteQuadric(IntPtr state);

		[DllImport(GLU_DLL, EntryPoint = "gluQuadricNormals")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void QuadricNormals(IntPtr quadObject, QuadricNormal normals);

		[DllImport(GLU_DLL, EntryPoint = "gluQuadricTexture")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void QuadricTexture(IntPtr quadObject, bool textureCoords);

		[DllImport(GLU_DLL, EntryPoint = "gluQuadricOrientation")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void QuadricOrientation(IntPtr quadObject, QuadricOrientation orientation);

		[DllImport(GLU_DLL, EntryPoint = "gluQuadricDrawStyle")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void QuadricDrawStyle(IntPtr quadObject, QuadricDrawStyle drawStyle);

		/// <summary>
		/// Drawn along the z axis from z = 0 to z = height; slices divide it around the axis and
		/// stacks along it.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluCylinder")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void Cylinder(IntPtr qobj, double baseRadius, double topRadius, double height, int slices, int stacks);

		[DllImport(GLU_DLL, EntryPoint = "gluDisk")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void Disk(IntPtr qobj, double innerRadius, double outerRadius, int slices, int loops);

		/// <summary>
		/// Angles are in degrees, measured clockwise from the +y axis.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluPartialDisk")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void PartialDisk(IntPtr qobj, double innerRadius, double outerRadius, int slices, int loops, double startAngle, double sweepAngle);

		[DllImport(GLU_DLL, EntryPoint = "gluSphere")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void Sphere(IntPtr qobj, double radius, int slices, int stacks);

		#endregion
		#region Polygon Tesselation

		/// <summary>
		/// The returned handle is also the key under which the object overloads file their
		/// GCHandles.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluNewTess")]
		[SuppressUnmanagedCodeSecurity]
		public static extern IntPtr NewTess();

		/// <summary>
		/// Does not touch tessHandles, so run TessEndPolygon first or handles recorded for this
		/// tessellator stay allocated.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluDeleteTess")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void DeleteTess(IntPtr tess);

		/// <summary>
		/// Contour calls belong between TessBeginPolygon and TessEndPolygon.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluTessBeginContour")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void TessBeginContour(IntPtr tess);

		[DllImport(GLU_DLL, EntryPoint = "gluTessEndContour")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void TessEndContour(IntPtr tess);

		[DllImport(GLU_DLL, EntryPoint = "gluTessEndPolygon")]
		[SuppressUnmanagedCodeSecurity]
		private static extern void gluTessEndPolygon(IntPtr tess);

		/// <summary>
		/// Ends the polygon, then frees the handles that the object overloads of TessBeginPolygon and TessVertex made for it
		/// </summary>
		public static void TessEndPolygon(IntPtr tess)
		{
			// The native end runs first because it fires the callbacks that may still resolve the
			// user data pointers; freeing the handles before it would leave those pointers
			// dangling.
			gluTessEndPolygon(tess);
			List<GCHandle> handles;
			// No entry means neither object overload was used for this tessellator, so there is
			// nothing to free.
			if (tessHandles.TryGetValue(tess, out handles))
			{
				// Removing the entry before freeing lets the next polygon on this tessellator
				// start with a new list.
				tessHandles.Remove(tess);
				foreach (GCHandle handle in handles)
					handle.Free();
			}
		}

		[DllImport(GLU_DLL, EntryPoint = "gluTessProperty")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void TessProperty(IntPtr tess, TessProperty which, double data);

		/// <summary>
		/// A normal of (0, 0, 0) lets the library compute it from the vertices.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluTessNormal")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void TessNormal(IntPtr tess, double x, double y, double z);

		[DllImport(GLU_DLL, EntryPoint = "gluGetTessProperty")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void GetTessProperty(IntPtr tess, TessProperty which, ref double data);

		/// <summary>
		/// The library writes the property value into data[0].
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluGetTessProperty")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void GetTessProperty(IntPtr tess, TessProperty which, double[] data);

		
		/// <summary>
		/// Convenient overload for TessProperty that passes a TessWinding enum rather than a double
		/// </summary>
		public static void TessProperty(IntPtr tess, TessProperty which, TessWinding winding) 
		{ 
			// The enum's numeric value becomes the double the library reads as the winding rule.
			TessProperty(tess, which, (double)winding); 
		}

		#endregion
		#region NURBS

		/// <summary>
		/// Returns a native NURBS renderer handle; release it with DeleteNurbsRenderer.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluNewNurbsRenderer")]
		[SuppressUnmanagedCodeSecurity]
		public static extern IntPtr NewNurbsRenderer();

		[DllImport(GLU_DLL, EntryPoint = "gluDeleteNurbsRenderer")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void DeleteNurbsRenderer(IntPtr nobj);

		/// <summary>
		/// BeginSurface and EndSurface bracket NurbsSurface calls, as BeginCurve and EndCurve
		/// bracket NurbsCurve; trims go between BeginTrim and EndTrim inside a surface.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluBeginSurface")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void BeginSurface(IntPtr nobj);

		[DllImport(GLU_DLL, EntryPoint = "gluBeginCurve")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void BeginCurve(IntPtr nobj);

		[DllImport(GLU_DLL, EntryPoint = "gluEndCurve")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void EndCurve(IntPtr nobj);

		[DllImport(GLU_DLL, EntryPoint = "gluEndSurface")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void EndSurface(IntPtr nobj);

		[DllImport(GLU_DLL, EntryPoint = "gluBeginTrim")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void BeginTrim(IntPtr nobj);

		[DllImport(GLU_DLL, EntryPoint = "gluEndTrim")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void EndTrim(IntPtr nobj);

		/// <summary>
		/// Reads count points from array, stride floats apart; type picks the layout of each trim
		/// point.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluPwlCurve")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void PwlCurve(IntPtr nobj, int count, float[] array, int stride, NurbsTrim type); 


		/// <summary>
		/// The number of control points is nknots - order, each stride floats apart in ctlarray;
		/// for example 8 knots at order 4 read 4 points.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluNurbsCurve")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void NurbsCurve(IntPtr nobj, int nknots, float[] knot, int stride, float[] ctlarray, int order, GL.Map1Target type);

		/// <summary>
		/// A multidimensional array is contiguous in memory, so it is read with the same stride
		/// layout as the flat overload.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluNurbsCurve")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void NurbsCurve(IntPtr nobj, int nknots, float[] knot, int stride, float[,,] ctlarray, int order, GL.Map1Target type);

		/// <summary>
		/// s_stride and t_stride are float offsets between neighboring control points in each
		/// direction; the grid is (sknot_count - sorder) by (tknot_count - torder) points.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluNurbsSurface")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void NurbsSurface(IntPtr nobj, int sknot_count, float[] sknot, int tknot_count, float[] tknot, int s_stride, int t_stride, float[] ctlarray, int sorder, int torder, GL.Map2Target type);

		[DllImport(GLU_DLL, EntryPoint = "gluNurbsSurface")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void NurbsSurface(IntPtr nobj, int sknot_count, float[] sknot, int tknot_count, float[] tknot, int s_stride, int t_stride, float[,,] ctlarray, int sorder, int torder, GL.Map2Target type);


		/// <summary>
		/// The matrices are 16 floats each and viewport four ints; the library uses them when
		/// automatic matrix loading is off.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluLoadSamplingMatrices")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void LoadSamplingMatrices(IntPtr nobj, float[] modelMatrix, float[] projMatrix, int[] viewport);

		[DllImport(GLU_DLL, EntryPoint = "gluNurbsProperty")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void NurbsProperty(IntPtr nobj, NurbsProperty property, float valuex);

		/// <summary>
		/// The library writes the value into valuex[0].
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluGetNurbsProperty")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void GetNurbsProperty(IntPtr nobj, NurbsProperty property, float[] valuex);

		/// <summary>
		/// Convenient overload for NurbsProperty that passes a NurbsDisplay enum rather than a float
		/// </summary>
		public static void NurbsProperty(IntPtr nobj, NurbsProperty property, NurbsDisplay value) { NurbsProperty(nobj, property, (float)value); }

		/// <summary>
		/// Convenient overload for NurbsProperty that passes a NurbsSampling enum rather than a float
		/// </summary>
		public static void NurbsProperty(IntPtr nobj, NurbsProperty property, NurbsSampling value) { NurbsProperty(nobj, property, (float)value); }

		/// <summary>
		/// Convenient overload for NurbsProperty that passes a bool and converts it to 1.0 or 0.0 for you
		/// </summary>
		public static void NurbsProperty(IntPtr nobj, NurbsProperty property, bool value) { NurbsProperty(nobj, property, value ? 1.0f : 0.0f); }

		#endregion
		#region Callbacks

		/// <summary>
		/// BeginPolygon and EndPolygon bind the native calls directly, so EndPolygon does not free
		/// handles kept in tessHandles.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluBeginPolygon")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void BeginPolygon(IntPtr tess);

		[DllImport(GLU_DLL, EntryPoint = "gluNextContour")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void NextContour(IntPtr tess, ContourType type);

		[DllImport(GLU_DLL, EntryPoint = "gluEndPolygon")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void EndPolygon(IntPtr tess);
		
		/// <summary>
		/// data is handed back unchanged to the callbacks that take user data; IntPtr.Zero passes
		/// none.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluTessBeginPolygon")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void TessBeginPolygon(IntPtr tess, IntPtr data);

		/// <summary>
		/// Handles to the user objects of each tessellator's polygon, kept until TessEndPolygon
		/// </summary>
		private static readonly Dictionary<IntPtr, List<GCHandle>> tessHandles = new Dictionary<IntPtr, List<GCHandle>>();

		/// <summary>
		/// GCHandle.Alloc with the default type makes a normal handle that keeps data alive without
		/// pinning it; a callback gets the object back with GCHandle.FromIntPtr(ptr).Target.
		/// </summary>
		private static IntPtr ToTessData(IntPtr tess, object data)
		{
			List<GCHandle> handles;
			// The list is created on the first object passed for this tessellator.
			if (!tessHandles.TryGetValue(tess, out handles))
				tessHandles.Add(tess, handles = new List<GCHandle>());
			GCHandle handle = GCHandle.Alloc(data);
			handles.Add(handle);
			// The pointer is an opaque handle value, not the address of the object.
			return GCHandle.ToIntPtr(handle);
		}

		/// <summary>
		/// Overload function for TessBeginPolygon that accepts a user defined object, which we then convert to an IntPtr for you
		/// </summary>
		public static void TessBeginPolygon(IntPtr tess, object data)
		{
			IntPtr ptr = ToTessData(tess, data);
			TessBeginPolygon(tess, ptr);
		}

		/// <summary>
		/// coords holds the x, y and z of the vertex.
		/// </summary>
		[DllImport(GLU_DLL, EntryPoint = "gluTessVertex")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void TessVertex(IntPtr tess, double[] coords, IntPtr data);

		/// <summary>
		/// Overload function for TessVertex that accepts a user defined object, which we then convert to an IntPtr for you
		/// </summary>
		public static void TessVertex(IntPtr tess, double[] coords, object data)
		{
			// Each call allocates a new handle, even for an object passed before; all of them are
			// freed together at TessEndPolygon.
			IntPtr ptr = ToTessData(tess, data);
			TessVertex(tess, coords, ptr);
		}

		[DllImport(GLU_DLL, EntryPoint = "gluNurbsCallback")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void NurbsCallback(IntPtr nobj, NurbsCallbackType which, IntPtr fn);

		/// <summary>
		/// Overload function for NurbsCallback that converts delegates to IntPtr's for you
		/// </summary>
		public static void NurbsCallback(IntPtr nobj, NurbsCallbackType which, Delegate fn)
		{
			// GetFunctionPointerForDelegate does not keep fn alive: the caller must hold a
			// reference to the delegate while the library may call it, and its signature must
			// match the native callback.
			IntPtr fnPtr = Marshal.GetFunctionPointerForDelegate(fn);
			NurbsCallback(nobj, which, fnPtr);
		}

		[DllImport(GLU_DLL, EntryPoint = "gluQuadricCallback")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void QuadricCallback(IntPtr qobj, QuadricCallbackType which, IntPtr fn);

		/// <summary>
		/// Overload function for QuadricCallback that converts delegates to IntPtr's for you
		/// </summary>
		public static void QuadricCallback(IntPtr qobj, QuadricCallbackType which, Delegate fn)
		{
			// The same lifetime rule as NurbsCallback applies to fn here.
			IntPtr fnPtr = Marshal.GetFunctionPointerForDelegate(fn);
			QuadricCallback(qobj, which, fnPtr);
		}

		[DllImport(GLU_DLL, EntryPoint = "gluTessCallback")]
		[SuppressUnmanagedCodeSecurity]
		public static extern void TessCallback(IntPtr tess, TessCallbackType which, IntPtr fn);

		/// <summary>
		/// Overload function for TessCallback that converts delegates to IntPtr's for you
		/// </summary>
		public static void TessCallback(IntPtr tess, TessCallbackType which, Delegate callBackFunc)
		{
			// Keep callBackFunc referenced for as long as this tessellator can call it.
			IntPtr fnPtr = Marshal.GetFunctionPointerForDelegate(callBackFunc);
			TessCallback(tess, which, fnPtr);
		}

		#endregion
		#region NET Specific Functions

		/// <summary>
		/// Casts the value of GL.gl.GetError to GLUErrors, so both share one numeric space.
		/// </summary>
		public static GLUErrors GetGLUError() { return (GLUErrors)GL.gl.GetError(); }

		/// <summary>
		/// Maps object coordinates to window coordinates with the matrices and viewport GL.gl
		/// reports; the native success flag is not returned.
		/// </summary>
		public static float[] Project(float objX, float objY, float objZ)
		{
			// Array elements can be passed by ref, so the native call fills the three slots in
			// place.
			double[] resultAsDouble = new double[3];
			Project(objX, objY, objZ, GL.gl.CurrentModelviewMatrixDouble, GL.gl.CurrentProjectionMatrixDouble, GL.gl.CurrentViewport, ref resultAsDouble[0], ref resultAsDouble[1], ref resultAsDouble[2]);
			float[] result = new float[3]; result[0] = (float)resultAsDouble[0]; result[1] = (float)resultAsDouble[1]; result[2] = (float)resultAsDouble[2];
			return result;
		}

		/// <summary>
		/// With the default depth range, winZ 0 gives the point on the near plane and winZ 1 the
		/// point on the far plane.
		/// </summary>
		public static float[] UnProject(float winX, float winY, float winZ)
		{
			double[] resultAsDouble = new double[3];
			glu.UnProject(winX, winY, winZ, GL.gl.CurrentModelviewMatrixDouble, GL.gl.CurrentProjectionMatrixDouble, GL.gl.CurrentViewport, ref resultAsDouble[0], ref resultAsDouble[1], ref resultAsDouble[2]);
			// Each double is narrowed to float, so precision beyond float is lost.
			float[] result = new float[3]; result[0] = (float)resultAsDouble[0]; result[1] = (float)resultAsDouble[1]; result[2] = (float)resultAsDouble[2];
			return result;
		}
		#endregion
		#region GLU 1.3 Functions

		// Tesselation

		public const double TESS_MAX_COORD = 1.0e150;

		#endregion

	}
}
