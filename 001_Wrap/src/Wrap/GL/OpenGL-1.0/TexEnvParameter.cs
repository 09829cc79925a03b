/*
 * glTexEnv parameters: the environment function, or the constant blend color.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexEnvParameter : uint {
        TEXTURE_ENV_MODE = 8704,
        TEXTURE_ENV_COLOR = 8705,
    }
}
