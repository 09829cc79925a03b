namespace WGL
{
	/// <summary>
	/// Fixed-point number (16.16).
	/// </summary>
	public struct FIXED
	{
		/// <summary>Fractional part.</summary>
		public ushort fract;
		/// <summary>Integer part.</summary>
		public short value;

		/// <summary>Returns the number as a float.</summary>
		public float ToFloat()
		{
			return value + fract / 65536f;
		}

		/// <summary>Returns the number as a double.</summary>
		public double ToDouble()
		{
			return value + fract / 65536d;
		}
	}
}
