/*
 * glTexParameter names: filters, S and T wrap modes, border color, priority; RESIDENT can only be
 * queried.
 */
using System;
namespace GL
{
    [Flags]
    public enum TexParamName : uint {
        TEXTURE_MAG_FILTER = 10240,
        TEXTURE_MIN_FILTER = 10241,
        TEXTURE_WRAP_S = 10242,
        TEXTURE_WRAP_T = 10243,
        TEXTURE_BORDER_COLOR = 4100,
        TEXTURE_PRIORITY = 32870,
        TEXTURE_RESIDENT = 32871,
    }
}
