using System.Runtime.InteropServices;

namespace WGL
{
	/// <summary>
	/// TTPOLYGONHEADER
	/// </summary>
	public struct TTPOLYGONHEADER
	{
		/// <summary>Length in bytes of this polygon complex buffer.</summary>
		public int countBuffer;
		/// <summary>Method of access to these outlines.</summary>
		public int type;
		/// <summary>Start of outlines.</summary>
		[MarshalAs(UnmanagedType.Struct)]
		public POINTFX start;
	}
}
