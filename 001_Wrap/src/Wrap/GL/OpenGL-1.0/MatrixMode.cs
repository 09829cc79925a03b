/*
 * Selects which matrix stack glMatrixMode makes current for later transforms.
 */
using System;
namespace GL
{
    [Flags]
    public enum MatrixMode : uint {
        MODELVIEW = 5888,
        PROJECTION = 5889,
        TEXTURE = 5890,
    }
}
