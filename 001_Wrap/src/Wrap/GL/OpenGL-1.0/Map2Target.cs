/*
 * Targets for two-dimensional evaluator maps used by glMap2; each code is the matching
 * one-dimensional target plus 32.
 */
using System;
namespace GL
{
    [Flags]
    public enum Map2Target : uint {
        MAP2_COLOR_4 = 3504,
        MAP2_INDEX = 3505,
        MAP2_NORMAL = 3506,
        MAP2_TEXTURE_COORD_1 = 3507,
        MAP2_TEXTURE_COORD_2 = 3508,
        MAP2_TEXTURE_COORD_3 = 3509,
        MAP2_TEXTURE_COORD_4 = 3510,
        MAP2_VERTEX_3 = 3511,
        MAP2_VERTEX_4 = 3512,
    }
}
