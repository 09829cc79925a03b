/*
 * Gives ten light parameter codes in order, from AMBIENT at 4608 to QUADRATIC_ATTENUATION at 4617.
 */
using System;
namespace GL
{
    [Flags]
    public enum LightParameter : uint {
        AMBIENT = 4608,
        DIFFUSE = 4609,
        SPECULAR = 4610,
        POSITION = 4611,
        SPOT_DIRECTION = 4612,
        SPOT_EXPONENT = 4613,
        SPOT_CUTOFF = 4614,
        CONSTANT_ATTENUATION = 4615,
        LINEAR_ATTENUATION = 4616,
        QUADRATIC_ATTENUATION = 4617,
    }
}
