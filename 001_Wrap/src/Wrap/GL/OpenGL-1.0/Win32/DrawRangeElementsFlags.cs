/*
 * Windows extension queries for recommended maximum vertices and indices in glDrawRangeElements.
 */
using System;
namespace GL
{
    [Flags]
    public enum WINDrawRangeElementsFlags : uint {
        MAX_ELEMENTS_VERTICES_WIN = 33000,
        MAX_ELEMENTS_INDICES_WIN = 33001,
    }
}
