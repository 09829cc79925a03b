/*
 * glShadeModel choices: one color per primitive, or colors interpolated across it.
 */
using System;
namespace GL
{
    [Flags]
    public enum ShadingModel : uint {
        FLAT = 7424,
        SMOOTH = 7425,
    }
}
