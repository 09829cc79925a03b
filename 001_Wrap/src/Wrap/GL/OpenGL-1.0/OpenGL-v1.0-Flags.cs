/*
 * Two standalone OpenGL constants: the logic-op state and texture component count.
 */
using System;
namespace GL
{
    [Flags]
    public enum OpenGL_v10_Flags : uint {
        LOGIC_OP = 3057,
        TEXTURE_COMPONENTS = 4099,
    }
}
