/*
 * Has one member, SRC_ALPHA, the source blend factor code 770.
 */
using System;
namespace GL
{
    [Flags]
    public enum BlendingFactorSrc : uint {
        SRC_ALPHA = 770,
    }
}
