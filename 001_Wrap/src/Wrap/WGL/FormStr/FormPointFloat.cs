namespace WGL
{
	/// <summary>
	/// Point(float)
	/// </summary>
	public struct PointFloat
	{
		/// <summary>X coordinate.</summary>
		public float x;
		/// <summary>Y coordinate.</summary>
		public float y;		
	}
}
