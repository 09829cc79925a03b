/*
 * Has one member, ONE_MINUS_SRC_ALPHA, the destination blend factor code 771.
 */
using System;
namespace GL
{
    [Flags]
    public enum BlendingFactorDest : uint {
        ONE_MINUS_SRC_ALPHA = 771,
    }
}
