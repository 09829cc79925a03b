/*
 * Winding rules deciding which regions are inside from winding numbers.
 */
using System;


namespace GLU
{
    [Flags]
    public enum TessWinding : int
    {
        ODD = 100130,
        NONZERO = 100131,
        POSITIVE = 100132,
        NEGATIVE = 100133,
        ABS_GEQ_TWO = 100134,
    }

}
