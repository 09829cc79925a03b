/*
 * glEvalMesh1 draw modes: a one-dimensional mesh as points or lines.
 */
using System;
namespace GL
{
    [Flags]
    public enum MeshMode1 : uint {
        POINT = 6912,
        LINE = 6913,
    }
}
