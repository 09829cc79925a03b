/*
 * Element types for display-list name arrays given to glCallLists, including 2-, 3- and 4-byte
 * packed names.
 */
using System;
namespace GL
{
    [Flags]
    public enum ListNameType : uint {
        BYTE = 5120,
        UNSIGNED_BYTE = 5121,
        SHORT = 5122,
        UNSIGNED_SHORT = 5123,
        INT = 5124,
        UNSIGNED_INT = 5125,
        FLOAT = 5126,
        GL_2_BYTES = 5127,
        GL_3_BYTES = 5128,
        GL_4_BYTES = 5129,
    }
}
