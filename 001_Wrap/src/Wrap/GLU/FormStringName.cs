using System;


namespace GLU
{
    [Flags]
    public enum Stringname : int
    {
        VERSION = 100800,
        EXTENSIONS = 100801,
    }

}
