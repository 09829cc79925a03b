namespace WGL
{
	/// <summary>
	/// Glyph metrics(float)
	/// </summary>
	public struct GlyphMetricsFloat
	{
		/// <summary>Width of grid fit.</summary>
		public float blackBoxX;
		/// <summary>Height of grid fit.</summary>
		public float blackBoxY;
		/// <summary>Origin of grid fit.</summary>
		public PointFloat glyphOrigin;
		/// <summary>X incremental.</summary>
		public float cellIncX;
		/// <summary>Y incremental.</summary>
		public float cellIncY;		
	}
}
