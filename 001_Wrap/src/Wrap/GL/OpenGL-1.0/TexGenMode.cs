/*
 * glTexGen coordinate generation: eye-plane, object-plane, or sphere-map.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexGenMode : int {
        EYE_LINEAR = 9216,
        OBJECT_LINEAR = 9217,
        SPHERE_MAP = 9218,
    }
}
