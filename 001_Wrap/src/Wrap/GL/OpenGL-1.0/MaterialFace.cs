/*
 * Which polygon faces glMaterial changes: front, back, or both together.
 */
using System;
namespace GL
{
    [Flags]
    public enum MaterialFace : uint {
        FRONT = 1028,
        BACK = 1029,
        FRONT_AND_BACK = 1032,
    }
}
