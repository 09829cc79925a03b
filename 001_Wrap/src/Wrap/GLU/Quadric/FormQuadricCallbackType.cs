/*
 * Quadric callback kind; the error callback is the one defined here.
 */
using System;


namespace GLU
{
    [Flags]
    public enum QuadricCallbackType : int
    {
        ERROR = 100103,
    }

}
