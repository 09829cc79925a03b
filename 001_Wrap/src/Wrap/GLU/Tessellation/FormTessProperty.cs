/*
 * gluTessProperty names: winding rule, boundary-only output, and merge tolerance.
 */
using System;


namespace GLU
{
    [Flags]
    public enum TessProperty : int
    {
        WINDING_RULE = 100140,
        BOUNDARY_ONLY = 100141,
        TOLERANCE = 100142,
    }

}
