/*
 * Parameters for glPixelTransfer: per-channel scale and bias, index shift and offset, and
 * map-enable switches.
 */
using System;
namespace GL
{
    [Flags]
    public enum PixelTransferParams : uint {
        MAP_COLOR = 3344,
        MAP_STENCIL = 3345,
        INDEX_SHIFT = 3346,
        INDEX_OFFSET = 3347,
        /// <summary>
        /// Channel values are scaled, then biased.
        /// </summary>
        RED_SCALE = 3348,
        RED_BIAS = 3349,
        GREEN_SCALE = 3352,
        GREEN_BIAS = 3353,
        BLUE_SCALE = 3354,
        BLUE_BIAS = 3355,
        ALPHA_SCALE = 3356,
        ALPHA_BIAS = 3357,
        DEPTH_SCALE = 3358,
        DEPTH_BIAS = 3359,
    }
}
