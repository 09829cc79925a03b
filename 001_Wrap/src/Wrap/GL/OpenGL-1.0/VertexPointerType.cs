/*
 * Component data types glVertexPointer accepts for vertex arrays.
 */
using System;
namespace GL
{
    [Flags]
    public enum VertexPointerType : uint {
        SHORT = 5122,
        INT = 5124,
        FLOAT = 5126,
        DOUBLE = 5130,
    }
}
