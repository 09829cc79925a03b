/*
 * Which buffer glCopyPixels copies: color, depth or stencil values.
 */
using System;
namespace GL
{
    [Flags]
    public enum PixelCopyType : uint {
        COLOR = 6144,
        DEPTH = 6145,
        STENCIL = 6146,
    }
}
