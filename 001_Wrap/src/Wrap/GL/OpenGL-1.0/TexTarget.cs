/*
 * Texture targets for binding and enabling: one- or two-dimensional.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexTarget : uint {
        TEXTURE_1D = 3552,
        TEXTURE_2D = 3553,
    }
}
