/*
 * The one-dimensional texture target, as a type of its own.
 */
using System;
namespace GL
{
    [Flags]
    public enum Tex1DTarget : uint {
        TEXTURE_1D = 3552,
    }
}
