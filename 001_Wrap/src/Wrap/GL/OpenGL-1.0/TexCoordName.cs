/*
 * Texture coordinate components S, T, R and Q, as used by glTexGen.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexCoordName : int {
        S = 8192,
        T = 8193,
        R = 8194,
        Q = 8195,
    }
}
