/*
 * Each member is one primitive code, used alone; TRIANGLES is 4 and QUADS is 7.
 */
using System;
namespace GL
{
    [Flags]
    public enum BeginMode : uint {
        POINTS = 0,
        LINES = 1,
        TRIANGLES = 4,
        TRIANGLE_STRIP = 5,
        TRIANGLE_FAN = 6,
        QUADS = 7,
    }
}
