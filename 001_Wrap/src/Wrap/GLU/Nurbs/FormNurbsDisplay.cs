/*
 * NURBS display modes: filled surface, tessellated polygon outlines, or patch outlines.
 */
using System;


namespace GLU
{
    [Flags]
    public enum NurbsDisplay : int
    {
        FILL = 100012,
        OUTLINE_POLYGON = 100240,
        OUTLINE_PATCH = 100241,
    }

}
