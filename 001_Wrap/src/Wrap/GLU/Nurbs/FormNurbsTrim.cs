/*
 * Trim curve types: two-dimensional or homogeneous three-component points.
 */
using System;


namespace GLU
{
    [Flags]
    public enum NurbsTrim : int
    {
        MAP1_TRIM_2 = 100210,
        MAP1_TRIM_3 = 100211,
    }

}
