namespace WGL
{
	/// <summary>
	/// Character size.
	/// </summary>
	public struct CharSize
	{
		/// <summary>Character width.</summary>
		public int cx;
		/// <summary>Character height.</summary>
		public int cy;		
    }
}
