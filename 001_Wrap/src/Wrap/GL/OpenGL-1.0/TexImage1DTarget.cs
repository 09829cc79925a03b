/*
 * glTexImage1D targets; PROXY_TEXTURE_1D checks whether an image would fit, allocating nothing.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexImage1DTarget : uint {
        TEXTURE_1D = 3552,
        PROXY_TEXTURE_1D = 32867,
    }
}
