using System;

namespace WGL
{
	/// <summary>
	/// Pixel Type.
	/// </summary>
	[Flags]
	public enum PfdPixelType : uint
	{
		/// <summary>RGBA pixel values.</summary>
		RGBA = 0,
		/// <summary>Color-index values.</summary>
		COLORINDEX = 1
	}
}
