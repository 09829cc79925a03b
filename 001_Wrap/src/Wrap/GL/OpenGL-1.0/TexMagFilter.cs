/*
 * Filters for magnified textures: nearest texel or linear blend of neighbors.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexMagFilter : uint {
        NEAREST = 9728,
        LINEAR = 9729,
    }
}
