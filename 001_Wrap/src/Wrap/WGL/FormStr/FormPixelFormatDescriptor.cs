using System.Runtime.InteropServices;

namespace WGL
{
	/// <summary>
	/// Pixel format of a drawing surface (PIXELFORMATDESCRIPTOR).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class PixelFormatDescriptor
	{
		/// <summary>Size of this structure.</summary>
		public ushort nSize;
		/// <summary>Version of this structure (1).</summary>
		public ushort nVersion;
		/// <summary>Properties of the pixel buffer.</summary>
		public PfdPixelFormat dwFlags;
		/// <summary>Type of pixel data (PfdPixelType).</summary>
		public byte iPixelType;
		/// <summary>Color bits, excluding alpha.</summary>
		public byte cColorBits;
		public byte cRedBits;
		public byte cRedShift;
		public byte cGreenBits;
		public byte cGreenShift;
		public byte cBlueBits;
		public byte cBlueShift;
		public byte cAlphaBits;
		public byte cAlphaShift;
		public byte cAccumBits;
		public byte cAccumRedBits;
		public byte cAccumGreenBits;
		public byte cAccumBlueBits;
		public byte cAccumAlphaBits;
		/// <summary>Depth buffer bits.</summary>
		public byte cDepthBits;
		public byte cStencilBits;
		public byte cAuxBuffers;
		/// <summary>Layer type (PfdLayerType).</summary>
		public byte iLayerType;
		public byte bReserved;
		public uint dwLayerMask;
		public uint dwVisibleMask;
		public uint dwDamageMask;

		/// <summary>
		/// RGBA, double buffered, drawing to a window with OpenGL, 32-bit color and a 24-bit depth buffer.
		/// </summary>
		public PixelFormatDescriptor()
		{
			nSize = (ushort)Marshal.SizeOf(typeof(PixelFormatDescriptor));
			nVersion = 1;
			dwFlags = PfdPixelFormat.DRAW_TO_WINDOW | PfdPixelFormat.SUPPORT_OPENGL | PfdPixelFormat.DOUBLEBUFFER;
			iPixelType = (byte)PfdPixelType.RGBA;
			cColorBits = 32;
			cDepthBits = 24;
			iLayerType = (byte)PfdLayerType.MAIN_PLANE;
		}
	}
}
