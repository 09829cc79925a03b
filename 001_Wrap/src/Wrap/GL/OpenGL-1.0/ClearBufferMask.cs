/*
 * Both members are single bits; DEPTH_BUFFER_BIT | COLOR_BUFFER_BIT gives 16640.
 */
using System;
namespace GL
{
    [Flags]
    public enum ClearBufferMask : uint {
        DEPTH_BUFFER_BIT = 256,
        COLOR_BUFFER_BIT = 16384,
    }
}
