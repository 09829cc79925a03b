/*
 * Lists the width and height names used in texture parameter queries.
 */
using System;
namespace GL
{
    [Flags]
    public enum GetTextureParameter : uint {
        TEXTURE_WIDTH = 4096,
        TEXTURE_HEIGHT = 4097,
    }
}
