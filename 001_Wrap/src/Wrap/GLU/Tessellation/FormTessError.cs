/*
 * Tessellator error codes; ERROR1 to ERROR6 share values with the six descriptive names, giving
 * those codes two names each.
 */
using System;


namespace GLU
{
    [Flags]
    public enum TessError : int
    {
        ERROR1 = 100151,
        ERROR2 = 100152,
        ERROR3 = 100153,
        ERROR4 = 100154,
        ERROR5 = 100155,
        ERROR6 = 100156,
        ERROR7 = 100157,
        ERROR8 = 100158,
        MISSING_BEGIN_POLYGON = 100151,
        MISSING_BEGIN_CONTOUR = 100152,
        MISSING_END_POLYGON = 100153,
        MISSING_END_CONTOUR = 100154,
        COORD_TOO_LARGE = 100155,
        NEED_COMBINE_CALLBACK = 100156,
    }

}
