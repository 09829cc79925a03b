using System.Runtime.InteropServices;

namespace WGL
{
	/// <summary>
	/// Transformation matrix
	/// </summary>
	public struct MAT2
	{
		/// <summary>eM11 matrix.</summary><remarks>The specified values are fixed-point numbers.</remarks>
		[MarshalAs(UnmanagedType.Struct)]
		public FIXED eM11;
		/// <summary>eM12 matrix.</summary><remarks>The specified values are fixed-point numbers.</remarks>
		[MarshalAs(UnmanagedType.Struct)]
		public FIXED eM12;
		/// <summary>eM21 matrix.</summary><remarks>The specified values are fixed-point numbers.</remarks>
		[MarshalAs(UnmanagedType.Struct)]
		public FIXED eM21;
		/// <summary>eM22 matrix.</summary><remarks>The specified values are fixed-point numbers.</remarks>
		[MarshalAs(UnmanagedType.Struct)]
		public FIXED eM22;		
	}
}
