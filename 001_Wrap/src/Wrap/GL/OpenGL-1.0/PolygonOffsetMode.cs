/*
 * Polygon offset factor and units, plus enables for point, line and fill rasterization.
 */
using System;
namespace GL
{
    [Flags]
    public enum PolygonOffsetMode : uint {
        POLYGON_OFFSET_FACTOR = 32824,
        POLYGON_OFFSET_UNITS = 10752,
        POLYGON_OFFSET_POint = 10753,
        POLYGON_OFFSET_LINE = 10754,
        POLYGON_OFFSET_FILL = 32823,
    }
}
