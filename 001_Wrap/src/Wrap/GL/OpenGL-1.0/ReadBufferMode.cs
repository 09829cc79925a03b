/*
 * Color buffers for glReadBuffer: front or back, left or right in stereo, and auxiliary buffers
 * AUX0 to AUX3.
 */
using System;
namespace GL
{
    [Flags]
    public enum ReadBufferMode : uint {
        FRONT_LEFT = 1024,
        FRONT_RIGHT = 1025,
        BACK_LEFT = 1026,
        BACK_RIGHT = 1027,
        FRONT = 1028,
        BACK = 1029,
        LEFT = 1030,
        RIGHT = 1031,
        AUX0 = 1033,
        AUX1 = 1034,
        AUX2 = 1035,
        AUX3 = 1036,
    }
}
