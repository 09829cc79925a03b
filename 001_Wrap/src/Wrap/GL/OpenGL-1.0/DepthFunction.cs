/*
 * Has only LEQUAL, with code 515, as a depth comparison value.
 */
using System;
namespace GL
{
    [Flags]
    public enum DepthFunction : uint {
        LEQUAL = 515,
    }
}
