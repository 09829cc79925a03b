/*
 * Texture object queries: priority, residency, and currently bound 1D or 2D texture.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexObjectFlags : uint {
        TEXTURE_PRIORITY = 32870,
        TEXTURE_RESIDENT = 32871,
        TEXTURE_BINDING_1D = 32872,
        TEXTURE_BINDING_2D = 32873,
    }
}
