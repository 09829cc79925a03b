/*
 * glTexGen parameters: the generation mode, or the object or eye plane.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexGenParameter : int {
        TEXTURE_GEN_MODE = 9472,
        OBJECT_PLANE = 9473,
        EYE_PLANE = 9474,
    }
}
