/*
 * GLU error codes; NO_ERROR is zero, failures start at 100900.
 */
using System;


namespace GLU
{
    [Flags]
    public enum GLUErrors : int
    {
        NO_ERROR = 0,
        INVALID_ENUM = 100900,
        INVALID_VALUE = 100901,
        OUT_OF_MEMORY = 100902,
        INCOMPATIBLE_GL_VERSION = 100903,
    }

}
