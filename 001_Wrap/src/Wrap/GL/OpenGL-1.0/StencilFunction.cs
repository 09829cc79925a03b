/*
 * Comparison tests for glStencilFunc, comparing the masked reference value with the stored
 * stencil.
 */
using System;
namespace GL
{
    [Flags]
    public enum StencilFunction : uint {
        NEVER = 512,
        LESS = 513,
        EQUAL = 514,
        LEQUAL = 515,
        GREATER = 516,
        NOTEQUAL = 517,
        GEQUAL = 518,
        ALWAYS = 519,
    }
}
