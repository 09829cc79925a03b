using System;

namespace WGL
{
	/// <summary>
	/// OutlinefontFormat.
	/// </summary>
	[Flags]
	public enum OutlineFontFormat : int
	{
		/// <summary>Draw outline by line.</summary>
		LINES = 0,
		/// <summary>Draw outline by polygon.</summary>
		POLYGONS = 1
	}
}
