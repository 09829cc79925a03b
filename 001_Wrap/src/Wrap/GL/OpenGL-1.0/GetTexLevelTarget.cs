/*
 * Lists the texture target that texture-level queries take.
 */
using System;
namespace GL
{
    [Flags]
    public enum GetTexLevelTarget : uint {
        TEXTURE_2D = 3553,
    }
}
