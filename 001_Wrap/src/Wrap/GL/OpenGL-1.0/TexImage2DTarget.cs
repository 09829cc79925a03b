/*
 * glTexImage2D targets; the proxy target tests capacity without storing the image.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexImage2DTarget : uint {
        TEXTURE_2D = 3553,
        PROXY_TEXTURE_2D = 32868,
    }
}
