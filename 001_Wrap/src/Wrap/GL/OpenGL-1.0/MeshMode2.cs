/*
 * glEvalMesh2 draw modes: a two-dimensional mesh as points, lines or fill.
 */
using System;
namespace GL
{
    [Flags]
    public enum MeshMode2 : uint {
        POINT = 6912,
        LINE = 6913,
        FILL = 6914,
    }
}
