/*
 * The two-dimensional texture target, as a type of its own.
 */
using System;
namespace GL
{
    [Flags]
    public enum Tex2DTarget : uint {
        TEXTURE_2D = 3553,
    }
}
