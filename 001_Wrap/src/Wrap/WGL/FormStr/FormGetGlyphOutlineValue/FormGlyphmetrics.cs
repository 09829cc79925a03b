using System;
using System.Runtime.InteropServices;

namespace WGL
{
	/// <summary>
	/// Glyph metrics
	/// </summary>
	public struct Glyphmetrics
	{
		/// <summary>Width of grid fit.</summary>
		public int blackBoxX;
		/// <summary>Height of grid fit.</summary>
		public int blackBoxY;
		/// <summary>Origin of grid fit, in whole device units (a POINT).</summary>
		public System.Drawing.Point glyphOrigin;
		/// <summary>X incremental.</summary>
		public Int16 cellIncX;
		/// <summary>Y incremental.</summary>
		public Int16 cellIncY;		
	}
}
