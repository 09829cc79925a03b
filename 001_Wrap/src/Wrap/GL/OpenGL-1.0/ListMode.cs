/*
 * Display-list modes for OpenGL: record commands only, or record and execute them.
 */
using System;
namespace GL
{
    [Flags]
    public enum ListMode : uint {
        COMPILE = 4864,
        COMPILE_AND_EXECUTE = 4865,
    }
}
