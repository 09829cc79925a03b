using System;

namespace WGL
{
	/// <summary>
	/// TTPOLYCURVEHEADER
	/// </summary>
	public struct TTPOLYCURVEHEADER
	{
		/// <summary>Either TT_PRIM_LINE or TT_PRIM_QSPLINE. Throughout the interface, curves are referred to as line and spline curves; the latter have control points.</summary>
		public Int16 type;
		/// <summary>Will be a valid cardinality (i.e., &gt; 0).</summary>
		public Int16 countPFX;
	}
}
