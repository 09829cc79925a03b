/*
 * Has only BACK, with code 1029, as a face-culling mode value.
 */
using System;
namespace GL
{
    [Flags]
    public enum CullFaceMode : uint {
        BACK = 1029,
    }
}
