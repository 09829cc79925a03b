/*
 * Properties set through gluNurbsProperty: matrix loading, culling, tolerances, display and
 * sampling method, and U and V steps.
 */
using System;


namespace GLU
{
    [Flags]
    public enum NurbsProperty : int
    {
        AUTO_LOAD_MATRIX = 100200,
        CULLING = 100201,
        SAMPLING_TOLERANCE = 100203,
        DISPLAY_MODE = 100204,
        PARAMETRIC_TOLERANCE = 100202,
        SAMPLING_METHOD = 100205,
        U_STEP = 100206,
        V_STEP = 100207,
    }

}
