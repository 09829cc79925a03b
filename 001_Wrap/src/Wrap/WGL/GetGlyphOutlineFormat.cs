/*
 * Format codes for GetGlyphOutline; GLYPH_INDEX and UNHINTED are bit flags that can be added to a
 * base format.
 */
namespace WGL
{
    /// <summary>
    /// Glyph Outline Format
    /// </summary>
    public enum GetGlyphOutlineFormat : uint
    {
        METRICS = 0,
        BITMAP = 1,
        NATIVE = 2,
        BEZIER = 3,
        GRAY2_BITMAP = 4,
        GRAY4_BITMAP = 5,
        GRAY8_BITMAP = 6,
        GLYPH_INDEX = 128,
        UNHINTED = 0x100
    }
}
