/*
 * Minification filters; in MIPMAP names, the first word filters texels, the second picks levels.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexMinFilter : uint {
        NEAREST = 9728,
        LINEAR = 9729,
        NEAREST_MIPMAP_NEAREST = 9984,
        LINEAR_MIPMAP_NEAREST = 9985,
        NEAREST_MIPMAP_LINEAR = 9986,
        LINEAR_MIPMAP_LINEAR = 9987,
    }
}
