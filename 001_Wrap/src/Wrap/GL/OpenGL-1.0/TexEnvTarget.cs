/*
 * Texture environment target passed as the first argument of glTexEnv.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexEnvTarget : uint {
        TEXTURE_ENV = 8960,
    }
}
