/*
 * Material properties settable through glMaterial; AMBIENT_AND_DIFFUSE sets both colors in one
 * call.
 */
using System;
namespace GL
{
    [Flags]
    public enum MaterialParameter : uint {
        EMISSION = 5632,
        SHININESS = 5633,
        AMBIENT_AND_DIFFUSE = 5634,
        COLOR_INDEXES = 5635,
        AMBIENT = 4608,
        DIFFUSE = 4609,
        SPECULAR = 4610,
    }
}
