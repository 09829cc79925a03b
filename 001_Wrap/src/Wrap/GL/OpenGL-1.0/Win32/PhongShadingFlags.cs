/*
 * Windows extension names for Phong shading and its quality hint.
 */
using System;
namespace GL
{
    [Flags]
    public enum WINPhongShadingFlags : uint {
        PHONG_WIN = 33002,
        PHONG_HINT_WIN = 33003,
    }
}
