/*
 * Texture environment functions combining texel color with fragment color.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexEnvMode : int {
        MODULATE = 8448,
        DECAL = 8449,
        BLEND = 3042,
        REPLACE = 7681,
    }
}
