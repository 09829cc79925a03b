/*
 * Wrap modes: CLAMP limits coordinates to 0..1, REPEAT keeps the fraction.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexWrapMode : int {
        CLAMP = 10496,
        REPEAT = 10497,
    }
}
