/*
 * Component data types that glNormalPointer accepts for normal arrays.
 */
using System;
namespace GL
{
    [Flags]
    public enum NormalPointerType : uint {
        BYTE = 5120,
        SHORT = 5122,
        INT = 5124,
        FLOAT = 5126,
        DOUBLE = 5130,
    }
}
