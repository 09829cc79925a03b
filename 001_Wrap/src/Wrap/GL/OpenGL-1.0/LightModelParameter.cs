/*
 * Gives three light model codes, in order from LOCAL_VIEWER at 2897.
 */
using System;
namespace GL
{
    [Flags]
    public enum LightModelParameter : uint {
        LIGHT_MODEL_LOCAL_VIEWER = 2897,
        LIGHT_MODEL_TWO_SIDE = 2898,
        LIGHT_MODEL_AMBIENT = 2899,
    }
}
