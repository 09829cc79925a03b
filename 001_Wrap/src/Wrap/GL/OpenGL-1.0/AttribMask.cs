/*
 * Each member is a single bit, so masks combine with |; for example, POINT_BIT | LINE_BIT is 6.
 */
using System;
namespace GL
{
    [Flags]
    public enum AttribMask : uint {
        POINT_BIT = 2,
        LINE_BIT = 4,
        POLYGON_BIT = 8,
        LIGHTING_BIT = 64,
        ENABLE_BIT = 8192,
        COLOR_BUFFER_BIT = 16384,
    }
}
