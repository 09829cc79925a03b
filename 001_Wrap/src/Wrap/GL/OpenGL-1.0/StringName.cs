/*
 * Queries for glGetString: vendor, renderer, version and extension list text.
 */
using System;
namespace GL
{
    [Flags]
    public enum StringName : uint {
        VENDOR = 7936,
        RENDERER = 7937,
        VERSION = 7938,
        EXTENSIONS = 7939,
    }
}
