using System;
namespace GL
{
    [Flags]
    public enum GetTexLevelTarget : uint {
    }
}
