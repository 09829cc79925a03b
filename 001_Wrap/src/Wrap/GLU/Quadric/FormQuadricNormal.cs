/*
 * Quadric normals: per vertex, per face, or none generated.
 */
using System;


namespace GLU
{
    [Flags]
    public enum QuadricNormal : int
    {
        SMOOTH = 100000,
        FLAT = 100001,
        NONE = 100002,
    }

}
