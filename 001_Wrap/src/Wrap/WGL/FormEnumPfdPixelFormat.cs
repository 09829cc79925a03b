using System;

namespace WGL
{
	/// <summary>
	/// Pixel Format.
	/// </summary>
	[Flags]
	public enum PfdPixelFormat : uint
	{
		/// <summary>The buffer is double-buffered. This flag and PFD_SUPPORT_GDI are mutually exclusive in the current generic implementation.</summary>
		DOUBLEBUFFER = 1,
		/// <summary>The buffer is stereoscopic. This flag is not likely to be supported in the current generic implementation.</summary>
		STEREO = 2,
		/// <summary>The buffer can draw to a window or device surface.</summary>
		DRAW_TO_WINDOW = 4,
		/// <summary>The buffer can draw to a memory bitmap.</summary>
		DRAW_TO_BITMAP = 8,
		/// <summary>The buffer supports GDI drawing.</summary>
		SUPPORT_GDI = 16,
		/// <summary>The buffer supports OpenGL drawing.</summary>
		SUPPORT_OPENGL = 32,
		/// <summary>The pixel format is supported by the GDI software implementation, which is also known as the generic implementation.</summary>
		GENERIC_FORMAT = 64,
		/// <summary>The buffer uses RGBA pixels on a palette-managed device; a logical palette is required.</summary>
		NEED_PALETTE = 128,
		/// <summary>The hardware supports one hardware palette only, which must be the system palette.</summary>
		NEED_SYSTEM_PALETTE = 256,
		/// <summary>Pixel format is exchanged. Swaps the back buffer contents to the front.</summary>
		SWAP_EXCHANGE = 512,
		/// <summary>Copies the back buffer contents to the front; the back buffer contents are not changed.</summary>
		SWAP_COPY = 1024,
		/// <summary>Pixel format contains extended pixel formats, such as transparent overlay.</summary>
		SWAP_LAYER_BUFFERS = 2048,
		/// <summary>Pixel format is supported by a device driver that accelerates the generic implementation.</summary>
		GENERIC_ACCELERATED = 4096,
		/// <summary>Pixel format supports DirectDraw acceleration.</summary>
		SUPPORT_DIRECTDRAW = 8192,
		/// <summary>The requested pixel format can either have or not have a depth buffer. To select a driver that does not support a depth buffer, you must specify PFD_DEPTH_DONTCARE.
		/// Requesting this capability when the pixel format or driver does not support it will not fail.</summary>
		PFD_DEPTH_DONTCARE = 0x20000000,
		/// <summary>The requested pixel format can be either single- or double-buffered.
		/// Requesting this capability when the pixel format or driver does not support it will not fail.</summary>
		PFD_DOUBLEBUFFER_DONTCARE = 0x40000000,
		/// <summary>The requested pixel format can be either monoscopic or stereoscopic.
		/// Requesting this capability when the pixel format or driver does not support it will not fail.</summary>
		PFD_STEREO_DONTCARE = 0x80000000
	}
}
