/*
 * How glPolygonMode rasterizes polygons: vertices as points, edges as lines, or filled.
 */
using System;
namespace GL
{
    [Flags]
    public enum PolygonMode : uint {
        POINT = 6912,
        LINE = 6913,
        FILL = 6914,
    }
}
