/*
 * Windows extension name for specular fog with texturing.
 */
using System;
namespace GL
{
    [Flags]
    public enum WINSpecularFogFlags : uint {
        FOG_SPECULAR_TEXTURE_WIN = 33004,
    }
}
