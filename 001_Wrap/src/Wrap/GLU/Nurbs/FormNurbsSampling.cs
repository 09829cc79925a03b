/*
 * NURBS sampling methods: by pixel path length, parametric error, or domain distance.
 */
using System;


namespace GLU
{
    [Flags]
    public enum NurbsSampling : int
    {
        PATH_LENGTH = 100215,
        PARAMETRIC_ERROR = 100216,
        DOMAIN_DISTANCE = 100217,
    }

}
