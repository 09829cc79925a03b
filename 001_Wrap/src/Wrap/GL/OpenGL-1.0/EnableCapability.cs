/*
 * Gives OpenGL capability codes as uint values. Each member is one code, not a bit; for example,
 * BLEND is 3042.
 */
using System;
namespace GL
{
    [Flags]
    public enum EnableCapability : uint {
        CULL_FACE = 2884,
        LIGHTING = 2896,
        DEPTH_TEST = 2929,
        NORMALIZE = 2977,
        BLEND = 3042,
        TEXTURE_GEN_S = 3168,
        TEXTURE_GEN_T = 3169,
        TEXTURE_GEN_R = 3170,
        TEXTURE_GEN_Q = 3171,
        TEXTURE_2D = 3553,
        POLYGON_OFFSET_FILL = 32823,
    }
}
