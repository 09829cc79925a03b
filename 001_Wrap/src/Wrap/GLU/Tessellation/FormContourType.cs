/*
 * Contour orientation hints for gluNextContour, including unknown.
 */
using System;


namespace GLU
{
    [Flags]
    public enum ContourType : int
    {
        CW = 100120,
        CCW = 100121,
        INTERIOR = 100122,
        EXTERIOR = 100123,
        UNKNOWN = 100124,
    }

}
