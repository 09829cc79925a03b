/*
 * NURBS callback kind; the error callback is the one defined here.
 */
using System;


namespace GLU
{
    [Flags]
    public enum NurbsCallbackType : int
    {
        ERROR = 100103,
    }

}
