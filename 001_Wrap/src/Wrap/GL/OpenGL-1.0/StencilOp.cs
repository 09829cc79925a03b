/*
 * Actions glStencilOp takes on stored stencil values; ZERO clears them to 0.
 */
using System;
namespace GL
{
    [Flags]
    public enum StencilOp : uint {
        ZERO = 0,
        KEEP = 7680,
        REPLACE = 7681,
        INCR = 7682,
        DECR = 7683,
        INVERT = 5386,
    }
}
