using System;
namespace GL
{
    [Flags]
    public enum GetTextureParameter : uint {
    }
}
