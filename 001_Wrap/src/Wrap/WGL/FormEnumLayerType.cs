using System;

namespace WGL
{
	/// <summary>
	/// Layer Type.
	/// </summary>
	[Flags]
	public enum PfdLayerType : uint
	{
		/// <summary>Main plane.</summary>
		MAIN_PLANE = 0,
		/// <summary>Overlay plane 1.</summary>
		OVERLAY_PLANE = 1,
		/// <summary>Underlay plane.</summary>
		UNDERLAY_PLANE = 0xFF// (-1) 
	}
}
