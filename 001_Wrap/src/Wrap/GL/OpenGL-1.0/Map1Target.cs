/*
 * Targets for one-dimensional evaluator maps, naming what glMap1 generates: color, index, normal,
 * texture coordinates or vertices.
 */
using System;
namespace GL
{
    [Flags]
    public enum Map1Target : uint {
        MAP1_COLOR_4 = 3472,
        MAP1_INDEX = 3473,
        MAP1_NORMAL = 3474,
        MAP1_TEXTURE_COORD_1 = 3475,
        MAP1_TEXTURE_COORD_2 = 3476,
        MAP1_TEXTURE_COORD_3 = 3477,
        MAP1_TEXTURE_COORD_4 = 3478,
        MAP1_VERTEX_3 = 3479,
        MAP1_VERTEX_4 = 3480,
    }
}
