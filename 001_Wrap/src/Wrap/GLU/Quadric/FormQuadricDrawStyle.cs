/*
 * Quadric draw styles: points, lines, filled, or silhouette edges only.
 */
using System;


namespace GLU
{
    [Flags]
    public enum QuadricDrawStyle : int
    {
        POINT = 100010,
        LINE = 100011,
        FILL = 100012,
        SILHOUETTE = 100013,
    }

}
