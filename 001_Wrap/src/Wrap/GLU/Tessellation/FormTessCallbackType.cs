/*
 * Tessellator callback kinds for gluTessCallback; each _DATA variant receives the user polygon
 * data as an extra argument.
 */
using System;


namespace GLU
{
    [Flags]
    public enum TessCallbackType : int
    {
        BEGIN = 100100,
        VERTEX = 100101,
        END = 100102,
        ERROR = 100103,
        EDGE_FLAG = 100104,
        COMBINE = 100105,
        BEGIN_DATA = 100106,
        VERTEX_DATA = 100107,
        END_DATA = 100108,
        ERROR_DATA = 100109,
        EDGE_FLAG_DATA = 100110,
        COMBINE_DATA = 100111,
    }

}
