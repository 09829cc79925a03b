/*
 * Component types for pixel data; BITMAP packs one bit per pixel.
 */
using System;
namespace GL
{
    [Flags]
    public enum PixelType : uint {
        BITMAP = 6656,
        BYTE = 5120,
        UNSIGNED_BYTE = 5121,
        SHORT = 5122,
        UNSIGNED_SHORT = 5123,
        INT = 5124,
        UNSIGNED_INT = 5125,
        FLOAT = 5126,
    }
}
