/*
 * Lookup tables loaded by glPixelMap, named source to destination: I_TO_R maps color index to red,
 * S_TO_S stencil to stencil.
 */
using System;
namespace GL
{
    [Flags]
    public enum PixelMap : uint {
        PIXEL_MAP_I_TO_I = 3184,
        PIXEL_MAP_S_TO_S = 3185,
        PIXEL_MAP_I_TO_R = 3186,
        PIXEL_MAP_I_TO_G = 3187,
        PIXEL_MAP_I_TO_B = 3188,
        PIXEL_MAP_I_TO_A = 3189,
        PIXEL_MAP_R_TO_R = 3190,
        PIXEL_MAP_G_TO_G = 3191,
        PIXEL_MAP_B_TO_B = 3192,
        PIXEL_MAP_A_TO_A = 3193,
    }
}
