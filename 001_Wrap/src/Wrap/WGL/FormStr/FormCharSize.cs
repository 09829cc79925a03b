namespace WGL
{
	/// <summary>
	/// Character size.
	/// </summary>
	public struct CharSize
	{
		/// <summary>Character width.</summary>
		public long cx;
		/// <summary>Character height.</summary>
		public long cy;		
    }
}
