using System.Runtime.InteropServices;

namespace WGL
{
	/// <summary>
	/// Point (fixed-point).
	/// </summary>
	public struct POINTFX
	{
		/// <summary>X coordinate.</summary>
		[MarshalAs(UnmanagedType.Struct)]
		public FIXED x;
		/// <summary>Y coordinate.</summary>
		[MarshalAs(UnmanagedType.Struct)]
		public FIXED y;

		/// <summary>Returns the point as {x, y}.</summary>
		public double[] ToDoubleArray()
		{
			return new double[] { x.ToDouble(), y.ToDouble() };
		}
	}
}
