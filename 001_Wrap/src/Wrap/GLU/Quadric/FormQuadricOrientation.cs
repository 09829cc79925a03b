/*
 * Which way quadric normals point: outward or inward.
 */
using System;


namespace GLU
{
    [Flags]
    public enum QuadricOrientation : int
    {
        OUTSIDE = 100020,
        INSIDE = 100021,
    }

}
