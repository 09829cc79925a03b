/*
 * The eight light codes are in order, so LIGHT0 + n gives LIGHTn; for example, LIGHT3 is 16387.
 */
using System;
namespace GL
{
    [Flags]
    public enum LightName : uint {
        LIGHT0 = 16384,
        LIGHT1 = 16385,
        LIGHT2 = 16386,
        LIGHT3 = 16387,
        LIGHT4 = 16388,
        LIGHT5 = 16389,
        LIGHT6 = 16390,
        LIGHT7 = 16391,
    }
}
