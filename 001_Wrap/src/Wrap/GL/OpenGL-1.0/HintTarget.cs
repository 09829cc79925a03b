/*
 * Declares no members, so its values can come only from uint casts.
 */
using System;
namespace GL
{
    [Flags]
    public enum HintTarget : uint {
    }
}
