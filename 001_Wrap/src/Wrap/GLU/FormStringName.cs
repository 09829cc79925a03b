/*
 * gluGetString queries: GLU version or extension list.
 */
using System;


namespace GLU
{
    [Flags]
    public enum StringName : int
    {
        VERSION = 100800,
        EXTENSIONS = 100801,
    }

}
