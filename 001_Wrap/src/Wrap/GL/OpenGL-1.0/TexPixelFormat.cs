/*
 * Pixel layouts accepted for texture images; unlike PixelFormat it omits stencil, depth and BGRA.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexPixelFormat : uint {
        COLOR_INDEX = 6400,
        RED = 6403,
        GREEN = 6404,
        BLUE = 6405,
        ALPHA = 6406,
        RGB = 6407,
        RGBA = 6408,
        LUMINANCE = 6409,
        LUMINANCE_ALPHA = 6410,
    }
}
